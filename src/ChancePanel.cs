/*
 * Numbers its eggs by array position and handles their clicks by moving the clicked egg last among
 * its siblings and breaking it.
 */
using UnityEngine;

public class ChancePanel : MonoBehaviour {

	public ChanceEgg[] eggs;

	void Start()
	{
		Activate();
	}

	public void Activate()
	{
		for (int i = 0; i < eggs.Length; i++) 
		{
			eggs[i].index = i;
			eggs[i].OnClick += ChancePanel_OnClick;
		}
	}

	void ChancePanel_OnClick (int index)
	{
		eggs[index].transform.SetSiblingIndex(eggs.Length);
		eggs[index].Break();
	}
}
