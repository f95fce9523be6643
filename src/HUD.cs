/*
 * In-game controls layer that turns touch pad input and UI button callbacks into events for the
 * game. A vertical drag of at least dragLength from the touch start raises OnGesture once, Up or
 * Down, and ends that drag. Button methods raise the matching action events, and the brake
 * ChargingButton's press and release become OnBrakeButtonAction. A horn click raises
 * OnHornButtonClick and, when the hero has a siren, keeps hornButton charging while the siren is
 * on; when the horn button releases, an active siren is turned off. The layer also shows covered
 * distance, toggles hudGameObjects and hosts the move-balance tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public delegate void GestureCompleted(Directions4 direction);

    public event GestureCompleted OnGesture;

    public TouchPad touchPad;

    public float dragLength;

    public delegate void HoldAction(bool hold);

    public event HoldAction OnHold;

    public delegate void buttonActionHappened(ButtonActionState state);

    public event buttonActionHappened OnFastButtonAction;

    public event buttonActionHappened OnBrakeButtonAction;

    public event buttonActionHappened OnCrashButtonAction;

    public event buttonActionHappened OnGetHitButtonAction;

    public delegate void moveButtonActionHappened(ButtonActionState state, int moveNumber);

    public event moveButtonActionHappened OnMoveButtonAction;

    public Text distanceText;

    public string distanceFormat;

    public GameObject[] hudGameObjects;

	public MoveBalanceTutorial moveBalanceTutorial;

    /// <summary>
    /// Reads through NormalGamePlay each time, so it needs NormalGamePlay.Instance to exist.
    /// </summary>
    public MoveBalancePanel moveBalancePanel
    {
        get
        {
            return NormalGamePlay.Instance.moveBalancePanel;
        }
    }

	#region debug
	public GameObject debugGameObjects;
	#endregion

	public ChargingButton brakeButton;

    public event GameController.generalDelegate OnMoveFailed;

	bool dragging;

	/// <summary>
	/// Set false on every touch start; an OnHold(false) is raised only while it is true.
	/// </summary>
	bool holded;

	Vector2 touchStartPos;

	float touchTime;

    bool isSirenOn;

    public HichhikerRemainingDistanceIndicator distanceIndicator;

    float distanceCovered;

    public float DistanceCovered
    {
        get
        {
            return distanceCovered;
        }

        set
        {
            distanceCovered = value;
            // Rounds to whole meters and adds comma grouping before formatting, for example 1234.6
            // becomes "1,235".
            distanceText.text = string.Format(distanceFormat, MathHelper.GetStringWithComma(Mathf.RoundToInt(distanceCovered)));
        }
    }


    void Start()
    {

        touchPad.OnTouch += new TouchPad.touchDelegate(touchPad_OnTouch);

        // Subscribes only when NormalGamePlay exists, since the moveBalancePanel property reads
        // it.
        if (NormalGamePlay.Instance != null) moveBalancePanel.OnFailed+=new GameController.generalDelegate(moveBalancePanel_OnFailed);

        // The companion distance indicator stays hidden until a companion has been assigned.
        if (!distanceIndicator.HasCompanion)
        {
            distanceIndicator.Deactivate();
        }

		moveBalanceTutorial.Deactivate();
		moveBalanceTutorial.OnDone+= new GameController.generalDelegate(moveBalanceTutorial_OnDone);

		// Debug objects are visible only in debug builds.
		debugGameObjects.SetActive(Debug.isDebugBuild);

        brakeButton.OnPressed+=new GameController.generalDelegate(brakeButton_OnBrake);
        brakeButton.OnRelease += new GameController.generalDelegate(brakeButton_OnBrakeRelease);

        hornButton.OnPressed+=new GameController.generalDelegate(hornButton_OnPressed);
        hornButton.OnRelease+=new GameController.generalDelegate(hornButton_OnRelease);
    }

	void moveBalanceTutorial_OnDone ()
	{
		// Undoes the StopEverything from ShowMoveBalanceTutorial and records that the user has
		// seen the tutorial.
		GameController.Instance.ResumeEverything();
		User.CurrentUser.DoesKnowMoveBalance=true;
    }

    void moveBalancePanel_OnFailed()
    {
        if (OnMoveFailed != null)
        {
            OnMoveFailed();
        }
    }

	public void ShowMoveBalanceTutorial()
	{
		GameController.Instance.StopEverything();
		moveBalanceTutorial.Activate();
	}

    public void ActivateMovePanel()
    {
        moveBalancePanel.Activate();
    }

    public void DeactivateMovePanel()
    {
        moveBalancePanel.Deactivate();
    }

    void touchPad_OnTouch(Vector2 touchPosition,TouchEvent e)
    {
        if (e == TouchEvent.Touched)
        {
            // Starts the drag on the same event, so the dragging check below already sees it.
            TouchStarted(touchPosition);
        }

        if (dragging)
        {
            switch (e)
            {
                case TouchEvent.Detouched:
                    dragging = false;

                    if (holded)
                    {
                        OnHold(false);
                    }
                    break;
                case TouchEvent.Moved:
                    // Only vertical movement counts; for example, with dragLength 50, moving from
                    // y 100 to y 160 gives diff 60 and raises Up.
                    float diff = touchPosition.y - touchStartPos.y;
                    if (Mathf.Abs(diff) >= dragLength)
                    {
                        if (diff > 0)
                        {
                            OnGesture(Directions4.Up);
                        }
                        else
                        {
                            OnGesture(Directions4.Down);
                        }

                        // Ends the drag so later moves in the same touch raise no more gestures.
                        dragging = false;
                        if (holded)
                        {
                            holded = false;
                            OnHold(false);
                        }
                    }
                    break;
            }
        }
    }

    void TouchStarted(Vector2 touchPos)
    {
        touchStartPos = touchPos;
        dragging = true;
        touchTime= Time.time;
		holded = false;     
    }

	public void MoveButton_Down(int move)
	{
        OnMoveButtonAction(ButtonActionState.Pressed, move);
	}

	public void MoveButton_Up()
	{
        // A release always reports move number 0.
        OnMoveButtonAction(ButtonActionState.Released, 0);
	}

	public void WheelieButton_Down()
	{
        OnFastButtonAction(ButtonActionState.Pressed);
	}

	public void WheelieButton_Up()
	{
        OnFastButtonAction(ButtonActionState.Released);
	}

	public void BrakeButton_Down()
	{
	}

	public void BrakeButton_Up()
	{
	}
    
    public ChargingButton hornButton;

    public event GameController.generalDelegate OnHornButtonClick;

    public void HornButton_Click()
    {
        OnHornButtonClick();

        if (NormalGamePlay.Instance != null && NormalGamePlay.Instance.heroController.HasSiren)
        {
            if (NormalGamePlay.Instance.heroController.SirenBike.IsSirenAlarmOn)
            {
                // Keeps the horn charge meter in step with the siren: it charges while the siren
                // is on and is released when the siren is off.
                hornButton.BrakeButton_Hold();
            }
            else
            {
                hornButton.BrakeButton_Release();
            }
        }
    }

    void hornButton_OnPressed()
    {
    }

    void hornButton_OnRelease()
    {
        // Runs on any horn release, including the forced one when the meter fills, which turns the
        // siren off.
        if (NormalGamePlay.Instance.heroController.SirenBike.IsSirenAlarmOn)
        {
            NormalGamePlay.Instance.heroController.SirenBike.IsSirenAlarmOn = false;
        }
    }

    void brakeButton_OnBrakeRelease()
    {
        OnBrakeButtonAction(ButtonActionState.Released);
    }

    void brakeButton_OnBrake()
    {
        OnBrakeButtonAction(ButtonActionState.Pressed);
    }

	public void CrashButton_Click()
	{
        OnCrashButtonAction(ButtonActionState.Clicked);
	}

	public void GetHitButton_Click()
	{
        OnGetHitButtonAction(ButtonActionState.Clicked);
	}

    public void PauseButton_Click()
    {
        // Freezes game time while paused; GameplayUI's action handler sets it back to 1.
        Time.timeScale = 0;
        GameplayUI.Instance.pauseWindow.Activate();
    }

    public void Activate()
    {
        for (int i = 0; i < hudGameObjects.Length; i++)
        {
            hudGameObjects[i].SetActive(true);

        }
    }

    public void Deactivate()
    {
        for(int i=0; i<hudGameObjects.Length; i++)
        {
          hudGameObjects[i].SetActive(false);

        }
    }

    public void ClearOnGestureEvent()
    {
        // Drops every gesture subscriber at once.
        OnGesture = null;
    }
}
