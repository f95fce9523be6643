/*
 * Plays the credits. Start fixes the camera's visible width and dresses both heroes in the current
 * user's clothes. A looping coroutine then moves the runner and biker across the screen by
 * repositioning them and switching their controllers on and off. Meanwhile Update scrolls the
 * credits upward and wraps them back to startY. Scrolling pauses while the user drags, and before
 * the first delay ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreditsScene : SceneBase
{
    public Camera camera;
    public float cameraFixedWidth;
    public RunnerHeroController runner;
    public NormalHeroController biker;
    public Companion companion;
    public Mask mask;

    public RectTransform contentTransform;
    public ScrollRect scroll;
    public float initialStartY;
    public float startY;
    public float endY;
    public float speed;
    private bool isDragging;
    private bool isMoving;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        mask.enabled = true;
        CoinsBoard.Instance.Hide();
        float height = camera.orthographicSize;
        // Keeps the horizontal extent fixed. For example, width 10 at aspect 2 gives size 5; if
        // the size was 6, extraHeight is 1 and the camera drops 1, so its bottom edge stays at y
        // minus 6.
        camera.orthographicSize = cameraFixedWidth / camera.aspect;
        float extraHeight = height - camera.orthographicSize;
        camera.transform.localPosition -= new Vector3(0, extraHeight);
        User.CurrentUser.DressUp(runner.heroDresser);
        User.CurrentUser.DressUp(biker.heroDresser);

        // Controllers start disabled; DoThings drives each hero by toggling enabled between waits.
        runner.IsActing = true;
        biker.IsActing = true;
        runner.enabled = biker.enabled = false;

        // The first pass starts at initialStartY; later wraps use startY.
        contentTransform.anchoredPosition = new Vector2(0, initialStartY);
        SceneLoaded();
        isMoving = false;
        StartCoroutine(DoThings(true));
    }

    /// <summary>
    /// startDelay is true only on the first run and adds the 1 s and 1.5 s waits. isMoving is set
    /// during that first run and stays true for repeats.
    /// </summary>
    private IEnumerator DoThings(bool startDelay)
    {

        _SetRunner(-11, 1);
        _SetBiker(-11, 1);

        if (startDelay)
        {
            yield return new WaitForSeconds(1f);
            isMoving = true;
        }
        biker.bikeRider.gameObject.SetActive(true);
        if (startDelay)
        yield return new WaitForSeconds(1.5f);
        biker.enabled = true;

        yield return new WaitForSeconds(3f);
        biker.enabled = false;
        biker.Wheelie();
        yield return new WaitForSeconds(.5f);


        _SetBiker(10, -1);
        biker.enabled = true;
        yield return new WaitForSeconds(3f);
        biker.enabled = false;
        biker.EndWheelie();

        yield return new WaitForSeconds(.5f);
        biker.enabled = false;


        _SetBiker(-10, 1);
        biker.SetCompanion(companion);

        yield return new WaitForSeconds(.5f);

        biker.enabled = true;

        yield return new WaitForSeconds(3f);
        biker.bikeRider.gameObject.SetActive(false);




        _SetRunner(10, -1);

        _SetBiker(10, -1);
        biker.enabled = false;
        biker.DoMove(5);
        yield return new WaitForSeconds(.75f);
        biker.enabled = true;
        yield return new WaitForSeconds(.4f);
        runner.enabled = true;
        yield return new WaitForSeconds(3f);
        biker.EndMove();
        biker.enabled = false;
        runner.enabled = false;
        _SetBiker(-10, 1);


        biker.DropOffCompanion();
        biker.bikeRider.gameObject.SetActive(false);
        biker.enabled = true;

        yield return new WaitForSeconds(.5f);

        _SetRunner(-10, 1);
        runner.enabled = true;
        yield return new WaitForSeconds(2.5f);

        biker.bikeRider.gameObject.SetActive(true);
        biker.enabled = false;
        runner.enabled = false;
        biker.DoMove(3);
        yield return new WaitForSeconds(.5f);
        _SetBiker(10, -1);
        biker.enabled = true;

        yield return new WaitForSeconds(3f);
        biker.EndMove();

        // Restarts the whole sequence half a second later through _Again, so the show loops until
        // the scene changes.
        Invoke("_Again", .5f);




    }

    void _Again()
    {
        // Resets the companion's scale before the sequence repeats.
        companion.myTransform.localScale = Vector3.one;
        StartCoroutine(DoThings(false));
    }
    /// <summary>
    /// direction is +1 or -1. Abs makes this independent of the previous facing: scale.x 2 with -1
    /// becomes -2, and normalSpeed 3 becomes -3.
    /// </summary>
    void _SetBiker(float x, float direction)
    {
        biker.myTransform.position = new Vector3(x, biker.myTransform.position.y, biker.myTransform.position.z);
        biker.myTransform.localScale = new Vector3(Mathf.Abs(biker.myTransform.localScale.x) * direction, biker.myTransform.localScale.y, biker.myTransform.localScale.z);
        biker.wheelieSpeed = Mathf.Abs(biker.wheelieSpeed) * direction;
        biker.normalSpeed = Mathf.Abs(biker.normalSpeed) * direction;
    }
    /// <summary>
    /// Same placement and facing rule as _SetBiker, applied to the runner's speeds.
    /// </summary>
    void _SetRunner(float x, float direction)
    {
        runner.myTransform.position = new Vector3(x, runner.myTransform.position.y, runner.myTransform.position.z);
        runner.myTransform.localScale = new Vector3(Mathf.Abs(runner.myTransform.localScale.x) * direction, runner.myTransform.localScale.y, runner.myTransform.localScale.z);
        runner.fastSpeed = Mathf.Abs(runner.fastSpeed) * direction;
        runner.normalSpeed = Mathf.Abs(runner.normalSpeed) * direction;
    }


    // Update is called once per frame
    void Update()
    {
        if (isDragging || !isMoving)
            return;
        Vector2 change = new Vector2(0, speed * Time.deltaTime);

        contentTransform.anchoredPosition += change;

        // Jumps back once the content passes endY, giving an endless loop.
        if (contentTransform.anchoredPosition.y >= endY)
        {
            contentTransform.anchoredPosition = new Vector2(0, startY);
        }
    }

    /// <summary>
    /// While dragging, Update stops moving the content and leaves it to the ScrollRect.
    /// </summary>
    public void DragStarted()
    {
        isDragging = true;
    }

    public void DragEnded()
    {
        isDragging = false;
    }

    public void ExitButton_Click()
    {
        Scene.Load(Scenes.MainMenu);
    }
}
