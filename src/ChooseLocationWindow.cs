/*
 * Shows one slot per location and raises OnSelect with the chosen location when a slot is clicked.
 */
using UnityEngine;
using System;

public class ChooseLocationWindow : WindowBase {

	public EnvironmentSlot[] slots;
	public Sprite[] environments;
	public string[] titles;
	public event Action<Environments> OnSelect;

	void Start()
	{
		// environments and titles need at least as many entries as slots, because slot i reads
		// entry i and reports i back as its Environments value.
		for (int i = 0; i < slots.Length; i++)
		{
			slots [i].OnClick += ChooseLocationWindow_OnClick;
			slots [i].Activate (environments [i], titles [i], i);
		}
	}

	void ChooseLocationWindow_OnClick (int n)
	{
		Debug.Log ("Choose " + (Environments)n);
		if (OnSelect != null)
		{
			OnSelect((Environments)n);
		}
	}

	protected override void Activating ()
	{
		base.Activating ();
	}
}
