/*
 * Points at one of three HUD buttons during the tutorial and reports progress through events. For
 * Accelerate and Brake the button must be held for a set time, with the elapsed share shown as a
 * percentage. Letting go early resets the count and raises OnReleaseHalfwayThrough, and finishing
 * raises OnDone and disables the component. For Horn a single click raises OnDone.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialArrow : MonoBehaviour 
{
	public enum UITutorial
	{
		Accelerate,
		Brake,
		Horn
	}

	public event System.Action OnHold;
	public event System.Action OnReleaseHalfwayThrough;
	public event System.Action OnDone;

	public GameObject myGameObject;
	public RectTransform myTransform;
	public Text percentageText;
	public RectTransform[] buttons;
	public Image arrowSprite;

	bool isOn;

	UITutorial tutorial;

	float time;
	float percent;
	float duration;

	public void Activate(UITutorial tutorial)
	{
		this.tutorial = tutorial;
		switch (tutorial) 
		{
			case UITutorial.Accelerate:
				// The arrow sits 100 units above the chosen button's local position.
				myTransform.localPosition = buttons[0].localPosition + new Vector3(0, 100);
				GameplayUI.Instance.hud.OnFastButtonAction += hud_OnFastButtonAction;
				duration = 2f;
				break;
				
			case UITutorial.Brake:
				myTransform.localPosition = buttons[1].localPosition + new Vector3(0, 100);
				GameplayUI.Instance.hud.OnBrakeButtonAction += hud_OnBrakeButtonAction;
				duration = 1.5f;
				break;
				
			case UITutorial.Horn:
				myTransform.localPosition = buttons[2].localPosition + new Vector3(0, 100);
				GameplayUI.Instance.hud.OnHornButtonClick += hud_OnHornButtonClick;
				percentageText.gameObject.SetActive(false);
				break;
		}
		time = 0;
		isOn = false;
		percentageText.text = "0%";
		arrowSprite.enabled = true;
		// Re-enables Update, which turns the component off after a hold completes.
		enabled = true;
		myGameObject.SetActive(true);
	}

	void hud_OnHornButtonClick ()
	{
		if (tutorial == UITutorial.Horn)
		{
			OnDone();
		}
	}

	void hud_OnBrakeButtonAction(ButtonActionState state)
	{
		if (tutorial == UITutorial.Brake)
		{
			if (state == ButtonActionState.Pressed)
			{
				OnHold();
				isOn = true;
			}
			if (state == ButtonActionState.Released)
			{
				// percent is only updated while held, so this compares with the last value Update
				// computed.
				if (percent < 1)
				{
					OnReleaseHalfwayThrough();
					time = 0;
					percentageText.text = "0%";
				}
				isOn = false;
			}
		}
	}

	void hud_OnFastButtonAction(ButtonActionState state)
	{
		if (tutorial == UITutorial.Accelerate)
		{
			if (state == ButtonActionState.Pressed)
			{
				OnHold();
				isOn = true;
			}
			if (state == ButtonActionState.Released)
			{
				if (percent < 1)
				{
					OnReleaseHalfwayThrough();
					time = 0;
					percentageText.text = "0%";
				}
				isOn = false;
			}
		}
	}

	/// <summary>
	/// Hides only the sprite; the button handler and counting keep running until Deactivate.
	/// </summary>
	public void DeactivateArrow()
	{
		arrowSprite.enabled = false;
	}

	public void Deactivate()
	{
		switch (tutorial)
		{
			// Unsubscribes the accelerate or brake handler added by Activate.
			case UITutorial.Accelerate:GameplayUI.Instance.hud.OnFastButtonAction -= hud_OnFastButtonAction;
				break;
			case UITutorial.Brake:GameplayUI.Instance.hud.OnBrakeButtonAction -= hud_OnBrakeButtonAction;
				break;
			case UITutorial.Horn:
				break;
		}
		myGameObject.SetActive(false);
	}

	void Update()
	{
		switch (tutorial)
		{
			case UITutorial.Accelerate:
			case UITutorial.Brake:
				if (isOn)
				{
					time += Time.deltaTime;
					percent = time / duration;
					// Strictly above 1: with duration 2, a hold of 1 s shows 50%, and the hold
					// completes only past 2 s.
					if (percent > 1)
					{
						percentageText.text = "100%";
						OnDone();
						enabled = false;
					}
					else
						percentageText.text = Mathf.RoundToInt(percent * 100f).ToString() + "%";
				}
				break;
			case UITutorial.Horn:
				break;
		}
	}
}
