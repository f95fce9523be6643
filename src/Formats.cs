/*
 * Holds localized display strings and turns raw numbers into text. GetTimeString spells a duration
 * out of hour, minute and second words, and GetDistanceString picks meters or kilometers. The
 * static Instance is set in Awake, so callers need this component awake first.
 */
using UnityEngine;
using System.Text;

public class Formats : MonoBehaviour 
{
    private static Formats _instance;
    public static Formats Instance { get { return _instance; } }

    public string coinsFormat;
    public string distanceformat;
    public string tomansFormat;
    public string morgagesRemainedFormat;

    public string hour;
    public string minute;
    public string second;
    public string and;

    public string[] storyToGoTemplates;

    public string aboutString;

    public string meterString;
    public string kilometerString;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Splits the duration with floor division and remainders, then appends units from smallest to
    /// largest, joined by the 'and' word and skipping zero parts; 3725 gives 1 hour, 2 minutes and
    /// 5 seconds, written seconds first. Zero, or anything under one second, yields an empty
    /// string.
    /// </summary>
    public string GetTimeString(float totalSeconds)
    {
        int hours = Mathf.FloorToInt(totalSeconds / 3600f);
        totalSeconds %= 3600;
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        totalSeconds %= 60;

        int seconds = Mathf.FloorToInt(totalSeconds);

        StringBuilder builder = new StringBuilder();

        if (seconds > 0)
        {
            builder.Append(second);
            builder.Append(" ");
            builder.Append(seconds);
        }

        if (minutes > 0)
        {
            if (builder.Length > 0)
            {
                builder.Append(" ");
                builder.Append(and);
                builder.Append(" ");
            }

            builder.Append(minute);
            builder.Append(" ");
            builder.Append(minutes);
        }

        if (hours > 0)
        {
            if (builder.Length > 0)
            {
                builder.Append(" ");
                builder.Append(and);
                builder.Append(" ");
            }

            builder.Append(hour);
            builder.Append(" ");
            builder.Append(hours);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Above 1000 meters the value is shown in kilometers: as a whole number when it is within 0.1
    /// of one (3050 gives 3), otherwise with one decimal whose point is replaced by a slash (2540
    /// gives 2/5). Exactly 1000 stays in meters.
    /// </summary>
    public string GetDistanceString(float meters)
    {
        if(meters > 1000)
        {
            float kilometers = meters / 1000f;

            if (Mathf.Abs(kilometers - Mathf.Round(kilometers)) < 0.1f)
            {
                return kilometerString + " " + Mathf.Round(kilometers);
            }
            else
            {
                return kilometerString + " " + kilometers.ToString("0.0").Replace(".","/");
            }
        }
        else
        {
            return meterString + " " + meters.ToString("0.0").Replace(".","/");            
        }
    }
}
