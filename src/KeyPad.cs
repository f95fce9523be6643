using UnityEngine;

/// <summary>
/// The name keyboard's key sets. language is "0" for the Farsi alphabet and "1" for the English
/// one; setting language_chenge makes the keypad show the set of the new language.
/// </summary>
public class KeyPad : MonoBehaviour
{
    public static KeyPad keypad;

    public GameObject farsiAlphabet;
    public GameObject uppercaseAlphabet;

    [HideInInspector]
    public bool language_chenge;
    [HideInInspector]
    public string language;

    void Awake()
    {
        keypad = this;
    }

    void Update()
    {
        if (language_chenge)
        {
            language_chenge = false;
            _ShowAlphabet();
        }
    }

    void _ShowAlphabet()
    {
        farsiAlphabet.SetActive(language == "0");
        uppercaseAlphabet.SetActive(language == "1");
    }
}
