/*
 * Shows a warning marker at the left edge of the camera for an NPC chaser or a projectile coming
 * from behind. Activate stores the subject, sets the thumbnail, and sets the starting lane and
 * scale. Each frame, Update pins the marker to the camera's left edge plus offset, hides it while
 * the subject is inside the view, and otherwise scales it by how close the subject is and moves it
 * to the subject's lane. The marker deactivates itself once the subject's GameObject becomes
 * inactive.
 */
using UnityEngine;

public class DangerIndicator : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;

    public SpriteRenderer backRenderer;
    public SpriteRenderer myRenderer;

    public Vector2 offset;

    GameObject subjectGameObject;
    Transform subjectTransform;

    Projectile projectile;
    NPCChaser chaser;

    /// <summary>
    /// Holds a 0..1 closeness value, 1 at the camera edge, rather than a world distance.
    /// </summary>
    float distance;
    int lane;

    public float Distance
    {
        get
        {
            return distance;
        }
        set
        {
            distance = value;
            // Closeness is used directly as a uniform scale, so the marker grows as the subject
            // nears.
            myTransform.localScale = new Vector3(distance, distance, 1);
        }
    }

    void _Show()
    {
        backRenderer.enabled = myRenderer.enabled = true;
    }

    void _Hide()
    {
        backRenderer.enabled = myRenderer.enabled = false;
    }

    public int Lane
    {
        get
        {
            return lane;
        }
        set
        {
            lane = value;
            // Only y changes: the lane's y plus offset.y, keeping the current x and z.
            myTransform.position = new Vector3(myTransform.position.x, Environment.Instance.lanes[lane].y + offset.y,myTransform.position.z);
        }
    }

    public void Activate(NPCChaser chaser)
    {
        // Exactly one subject reference is kept, so GetSubjectLane reads the right one.
        projectile = null;
        this.chaser = chaser;
        subjectTransform = chaser.myTransform;
        subjectGameObject = chaser.myGameObject;
        _SetLaneAndDistance();

        myRenderer.sprite = chaser.Thumbnail;

        myGameObject.SetActive(true);
    }

    public void Activate(Projectile projectile)
    {
        this.projectile = projectile;
        chaser = null;
        subjectTransform = projectile.myTransform;
        subjectGameObject = projectile.myGameObject;
        _SetLaneAndDistance();

        myRenderer.sprite = projectile.Thumbnail;

        myGameObject.SetActive(true);
    }

    void _SetLaneAndDistance()
    {
        float dis = Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin - subjectTransform.position.x;
        // The first scale uses Update's mapping, 1 - dis/40.
        Distance=1-Mathf.Clamp01(dis / 40);

        Lane = GetSubjectLane();
    }

    void Update()
    {
        if(!subjectGameObject.activeSelf)
        {
            Deactivate();
            return;
        }

        Vector3 position = myTransform.position;
        position.x = Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin + offset.x;
        myTransform.position = position;

        // Positive when the subject is left of the camera's left edge, that is, still off screen.
        float dis = Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin - subjectTransform.position.x;
        if (dis < 0)
        {
            // A subject already inside the view needs no warning.
            _Hide();
        }
        else
        {
            _Show();
            // For example, a subject 10 units behind gives 1 - 0.25 = 0.75; at 40 or more units it
            // is 0, and at the edge it is 1.
            Distance = 1-Mathf.Clamp01(dis / 40);
            Lane = GetSubjectLane();
        }
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    int GetSubjectLane()
    {
        if (chaser != null)
        {
            return chaser.Lane;
        }
        else if (projectile != null)
        {
            return projectile.Lane;
        }
        // Falls back to lane 1 when no subject is set.
        return 1;
    }
}
