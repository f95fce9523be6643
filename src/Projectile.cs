/*
 * Moves an obstacle to the right each frame by the normal-gameplay hero's current speed plus its
 * additional speed plus the obstacle's own speed. Activating with sprites also registers it with
 * the danger indicator, and a hit stops it and plays its hit animation.
 */
using UnityEngine;

public class Projectile : Obstacle
{
    public Animator myAnimator;
    public SpriteRenderer myRenderer;

    Sprite thumbnail;

    public Sprite Thumbnail
    {
        get
        {
            return thumbnail;
        }
    }

    public float speed;

    public void Activate(float positionX, int lane, Sprite sprite, Sprite thumbnail)
    {
        this.thumbnail = thumbnail;
        myRenderer.sprite = sprite;
        GameplayUI.Instance.dangerIndicator.Activate(this);
        base.Activate(positionX, lane);
    }

    bool isMoving;

    public override void Activating()
    {
        base.Activating();
        isMoving = true;
    }

    protected override void Update()
    {
        base.Update();
        if(isMoving)
        {
            myTransform.position += Vector3.right * (NormalGamePlay.Instance.heroController.CurrentSpeed + NormalGamePlay.Instance.heroController.AdditionalSpeed + speed) * Time.deltaTime;
        }
    }

    protected override void Interact()
    {
        base.Interact();
        isMoving = false;
        myAnimator.SetTrigger("hit");
    }
}
