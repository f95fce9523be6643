/*
 * Runs a scripted in-game tutorial as a numbered sequence of steps, each entered through
 * NextLevel. Each step shows a text from lines, locks or unlocks buttons and arms the next
 * trigger. Steps advance by timer, by taps on the overlay, by down and up swipes, by the arrow's
 * OnDone event, or after a two-second confirmation tick. The final steps mark the tutorial as done
 * and load the gameplay scene. A single instance is reachable through Instance while it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour 
{

	#region Singleton
	static Tutorial _instance;
	
	public static Tutorial Instance
	{
		get
		{
			return _instance;
		}		
	}
	#endregion Singleton

	public GameObject overlayGameObject;
	public GameObject[] buttonsLock;
	public TutorialWindow window;
	[Multiline]
	public string[] lines;
	public Animator handAnimator;
	public RectTransform handTransform;
	public GameObject handGameObject;

	public GameObject tikGameObject;
	public Text tikText;

	public TutorialArrow arrow;

	public Button overlayButton;

	bool isActive;
	int level = 0;

	Car testCar;

	#region Locals
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	#endregion Locals


	/// <summary>
	/// True while this tutorial runs or while gameplay reports tutorial mode. It reads Instance
	/// without a check, so a Tutorial must exist when it is asked.
	/// </summary>
	public static bool IsActive
	{
		get
		{
			return (Instance.isActive || (NormalGamePlay.Instance != null && NormalGamePlay.Instance.IsTutorial));
		}
	}

	void Start()
	{
		overlayGameObject.SetActive(false);
		window.Deactivate();
		handGameObject.SetActive(false);
		tikGameObject.SetActive(false);
		arrow.Deactivate();
	}

	/// <summary>
	/// Stops the hero's speed gains and the environment, routes gestures to hud_OnGesture and locks
	/// all buttons; the first step comes after 5 s.
	/// </summary>
	public void Activate()
	{
		NormalGamePlay.Instance.heroController.addingSpeed = 0f;
		NormalGamePlay.Instance.heroController.wheelieAddingSpeed = 0f;
		NormalGamePlay.Instance.heroController.wheelieSwitchLaneAddingSpeed = 0f;
		NormalGamePlay.Instance.heroController.IsCounting = false;
		NormalGamePlay.Instance.CurrentEnvironment.enabled = false;
		GameplayUI.Instance.hud.ClearOnGestureEvent();
		GameplayUI.Instance.hud.OnGesture += hud_OnGesture;
		foreach (var item in buttonsLock) item.SetActive(true);
		arrow.OnHold += arrow_OnHold;
		arrow.OnReleaseHalfwayThrough += arrow_OnReleaseHalfwayThrough;
		arrow.OnDone += NextLevel;
		isActive = true;
		ShowOverlay();
		Invoke("NextLevel", 5f);
		Debug.Log("Tutorial");
	}

	void arrow_OnHold()
	{
		window.Deactivate();
	}

	void arrow_OnReleaseHalfwayThrough()
	{
		window.Activate(lines[4].Replace("*", User.CurrentUser.BroSisText), TutorialWindow.Position.Center);
	}

	/// <summary>
	/// Only the swipe a step waits for gets a response: down at step 2, up at step 3. The step
	/// advances first, then the gesture is forwarded to gameplay.
	/// </summary>
	void hud_OnGesture(Directions4 direction)
	{
		if (level == 2 && direction == Directions4.Down)
		{
			NextLevel();
			NormalGamePlay.Instance.hud_OnGesture(Directions4.Down);
		}
		if (level == 3 && direction == Directions4.Up)
		{
			NextLevel();
			NormalGamePlay.Instance.hud_OnGesture(Directions4.Up);
		}
	}

	public void OverlayButon_Click()
	{
		// Tapping the overlay advances only from steps 1, 6, 11 and 12.
		switch (level)
		{
			case 1:
			case 6:
			case 11:
			case 12:
				window.Deactivate();
				NextLevel();
				break;
		}
	}

	void NextLevel()
	{
		// level is raised before the switch, so the case entered is the step being started. Tick
		// steps 4, 6, 8 and 10 go on by themselves two seconds later through DeactivateTik.
		level++;
		switch (level)
		{
			case 1:
				window.Activate(lines[0].Replace("*", User.CurrentUser.BroSisText), TutorialWindow.Position.Center);
				ShowOverlay();
				break;

			case 2:
				window.Activate(lines[1], TutorialWindow.Position.Right);
				overlayGameObject.SetActive(false);
				handGameObject.SetActive(true);
				break;

			case 3:
				window.Activate(lines[5], TutorialWindow.Position.Right);
				handAnimator.SetTrigger("up");
				break;

			case 4:
				ShowTik(lines[2]);
				handGameObject.SetActive(false);
				window.Deactivate();
				break;

			case 5:
				window.Activate(lines[3], TutorialWindow.Position.Center);
				// Unlocking index 0 goes with the Accelerate arrow, as 1 goes with Brake and 2
				// with Horn.
				buttonsLock[0].SetActive(false);
				arrow.Activate(TutorialArrow.UITutorial.Accelerate);
				break;

			case 6:
				arrow.DeactivateArrow();
				buttonsLock[0].SetActive(true);
				ShowTik(lines[6]);
				break;

			case 7:
				arrow.Deactivate();
				window.Activate(lines[7], TutorialWindow.Position.Center);
				buttonsLock[1].SetActive(false);
				NormalGamePlay.Instance.OnWheelieButtonAction(ButtonActionState.Released);
				arrow.Activate(TutorialArrow.UITutorial.Brake);
				break;

			case 8:
				arrow.DeactivateArrow();
				ShowTik(lines[8]);
				buttonsLock[1].SetActive(true);
				NormalGamePlay.Instance.OnBrakeButtonAction(ButtonActionState.Released);
				break;

			case 9:
				arrow.Deactivate();
				testCar = NormalGamePlay.Instance.NormalGameplayEnvironment.GetAFreeCar();
				// The test car appears in the hero's lane, 30 units past the hero's end plus its
				// own left offset, 6 slower so the hero catches up. After 4.5 s it matches the
				// hero's speed and the horn step begins.
				testCar.Activate(NormalGamePlay.Instance.heroController.EndX + 30f + -testCar.leftX, NormalGamePlay.Instance.heroController.Lane);
				testCar.SetSpeed(NormalGamePlay.Instance.heroController.CurrentSpeed - 6f);
				Invoke("MakeCarGoesAsFastAsHero", 4.5f);
				break;

			case 10:
				ShowTik(lines[10]);
				buttonsLock[2].SetActive(true);
				arrow.Deactivate();
				window.Deactivate();
				break;

			case 11:
				window.Activate(lines[11].Replace("*", User.CurrentUser.BroSisText), TutorialWindow.Position.Center);
				ShowOverlay();
				break;

			case 12:
				User.CurrentUser.HasDoneTheTutorial = true;
				window.Activate(lines[12].Replace("*", User.CurrentUser.BroSisText), TutorialWindow.Position.Center);
				ShowOverlay();
				break;

			case 13:
				window.Deactivate();
				Scene.Load(Scenes.Gameplay);
				break;
		}
	}

	void MakeCarGoesAsFastAsHero()
	{
		buttonsLock[2].SetActive(false);
		testCar.SetSpeed(NormalGamePlay.Instance.heroController.CurrentSpeed);
		window.Activate(lines[9], TutorialWindow.Position.BottomRight);
		arrow.Activate(TutorialArrow.UITutorial.Horn);
	}

	void ShowOverlay()
	{
		// The overlay can't be dismissed for the first 0.75 s after it appears.
		overlayButton.interactable = false;
		overlayGameObject.SetActive(true);
		Invoke("EnableOverlayButton", 0.75f);
	}

	void EnableOverlayButton()
	{
		overlayButton.interactable = true;
	}

	void ShowTik(string text)
	{
		tikText.text = text;
		tikGameObject.SetActive(true);
		Invoke("DeactivateTik", 2f);
	}

	void DeactivateTik()
	{
		tikGameObject.SetActive(false);
		NextLevel();
	}

}
