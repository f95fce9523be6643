using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The Loader scene's name keyboard and operator billing panels (GameController.cs's part):
    /// the keyboard with its Farsi and English key sets (KeyPad, on the GameController's object),
    /// the name fields, the name-check messages and the two confirmation panels. Build.Add has
    /// made a blank placeholder for each GameObject and Text field; they are given here the parts
    /// the handlers use and put in place. HamrahAvalGameObject is set by Loader.cs.
    /// </summary>
    static partial class Loader
    {
        static partial void FillKeyboard(GameController gc)
        {
            Transform root = gc.transform;
            _Field(gc, "nameText", Player.Build.Ui<InputField>("Name Text", root));
            _Field(gc, "Input", Player.Build.Ui<InputField>("Input", root));

            // The keyboard, slid up and down by its animations, with its keys.
            GameObject keyboard = _Placeholder(gc, "Keyboall", root);
            keyboard.AddComponent<Animation>();
            _Placeholder(gc, "MainKeyboall", keyboard.transform).AddComponent<Animation>();
            foreach (string key in new[] { "BackKeyboall", "Keyboall_UpArrow", "Keyboall_DownArrow", "Keyboall_Spacer" })
            {
                _Placeholder(gc, key, keyboard.transform).AddComponent<Button>();
            }
            foreach (string part in new[] { "Keyboall_Dote", "Keyboall_Corner", "Keyboall_Enter", "SmallKeyboall", "BigKeyboall_Catps",
                "BigKeyboall_Catps_Active", "SmallKeyboall_Catps", "SmallKeyboall_Catps_Active" })
            {
                _Placeholder(gc, part, keyboard.transform);
            }
            Button[] typing = { Player.Build.Ui<Button>("Name Keyboard", keyboard.transform), Player.Build.Ui<Button>("Pass Keyboard", keyboard.transform) };
            foreach (Button b in typing)
            {
                b.gameObject.AddComponent<Animation>();
            }
            _Field(gc, "Typing_Keyboards", typing);

            // The key sets KeyPad shows by language; the English one in upper and lower case.
            KeyPad pad = gc.gameObject.AddComponent<KeyPad>();
            pad.farsiAlphabet = Player.Build.Go("Farsi Alphabet", keyboard.transform);
            _Keys(pad.farsiAlphabet.transform, "ا", "ب", "پ");
            pad.farsiAlphabet.SetActive(false);
            pad.uppercaseAlphabet = Player.Build.Go("English Alphabet", keyboard.transform);
            _Keys(_Placeholder(gc, "_upperC", pad.uppercaseAlphabet.transform).transform, "Q", "W", "E");
            GameObject lower = _Placeholder(gc, "_lowerC", pad.uppercaseAlphabet.transform);
            _Keys(lower.transform, "q", "w", "e");
            lower.SetActive(false);
            _Keys(pad.uppercaseAlphabet.transform, "Names", "Numbers");
            pad.uppercaseAlphabet.SetActive(false);

            // The name check's messages and the copy-name panels, hidden until shown.
            _Panel(gc, "_2FalseError", root, "Please type a name.");
            _Panel(gc, "Duplicate_Name_Error", root, "This is already your name.");
            _Panel(gc, "UsernameOK", root, "Name saved.");
            _Panel(gc, "copynamepanel", root, "Copy the name?");
            _Panel(gc, "SureCopy", root, "Are you sure?");
            _Panel(gc, "WaitPanel", root, "Please wait...");

            // The confirmation panels (GameController.Start hides them and hands them to HamrahAval),
            // each holding its code text, which the player types into, and its label.
            _Texts(gc, _Placeholder(gc, "ConfirmCodePanel", root).transform, "ConfirmText", "ConfirmLable");
            _Texts(gc, _Placeholder(gc, "PuConfirmCodePanel", root).transform, "PuConfirmText", "PuConfirmLable");
        }

        static FieldInfo _FieldInfo(string name)
        {
            return typeof(GameController).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static void _Field(GameController gc, string name, object value)
        {
            _FieldInfo(name).SetValue(gc, value);
        }

        /// <summary>The blank object Build.Add made for the field, put under parent.</summary>
        static GameObject _Placeholder(GameController gc, string name, Transform parent)
        {
            GameObject go = (GameObject)_FieldInfo(name).GetValue(gc);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>The field's object under parent, hidden, showing a message.</summary>
        static void _Panel(GameController gc, string name, Transform parent, string message)
        {
            GameObject panel = _Placeholder(gc, name, parent);
            Label(message, panel.transform);
            panel.SetActive(false);
        }

        /// <summary>Moves the Text fields' placeholders under the panel.</summary>
        static void _Texts(GameController gc, Transform panel, params string[] names)
        {
            foreach (string name in names)
            {
                ((Text)_FieldInfo(name).GetValue(gc)).transform.SetParent(panel, false);
            }
        }

        /// <summary>A button for each key under parent, named and labelled with it.</summary>
        static void _Keys(Transform parent, params string[] keys)
        {
            foreach (string key in keys)
            {
                Button button = Player.Build.Ui<Button>(key, parent);
                Label(key, button.transform);
            }
        }
    }
}
