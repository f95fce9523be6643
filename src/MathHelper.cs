using UnityEngine;
using System.Globalization;
using System.Text;

/// <summary>
/// Number formatting, ranges, pixel snapping, easing, word wrapping and screen conversions shared
/// by the game.
/// </summary>
public static class MathHelper
{
    /// <summary>
    /// World units are drawn at 100 pixels each.
    /// </summary>
    const float pixelsPerUnit = 100f;

    /// <summary>
    /// Thousands are separated by commas, e.g. 1300 gives "1,300".
    /// </summary>
    public static string GetStringWithComma(int number)
    {
        return number.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Both ends count as inside.
    /// </summary>
    public static bool IsInRange(float value, float min, float max)
    {
        return value >= min && value <= max;
    }

    /// <summary>
    /// Makes an ASCII name for PlayerPrefs keys: ASCII chars are kept and every other char becomes
    /// "_" plus its four-digit hex code. The result is all ASCII, so converting it again gives the
    /// same name.
    /// </summary>
    public static string ConvertUnicodeNameToAsciiName(string name)
    {
        StringBuilder s = new StringBuilder(name.Length);
        for (int i = 0; i < name.Length; i++)
        {
            char c = name[i];
            if (c < 128)
            {
                s.Append(c);
            }
            else
            {
                s.Append('_');
                s.Append(((int)c).ToString("X4"));
            }
        }
        return s.ToString();
    }

    /// <summary>
    /// Snaps a world length or position to the pixel grid, e.g. 1.2345 gives 1.23.
    /// </summary>
    public static float RoundToNearestPixel(float value)
    {
        return Mathf.Round(value * pixelsPerUnit) / pixelsPerUnit;
    }

    /// <summary>
    /// Maps a linear flow of 0..1 onto the easing curve; 0 stays 0 and 1 stays 1.
    /// </summary>
    public static float GetEaseFlow(float flow, GalvelioEaseMode mode)
    {
        switch (mode)
        {
            case GalvelioEaseMode.CubicOut:
                float inverse = 1f - flow;
                return 1f - inverse * inverse * inverse;
            case GalvelioEaseMode.CubicInOut:
                if (flow < 0.5f)
                {
                    return 4f * flow * flow * flow;
                }
                float rest = 2f - 2f * flow;
                return 1f - rest * rest * rest / 2f;
            default:
                return flow;
        }
    }

    public static string BreakIntoLines(string text, int lineLength)
    {
        int numberOfLines;
        return BreakIntoLines(text, lineLength, out numberOfLines);
    }

    /// <summary>
    /// Wraps at spaces so no line is longer than lineLength, unless a single word is; line breaks
    /// already in the text are kept.
    /// </summary>
    public static string BreakIntoLines(string text, int lineLength, out int numberOfLines)
    {
        StringBuilder result = new StringBuilder(text.Length);
        StringBuilder line = new StringBuilder();
        numberOfLines = 0;

        string[] paragraphs = text.Split('\n');
        for (int i = 0; i < paragraphs.Length; i++)
        {
            line.Length = 0;
            string[] words = paragraphs[i].Split(' ');
            for (int j = 0; j < words.Length; j++)
            {
                if (line.Length > 0 && line.Length + 1 + words[j].Length > lineLength)
                {
                    _AppendLine(result, line, ref numberOfLines);
                    line.Length = 0;
                }
                else if (j > 0)
                {
                    line.Append(' ');
                }
                line.Append(words[j]);
            }
            _AppendLine(result, line, ref numberOfLines);
        }

        return result.ToString();
    }

    static void _AppendLine(StringBuilder result, StringBuilder line, ref int numberOfLines)
    {
        if (numberOfLines > 0)
        {
            result.Append('\n');
        }
        result.Append(line.ToString());
        numberOfLines++;
    }

    /// <summary>
    /// For an orthographic camera: the point's place in the camera view, as a position relative to
    /// the canvas centre in canvas units (an anchoredPosition for an element anchored at the
    /// centre).
    /// </summary>
    public static Vector2 WorldPointToScreenPoint(Vector3 worldPoint, RectTransform canvasTransform, Camera cam)
    {
        Vector3 fromCamera = worldPoint - cam.transform.position;
        float viewHeight = cam.orthographicSize * 2f;
        float viewWidth = viewHeight * cam.aspect;

        // Viewport coordinates measured from the view centre, -0.5..0.5 inside the view.
        float viewportX = fromCamera.x / viewWidth;
        float viewportY = fromCamera.y / viewHeight;

        Rect canvasRect = canvasTransform.rect;
        return new Vector2(viewportX * canvasRect.width, viewportY * canvasRect.height);
    }

    /// <summary>
    /// Direction of travel from lastPosition to position in the XY plane, in degrees counter
    /// clockwise from the right: moving up gives 90.
    /// </summary>
    public static float GetDegrees(Vector3 position, Vector3 lastPosition)
    {
        Vector3 diff = position - lastPosition;
        return (float)(System.Math.Atan2(diff.y, diff.x) * 180.0 / System.Math.PI);
    }
}
