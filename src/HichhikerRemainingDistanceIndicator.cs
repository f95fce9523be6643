/*
 * Keeps a floating badge above a companion's head showing the companion's remaining distance as a
 * circular fill and as text. Activate stores the companion and positions the badge, and
 * HasCompanion stays false until then. Update refreshes the fill and text every frame and projects
 * the head position again from world coordinates into canvas coordinates.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HichhikerRemainingDistanceIndicator : MonoBehaviour
{
    public GameObject myGameObject;

    public RectTransform myTransform;

    Companion companion;

    public Image circleImage;

    public Text remainingText;

    public string remainingMeterFormat;

    public string remainingKMFormat;

    public bool HasCompanion
    {
        get
        {
            return companion != null;
        }
    }

    public void Activate(Companion companion)
    {
        this.companion = companion;

        _SetPosition();

        myGameObject.SetActive(true);
    }

    void _SetPosition()
    {
        if (Environment.Instance != null)
        {
            // Offsets the head point by -0.2 on x and 0.4 on y, then maps it through the gameplay
            // camera onto the UI canvas.
            myTransform.anchoredPosition = MathHelper.WorldPointToScreenPoint(companion.topOfHeadTransform.position + new Vector3(-.2f, .4f), GameplayUI.Instance.canvasTransform, Environment.Instance.cameraManager.cameraInfo.cam);
        }
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    void Update()
    {
        // The fill is the remaining share of the companion's total trip, computed in float to
        // avoid integer division.
        circleImage.fillAmount = (float)(companion.RemainingMeters - companion.DistanceCovered) / companion.TotalMeters;

        int remain = companion.RemainingMeters - companion.DistanceCovered;

        // Above 1000 meters the value is shown in kilometers with the decimal point replaced by a
        // slash; at 1000 or less it is shown in meters with comma grouping.
        if (remain > 1000)
        {
            float km = remain / 1000f;
            remainingText.text = string.Format(remainingKMFormat, km).Replace(".", "/");
        }
        else
        {
            remainingText.text = string.Format(remainingMeterFormat, MathHelper.GetStringWithComma(remain));
        }
        _SetPosition();
    }
}
