/*
 * Highlights its child sprites one after another and picks a move number when activated.
 * Activating lights the first sprite, dims the rest and draws a random move the user's level
 * allows; Update then steps the lit sprite every delay seconds, wrapping back to the first.
 */
using UnityEngine;

public class MovePlace : EnvironmentObject
{
    public SpriteRenderer[] sprites;
    public float offAlpha;
    public float onAlpha;
    public float delay;

    public int MoveNumber {
        get { return moveNumber; }
    }

    private int index;
    private int moveNumber;

    private float time;

    [ContextMenu("Collect Sprites")]
    void CollectSprites()
    {
        sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();
    }

    public override void Activating()
    {
        base.Activating();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (i == 0)
            {
                _SetAlpha(i, onAlpha);
            }
            else
            {
                _SetAlpha(i, offAlpha);
            }
        }

        do
        {
            // Integer Random.Range excludes the upper bound, so numbers 1 to 9 are drawn until one
            // whose entry in moveAvailableInLevel is not above the user's level.
            moveNumber = Random.Range(1, 10);
        } while (NickNameSettings.Instance.moveAvailableInLevel[moveNumber] > User.CurrentUser.Level);

        index = 0;
        time = 0;
    }

    private void _SetAlpha( int index, float alpha)
    {
        Color temp = sprites[index].color;
        temp.a = alpha;
        sprites[index].color = temp;
    }

    private void Update()
    {
        time += Time.deltaTime;
        if(time>delay)
        {
            time = 0;
            _SetAlpha(index, offAlpha);
            index++;
            if(index>=sprites.Length)
            {
                index = 0;
            }

            _SetAlpha(index, onAlpha);
        }
    }
}
