/*
 * Holds the current user's name as static state and reads and writes Unity PlayerPrefs under keys
 * made of that name, a dash and the key, so each user's values stay apart. SetUsername must run
 * first; until then the name is null and keys start with just the dash. It also has reversible
 * scramblers for strings and ints, and float accessors that take a user name directly.
 */
using UnityEngine;
using System;
using System.Text;

public class PlayerData
{
    static string username;
    static string usernameASCII;
    public static string UsernameASCII
    {
        get
        {
            return usernameASCII;
        }
    }
    public static string Username
    {
        get
        {
            return username;
        }
    }

    /// <summary>
    /// Stores the converted name; the ASCII copy runs the conversion again on that result.
    /// </summary>
    public static void SetUsername(string username)
    {
        PlayerData.username = MathHelper.ConvertUnicodeNameToAsciiName(username);
        usernameASCII = MathHelper.ConvertUnicodeNameToAsciiName(PlayerData.username);
    }
    
    /// <summary>
    /// User "u" with key "coins" gives "u-coins".
    /// </summary>
    public static string GetKey(string key)
    {
        return username + "-" + key;
    }
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(GetKey(key), defaultValue);
    }
    
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(GetKey(key), value);
    }
    
    public static float GetFloat(string key, float defaultValue = 0)
    {
        return PlayerPrefs.GetFloat(GetKey(key), defaultValue);
    }
    
    public static void SetFloat(string key, float value)
    {
        
        PlayerPrefs.SetFloat(GetKey(key), value);
        
    }
    
    public static string GetString(string key, string defaultValue = "")
    {
        
        return PlayerPrefs.GetString(GetKey(key), defaultValue);
        
    }
    
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(GetKey(key), value);
    }
    
    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(GetKey(key));
    }

    /// <summary>
    /// Reverses the text and raises each character by one, so "ab" becomes "cb".
    /// </summary>
    public static string SimpleEncrypt(string title)
    {
        StringBuilder s = new StringBuilder(title.Length);
        for (int i = title.Length - 1; i >= 0; i--)
        {
            char c = title[i];
            c++;
            s.Append(c);
        }
        return s.ToString();
    }
    /// <summary>
    /// Undoes SimpleEncrypt by reversing again and lowering each character by one, so "cb" gives
    /// back "ab".
    /// </summary>
    public static string SimpleDecrypt(string title)
    {
        StringBuilder s = new StringBuilder(title.Length);
        for (int i = title.Length - 1; i >= 0; i--)
        {
            char c = title[i];
            c--;
            s.Append(c);
        }
        return s.ToString();
    }
    /// <summary>
    /// Writes one code per decimal character, followed by a random filler from 65 to 129, since
    /// Range excludes its upper bound. A digit d becomes d + 73 and the minus sign becomes 100, so
    /// 12 yields 74, filler, 75, filler.
    /// </summary>
    static string Encrypt(int number)
    {

        StringBuilder s = new StringBuilder();
        string n = number.ToString();
        for (int i = 0; i < n.Length; i++)
        {
            string digit = n.Substring(i, 1);
            byte a = (digit == "-") ? (byte)100 : (byte)(byte.Parse(digit) + 73);
            s.Append((char)a);
            s.Append((char)UnityEngine.Random.Range(65, 130));
        }
        return s.ToString();
    }
    /// <summary>
    /// Reads only the even positions and skips the fillers. Codes 74 and 75 give digits 1 and 2, so
    /// 12, and a 100 anywhere makes the result negative.
    /// </summary>
    static int Decrypt(string encrypted)
    {
        int number = 0;
        bool minus = false;
        for (int i = 0; i < encrypted.Length; i += 2)
        {
            char h = encrypted[i];
            byte c = (byte)h;
            if (c == 100)
            {
                minus = true;
            }
            else
            {
                c -= 73;
                number = number * 10 + c;
            }
        }
        if (minus)
        {
            number *= -1;
        }

        return number;
    }

    /// <summary>
    /// Builds the key from the name it is given, after conversion, so it can reach the values of a
    /// user other than the current one.
    /// </summary>
    public static float GetFloat(string username, string key, float defaultValue = 0)
    {
        string s = MathHelper.ConvertUnicodeNameToAsciiName(username) + "-" + key;
        return PlayerPrefs.GetFloat(s, defaultValue);
    }
    public static void SetFloat(string username, string key, float value)
    {
        string s = MathHelper.ConvertUnicodeNameToAsciiName(username) + "-" + key;
        PlayerPrefs.SetFloat(s, value);
    }
}
