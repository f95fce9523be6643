/*
 * Joins a fixed 32-letter list into one string and, on Awake, publishes it through the static
 * yeKalameKoli for other scripts to read.
 */
using UnityEngine;

public class Alphabet : MonoBehaviour 
{
	public TextAsset fileName;
	
	public System.String _txt;

    public System.String txt
    {
        get {
            // Rebuilds from the fixed list whenever _txt is null or empty, so reading txt before
            // Awake still yields the joined letters.
            if (string.IsNullOrEmpty(_txt))
                GetText();
             return  _txt; }
        
    }
    public static System.String yeKalameKoli;

	void Awake()
    {
		GetText();
        yeKalameKoli = txt;
	}

    void GetText()
    {
        _txt = "";
        string[]alphabet ={"ا","ب","پ","ت","ث","ج","چ","ح","خ","د","ذ","ر","ز","ژ","س","ش","ص","ض","ط","ظ","ع","غ","ف","ق","ک","گ","ل","م","ن","و","ه","ی"};
        for (int i=0;i< alphabet.Length;i++)
        {
            _txt += alphabet[i];
        }

    }
}
