// A stand-in for the RTL text plug-in's Persian input field (not the real package). No shaping
// is done here: the shown text and Unity's text are the same text.
using UnityEngine;

public class PersianInputField : MonoBehaviour
{
    string _text = string.Empty;

    /// <summary>The text as shown.</summary>
    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    /// <summary>The text as typed, passed through unchanged.</summary>
    public string unityText
    {
        get { return _text; }
        set { _text = value; }
    }
}
