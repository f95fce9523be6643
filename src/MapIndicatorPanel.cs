/*
 * Animates a player marker along a Bezier spline between icons for the current and next
 * environments. Activate sets the icons and puts the marker at startPosition, but movement begins
 * only when the in-animation calls ItIsIn. Update then moves the spline parameter from start to
 * target over playerMoveDuration seconds and, 0.75 seconds after arriving, triggers "goout". The
 * out-animation calls ItIsOut, which resets time scale and deactivates the panel half a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapIndicatorPanel : WindowBase
{
    public Animator myAnimator;
    public Animator indicatorAnimator;
    public Image sourceImage;

    public Image destinationImage;

    public BezierSpline spline;

    public RectTransform playerIndicatorTransform;

    public Button skipButton;
    public Sprite[] environmentSprites;

    public float playerMoveDuration;
    float startPos;
    float targetPos;

    float time;
    float flow;
    bool isMoving;

    void Start()
    {
        _SetPlayerIndicatorPosition(0);
    }


    [ContextMenu("activate")]
    public void Activate()
    {
        // Context-menu preset for testing, moving across the whole spline from 0 to 1.
        Activate(Environments.Autobaan, Environments.Tehran, 0, 1);
    }

    public void Activate(Environments currentEnvironment, Environments nextEnvironment, float startPosition, float targetPosition)
    {
        time = 0;
        startPos = startPosition;
        targetPos = targetPosition;
        _SetPlayerIndicatorPosition(startPos);

        skipButton.interactable = true;

        // The sprite array is indexed by each Environments value, so its order must match the
        // enum.
        sourceImage.sprite = environmentSprites[(int)currentEnvironment];
        destinationImage.sprite = environmentSprites[(int)nextEnvironment];
        base.Activate();
    }

    void Update()
    {
        if (isMoving)
        {
            time += Time.deltaTime;
            // For example, with a duration of 2 seconds, after 1 second flow is 0.5 and the marker
            // sits halfway between the start and target parameters.
            flow = time / playerMoveDuration;
            if (flow >= 1)
            {
                _SetPlayerIndicatorPosition(targetPos);
                isMoving = false;
                indicatorAnimator.SetBool("move", false);
                // Skipping is no longer useful once the marker has arrived.
                skipButton.interactable = false;
                Invoke("_GoOut", .75f);
            }
            else
            {
                _SetPlayerIndicatorPosition(Mathf.Lerp(startPos, targetPos, flow));
            }
        }
    }

    void _SetPlayerIndicatorPosition(float t)
    {
        Vector2 pos = spline.GetPoint(t);
        playerIndicatorTransform.anchoredPosition = pos;
    }

    void _GoOut()
    {
        myAnimator.SetTrigger("goout");
    }

    public void SkipButton_Click()
    {
        // A faster time scale speeds up deltaTime and the Invoke delays too; ItIsOut sets it back
        // to 1.
        Time.timeScale = 1.5f;
    }

    public void ItIsIn()
    {
        isMoving = true;

        indicatorAnimator.SetBool("move", true);
    }

    public void ItIsOut()
    {
        Time.timeScale = 1;
        Invoke("Deactivate", .5f);
    }
}
