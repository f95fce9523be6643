/*
 * Keeps the current player profile, saves it to and loads it from ObscuredPrefs, drives the
 * on-screen keyboard panels, and routes purchases either to the HamrahAval component or to
 * Alraren's iap, chosen by CurrentUser.Language. Saved keys follow "user.<Name>.…" and
 * "digit.<Name>.…" patterns: SaveUser writes them and LoadObscuredUser reads them back. Subscribe,
 * Purchase and PuSend show WaitPanel and start a request. Their callbacks (item_Succesfuly,
 * ReceivedDone, ReceivedPUDone and others) close the panel, clear FirstTime and call BuyedChance,
 * which loads the Racing scene. Start must run before any purchase, because it hands the confirm
 * and wait panels to HamrahAval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using VelmeRel;
using System;

using UnityEngine.UI;

public partial class GameController : SceneBase
{
    private GameObject car;
    private GameObject[] carclone;


    [HideInInspector]
    public RacingBoard board;

    [HideInInspector]
    public RacingGameManager racingManager;

    public GameObject carPrefab;

    /// <summary>
    /// Null until UserCreation or one of the InitializeUserWithGameData overloads creates it;
    /// SaveUser, the purchase paths and the keyboard methods dereference it without a null check.
    /// </summary>
    public User CurrentUser;

    public bool IsFirstLanguageLoad = true;
    public bool IsFirstGameLoad = true;
    public bool IsFirstLoadPlayer = true;

    /// <summary>
    /// Clears the singleton and detaches the three static handlers added in Awake and Start, so a
    /// destroyed controller is not called back by MainMenuController, User or Alraren.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
        MainMenuController.OnShowUnlockWindow -= ShowUnlockWindow;
        User.OnLoad -= User_OnLoad;
        VelmeRel.Alraren.OnIntroDone -= Alraren_OnIntroDone;
    }

    public void SetCarCount(int newCount)
    {
        ObscuredPrefs.SetInt("TotalPlayerCount", newCount);
    }
    /// <summary>
    /// Persists across scene loads. _OpenPlusDate starts at wake time, so CanBeOpenedWithOpenPlus
    /// stays false for the first 15 minutes of the session.
    /// </summary>
    void Awake()
    {
        _instance = this;
        CustomerName.text = "";
        DontDestroyOnLoad(gameObject);
        _OpenPlusDate = DateTime.Now;

        MainMenuController.OnShowUnlockWindow += ShowUnlockWindow;




    }

    #region Open PLus
    DateTime _OpenPlusDate;

    /// <summary>
    /// True once at least 15 minutes have passed since wake or since the last ReActiveOpenPlus; for
    /// example, after a reset at 10:00 it turns true at 10:15.
    /// </summary>
    public bool CanBeOpenedWithOpenPlus
    {
        get { return (DateTime.Now - _OpenPlusDate).TotalMinutes >= 15; }
    }

    /// <summary>
    /// True only within 5 seconds of the reset, so both properties are false from 5 seconds to 15
    /// minutes after it.
    /// </summary>
    public bool HasJustOpenedByOpenPlus
    {
        get
        {
            return (DateTime.Now - _OpenPlusDate).TotalSeconds < 5;
        }
    }

    /// <summary>
    /// Restarts both time windows from now.
    /// </summary>
    public void ReActiveOpenPlus()
    {
        _OpenPlusDate = DateTime.Now;
    }
    #endregion



    [SerializeField]
    private InputField nameText;

    [SerializeField]
    GameObject _2FalseError;

    [SerializeField]
    GameObject Duplicate_Name_Error;

    [SerializeField]
    GameObject UsernameOK;

    [SerializeField]
    GameObject copynamepanel;

    [SerializeField]
    GameObject SureCopy;

    [SerializeField]
    Text CustomerName;

    [SerializeField]
    Button[] Typing_Keyboards;

    [SerializeField]
    UnityEngine.GameObject BackKeyboall;

    [SerializeField]
    UnityEngine.GameObject Keyboall;

    [SerializeField]
    UnityEngine.GameObject SmallKeyboall;

    [SerializeField]
    UnityEngine.GameObject BigKeyboall_Catps;

    [SerializeField]
    UnityEngine.GameObject BigKeyboall_Catps_Active;

    [SerializeField]
    UnityEngine.GameObject SmallKeyboall_Catps;

    [SerializeField]
    UnityEngine.GameObject SmallKeyboall_Catps_Active;

    [SerializeField]
    GameObject _upperC;
    
    [SerializeField]
    GameObject _lowerC;
    [SerializeField]
    UnityEngine.GameObject Keyboall_UpArrow;
    [SerializeField]
    UnityEngine.GameObject Keyboall_DownArrow;
    [SerializeField]
    GameObject MainKeyboall;

    [SerializeField]
    UnityEngine.UI.InputField Input;

    [SerializeField]
    UnityEngine.GameObject Keyboall_Spacer;
    [SerializeField]
    UnityEngine.GameObject Keyboall_Dote;
    [SerializeField]
    UnityEngine.GameObject Keyboall_Corner;
    [SerializeField]
    UnityEngine.GameObject Keyboall_Enter;

    [SerializeField]
    UnityEngine.GameObject ConfirmCodePanel;
    [SerializeField]
    UnityEngine.UI.Text ConfirmText;
    [SerializeField]
    UnityEngine.UI.Text ConfirmLable;

    [SerializeField]
    UnityEngine.GameObject PuConfirmCodePanel;
    [SerializeField]
    UnityEngine.UI.Text PuConfirmText;
    [SerializeField]
    UnityEngine.UI.Text PuConfirmLable;

    [SerializeField]
    public GameObject WaitPanel;

    /// <summary>
    /// Passed as the token to iap.Consume in the Farsi branch of item_Succesfuly.
    /// </summary>
    public string PuBackAccessToken;
    public string PuBackErrorMessage;
    public string PuBackId;
    public string PuBackStatus;
    /// <summary>
    /// Set by InitializeUserWithGameData(Language); copied into the LANG pref by both theme presets
    /// and into every user built by LoadObscuredUser.
    /// </summary>
    Language _language;

    public GameObject HamrahAvalGameObject;



    /// <summary>
    /// HamrahAval shows and hides these same panel objects during code entry, so the references are
    /// injected before the panels are hidden here. Handing CharkhooneIAP.instance to Alraren gives
    /// the later Alraren.Instance.iap.Purchase and Consume calls an object to work on.
    /// </summary>
    protected override void Start()
    {
        StartCoroutine(_StartOperations());

        User.OnLoad += User_OnLoad;

        VelmeRel.Alraren.OnIntroDone += Alraren_OnIntroDone;

        HamrahAvalGameObject.GetComponent<HamrahAval>().CodePanel = ConfirmCodePanel;
        HamrahAvalGameObject.GetComponent<HamrahAval>().ConfirmText = ConfirmText;
        HamrahAvalGameObject.GetComponent<HamrahAval>().ConfirmLable = ConfirmLable;

        HamrahAvalGameObject.GetComponent<HamrahAval>().PuCodePanel = PuConfirmCodePanel;
        HamrahAvalGameObject.GetComponent<HamrahAval>().PuConfirmText = PuConfirmText;
        HamrahAvalGameObject.GetComponent<HamrahAval>().PuConfirmLable = PuConfirmLable;

        HamrahAvalGameObject.GetComponent<HamrahAval>().WaitingPanel = WaitPanel;

        ConfirmCodePanel.SetActive(false);
        PuConfirmCodePanel.SetActive(false);

        VelmeRel.Alraren.Instance.iap = CharkhooneIAP.instance;
    }
    public void UserCreation()
    {
        CurrentUser = new User();
    }

    /// <summary>
    /// With no current user, creates a blank one. Otherwise it replaces CurrentUser with a fresh
    /// User read back from prefs under the same name, so unsaved in-memory changes are dropped. In
    /// both cases it rebuilds board with the given language.
    /// </summary>
    public void InitializeUserWithGameData(Language lang)
    {
        _language = lang;
        if (CurrentUser == null)
        {
            CurrentUser = new User();
        }
        else
        {
            LoadObscuredUser(CurrentUser.Name);
        }

        board = new RacingBoard(_language);

    }

    /// <summary>
    /// Keeps an existing CurrentUser and the previously stored _language, and only rebuilds the
    /// board.
    /// </summary>
    public void InitializeUserWithGameData()
    {
        if (CurrentUser == null)
        {
            CurrentUser = new User();
        }
        board = new RacingBoard(_language);
    }


    /// <summary>
    /// Every key contains CurrentUser.Name, so a different name reads and writes a separate set of
    /// values. colors[0..5] map in order to the six digit keys, and LANG stores the language enum
    /// as an int.
    /// </summary>
    public void SaveUser()
    {
        ObscuredPrefs.SetString("user." + CurrentUser.Name + ".first.time", CurrentUser.FirstTime ? "1" : "0");
        ObscuredPrefs.SetInt("user." + CurrentUser.Name + ".activeprise", CurrentUser.ActivePrice);
        // The pending deduction is applied to the stored value only and then cleared. For example,
        // testCount 10 with _reductFinish 3 stores 7 and sets _reductFinish to 0, while testCount
        // stays 10 in memory.
        ObscuredPrefs.SetInt("user." + CurrentUser.Name + ".finish.count", CurrentUser.testCount - CurrentUser._reductFinish);
        UnityEngine.Debug.Log((CurrentUser.testCount - CurrentUser._reductFinish));
        CurrentUser._reductFinish = 0;
        ObscuredPrefs.SetInt("user." + CurrentUser.Name + ".finish.chance", CurrentUser.FinishChance - CurrentUser._reductChance);
        UnityEngine.Debug.Log((CurrentUser.FinishChance - CurrentUser._reductChance));
        CurrentUser._reductChance = 0;
        ObscuredPrefs.SetString("user." + CurrentUser.Name + ".finish.count.player", CurrentUser.testCountPlayer.ToString());
        UnityEngine.Debug.Log((CurrentUser.testCountPlayer));

        // Remembers the most recently saved name under a global key, not a per-user key.
        ObscuredPrefs.SetString("LastUser", CurrentUser.Name);

        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".before.letter", CurrentUser.colors[0]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".letter", CurrentUser.colors[1]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".digit", CurrentUser.colors[2]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".comma", CurrentUser.colors[3]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".after.letter", CurrentUser.colors[4]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".max", CurrentUser.colors[5]);
        ObscuredPrefs.SetInt("LANG", (int)CurrentUser.Language);


    }

    /// <summary>
    /// Writes a fixed preset straight into prefs under a literal user name, plus a count of "50"
    /// for user.Player_1 through Player_5. CurrentUser is left untouched, so the preset takes
    /// effect only once LoadObscuredUser is called with that literal name.
    /// </summary>
    public void LoadBlueTheme()
    {
        int i;
        string finishCountPlayer = "50";


        ObscuredPrefs.SetString("user.کودک.first.time", "0");
        ObscuredPrefs.SetInt("user.کودک.activeprise", 0);
        ObscuredPrefs.SetInt("user.کودک.finish.count", 10);
        ObscuredPrefs.SetInt("user.کودک.finish.chance", 10);
        ObscuredPrefs.SetString("user.کودک.finish.count.player", "1555");

        // i runs 1..5; there is no Player_0 key.
        for (i = 1; i < 6; i++)
        {

            ObscuredPrefs.SetString(("user.Player_" + i + ".finish.count.player"), finishCountPlayer);
        }


        ObscuredPrefs.SetInt("digit.کودک.before.letter", 4);
        ObscuredPrefs.SetInt("digit.کودک.letter", 0);
        ObscuredPrefs.SetInt("digit.کودک.digit", 0);
        ObscuredPrefs.SetInt("digit.کودک.comma", 2);
        ObscuredPrefs.SetInt("digit.کودک.after.letter", 0);
        ObscuredPrefs.SetInt("digit.کودک.max", 3);

        ObscuredPrefs.SetInt("LANG", (int)_language);
    }

    /// <summary>
    /// Same preset shape as LoadBlueTheme with different numbers. Unlike it, this one writes
    /// neither the literal user's finish.count.player key nor any Player_ counts.
    /// </summary>
    public void LoadYellowTheme()
    {
        ObscuredPrefs.SetString("user.کودک.first.time", "0");
        ObscuredPrefs.SetInt("user.کودک.activeprise", 0);
        ObscuredPrefs.SetInt("user.کودک.finish.count", 5);
        ObscuredPrefs.SetInt("user.کودک.finish.chance", 5);


        ObscuredPrefs.SetInt("digit.کودک.before.letter", 5);
        ObscuredPrefs.SetInt("digit.کودک.letter", 0);
        ObscuredPrefs.SetInt("digit.کودک.digit", 1);
        ObscuredPrefs.SetInt("digit.کودک.comma", 7);
        ObscuredPrefs.SetInt("digit.کودک.after.letter", 0);
        ObscuredPrefs.SetInt("digit.کودک.max", 9);

        ObscuredPrefs.SetInt("LANG", (int)_language);
    }


    /// <summary>
    /// Builds a new User from the name-keyed prefs and replaces CurrentUser with it. Explicit
    /// defaults apply where given (finish.chance 30, colours 4,0,0,2,1,3); the other keys fall back
    /// to the library's own default when absent.
    /// </summary>
    public void LoadObscuredUser(string name)
    {
        User c = new User();

        c.Language = _language;
        c.FirstTime = ObscuredPrefs.GetString("user." + name + ".first.time") == "1";
        c.Name = name;
        c.ActivePrice = ObscuredPrefs.GetInt("user." + name + ".activeprise");
        c.testCount = ObscuredPrefs.GetInt("user." + name + ".finish.count");
        c.FinishChance = ObscuredPrefs.GetInt("user." + name + ".finish.chance", 30);
        c.activePlayers = ObscuredPrefs.GetString("user." + name + ".activePlayers");

        c.colors[0] = ObscuredPrefs.GetInt("digit." + name + ".before.letter", 4);
        c.colors[1] = ObscuredPrefs.GetInt("digit." + name + ".letter", 0);
        c.colors[2] = ObscuredPrefs.GetInt("digit." + name + ".digit", 0);
        c.colors[3] = ObscuredPrefs.GetInt("digit." + name + ".comma", 2);
        // The default here is 1, whereas LoadBlueTheme stores 0 for the same key.
        c.colors[4] = ObscuredPrefs.GetInt("digit." + name + ".after.letter", 1);
        c.colors[5] = ObscuredPrefs.GetInt("digit." + name + ".max", 3);
        // The count is stored as a string; int.Parse throws FormatException when the stored text
        // is not an integer.
        c.testCountPlayer = int.Parse(ObscuredPrefs.GetString("user." + name + ".finish.count.player"));


        CurrentUser = c;
    }

    #region decreas 

    /// <summary>
    /// Destroys the whole GameObject that owns the passed reference.
    /// </summary>
    public void DeleteCar(GameObject CarCusomizer )
    {
        Destroy(CarCusomizer.gameObject);

    }
    #endregion



    /// <summary>
    /// Any code other than "fa" selects English. Only CurrentUser.Language changes here; the LANG
    /// pref is updated on the next SaveUser.
    /// </summary>
    public void ChangeLanguage(string _Language)
    {
        ConfirmLable.text = "!لطفا تایید را وارد کنید";
        PuConfirmLable.text = "!لطفا تایید را وارد کنید";
        if (_Language.Equals("fa"))
        {
            CurrentUser.Language = Language.Farsi;

        }
        else
        {
            CurrentUser.Language = Language.English;
        }


    }
    /// <summary>
    /// Expects at least two keyboard buttons, each with an Animation component holding the named
    /// clips.
    /// </summary>
    void CloseKeyboards()
    {
        Typing_Keyboards[0].GetComponent<Animation>().Play("Down Keyboard");
        Typing_Keyboards[1].GetComponent<Animation>().Play("Keyboard_down");
        Debug.Log("Close Keyboard");
    }
    /// <summary>
    /// Shows only the arrow for the opposite direction, so the next tap reverses the slide.
    /// </summary>
    public void Keyboard_Up()
    {
        Keyboall_UpArrow.SetActive(false);
        Keyboall_DownArrow.SetActive(true);

        Keyboall.GetComponent<Animation>().Play("Keyboard_Up");

        Debug.Log("Kayboards Up");
    }
    public void Keyboard_Down()
    {
        Keyboall_UpArrow.SetActive(true);
        Keyboall_DownArrow.SetActive(false);
        Keyboall.GetComponent<Animation>().Play("KeyBoard_Down");
        Debug.Log("Kayboards Down");
    }
    #region Install Key and Small Key
    /// <summary>
    /// Raises both typing keyboards with the counterparts of the clips CloseKeyboards plays.
    /// </summary>
    public void Install_Keyboall()
    {
        Typing_Keyboards[0].GetComponent<Animation>().Play("Up Keyboard");
        Typing_Keyboards[1].GetComponent<Animation>().Play("Keyboard_up");
    }
    /// <summary>
    /// activeKeyBoard is true while the name is being typed and false while the password is, per
    /// Install_SmallKeyboall_Pass.
    /// </summary>
    public void Install_SmallKeyboall_Name()
    {
        CurrentUser.activeKeyBoard = true;

    }
    public void Install_SmallKeyboall_Pass()
    {
        CurrentUser.activeKeyBoard = false;
    }
    #endregion

    #region Uper & Down Keyboard Show
    /// <summary>
    /// Shows the lower-case set and hides the upper-case one; Start_Uper_Keyboard_Down_UperC does
    /// the reverse.
    /// </summary>
    public void Start_Uper_Keyboard_Down()
    {
        _upperC.SetActive(false);
        _lowerC.SetActive(true);

    }
    public void _Uper_Keyboard_Down_Show_Engligh_Alphabet()
    {
        MainKeyboall.GetComponent<Animation>().Play("KeyBoard_TransferState");
    }

    /// <summary>
    /// Plays the same clip as _Uper_Keyboard_Down_Active_UperC_Show_Farsi_Alphabet.
    /// </summary>
    public void _Uper_Keyboard_Down_Show_Farsi_Alphabet()
    {
        MainKeyboall.GetComponent<Animation>().Play("KeyBoard_TransferState 0");


    }
    public void Start_Uper_Keyboard_Down_UperC()
    {
        _upperC.SetActive(true);
        _lowerC.SetActive(false);
    }
    public void _Uper_Keyboard_Down_Active_UperC_Show_Engligh_Alphabet()
    {
        MainKeyboall.GetComponent<Animation>().Play("KeyBoard_TransferState");
    }
    public void _Uper_Keyboard_Down_Active_DownC_Show_Engligh_Alphabet()
    {
        MainKeyboall.GetComponent<Animation>().Play("KeyBoard_TransferState2");
    }
    public void _Uper_Keyboard_Down_Active_UperC_Show_Farsi_Alphabet()
    {
        MainKeyboall.GetComponent<Animation>().Play("KeyBoard_TransferState 0");
    }
    public void _Uper_Keyboard_Down_Active_DownC_Show_Farsi_Alphabet()
    {
        MainKeyboall.GetComponent<Animation>().Play("KeyBoard_TransferState2 0");
    }
    #endregion

    #region Language_Chenge

    /// <summary>
    /// Sets KeyPad to Farsi mode ("0"). It also overwrites Alphabet.yeKalameKoli with its own
    /// letter string, replacing the one Alphabet built in Awake.
    /// </summary>
    public void Language_Chenge_Hezzi()
    {
        ChangeLanguage("fa");
        KeyPad.keypad.language_chenge = true;
        KeyPad.keypad.language = "0";
        Alphabet.yeKalameKoli = "یشژزرذدخحچجثتپبآالکگفعغظطضصشسئنمیۀزص";
    }






    /// <summary>
    /// English mode is "1"; the letter set becomes the 26 Latin letters in keyboard row order.
    /// </summary>
    public void Language_Chenge_English()
    {
        ChangeLanguage("en");
        KeyPad.keypad.language_chenge = true;

        KeyPad.keypad.language = "1";
        Alphabet.yeKalameKoli = "qwertyuiopasdfghjklzxcvbnm";

    }











    #endregion
   

    #region Check Error 
    /// <summary>
    /// Acts only when the stored LANG is Farsi or English and the field holds exactly 8 characters.
    /// It then switches Input to password entry, disables the spacer and arrow buttons, hides the
    /// corner, dot and enter keys, and disables every letter key except those named "Names" and
    /// "Numbers". Any other length changes nothing; Save reverses the lock.
    /// </summary>
    public void NameCharacterChecker(InputField name)
    {
        // Both language branches below disable keys from uppercaseAlphabet, even the Farsi one.
        var Keys = GameController.Instance.GetComponent<KeyPad>().uppercaseAlphabet.GetComponentsInChildren<Button>();

        if (ObscuredPrefs.GetInt("LANG") == (int)Language.Farsi)
        {
            if (name.text.Length == 8)
            {
                Input.GetComponent<UnityEngine.UI.InputField>().contentType = UnityEngine.UI.InputField.ContentType.Password;

                _Uper_Keyboard_Down_Show_Farsi_Alphabet();
                GameController.Instance.Keyboall_Spacer.GetComponent<Button>().interactable = false;
                Keyboall_UpArrow.GetComponent<Button>().interactable = false;
                Keyboall_DownArrow.GetComponent<Button>().interactable = false;
                Keyboall_Corner.SetActive(false);
                Keyboall_Dote.SetActive(false);
                Keyboall_Enter.SetActive(false);

                for (var i = 0; i < Keys.Length; i++)
                {
                    if ((Keys[i].name != "Names") && (Keys[i].name != "Numbers"))
                        Keys[i].interactable = false;
                }

            }
        }
        else if (ObscuredPrefs.GetInt("LANG") == (int)Language.English)
        {
            if (name.text.Length == 8)
            {
                Start_Uper_Keyboard_Down();
                GameController.Instance.Input.contentType = InputField.ContentType.Password;
                GameController.Instance.Keyboall_Spacer.GetComponent<Button>().interactable = false;
                GameController.Instance.Keyboall_UpArrow.GetComponent<Button>().interactable = false;
                GameController.Instance.Keyboall_DownArrow.GetComponent<Button>().interactable = false;
                GameController.Instance.Keyboall_Corner.SetActive(false);
                GameController.Instance.Keyboall_Dote.SetActive(false);
                GameController.Instance.Keyboall_Enter.SetActive(false);

                for (var i = 0; i < Keys.Length; i++)
                {
                    if ((Keys[i].name != "Names") && (Keys[i].name != "Numbers"))
                        Keys[i].interactable = false;
                }
            }
        }

    }
    /// <summary>
    /// Reads nameText, not the field passed to NameCharacterChecker. Any length other than 8
    /// unlocks the keyboard through Save, so deleting one character from an 8-character entry
    /// re-enables the keys.
    /// </summary>
    public void TextChangeHandler()
    {
        if (!(nameText.text.Length == 8))
        {
            Save();
        }
    }

    /// <summary>
    /// Stores nothing. It reverses NameCharacterChecker's lock by restoring standard content,
    /// showing the lower-case set and re-enabling the hidden controls. The Farsi branch re-enables
    /// farsiAlphabet keys and the English branch re-enables uppercaseAlphabet keys; any other LANG
    /// value does nothing.
    /// </summary>
    public void Save()
    {
        if (ObscuredPrefs.GetInt("LANG") == (int)Language.Farsi)
        {
            Input.contentType = InputField.ContentType.Standard;
            Start_Uper_Keyboard_Down();
            Keyboall_Spacer.GetComponent<Button>().interactable = true;
            Keyboall_UpArrow.GetComponent<Button>().interactable = true;
            Keyboall_DownArrow.GetComponent<Button>().interactable = true;
            Keyboall_Corner.SetActive(true);
            Keyboall_Dote.SetActive(true);
            Keyboall_Enter.SetActive(true);
            var Keys = KeyPad.keypad.farsiAlphabet.GetComponentsInChildren<Button>();
            for (var i = 0; i < Keys.Length; i++)
            {
                Keys[i].interactable = true;
            }
        }
        else if (ObscuredPrefs.GetInt("LANG") == (int)Language.English)
        {
            Input.contentType = InputField.ContentType.Standard;
            Start_Uper_Keyboard_Down();
            Keyboall_Spacer.GetComponent<Button>().interactable = true;
            Keyboall_UpArrow.GetComponent<Button>().interactable = true;
            Keyboall_DownArrow.GetComponent<Button>().interactable = true;
            Keyboall_Corner.SetActive(true);
            Keyboall_Dote.SetActive(true);
            Keyboall_Enter.SetActive(true);
            var _Keys = KeyPad.keypad.uppercaseAlphabet.GetComponentsInChildren<Button>();
            for (var i = 0; i < _Keys.Length; i++)
            {
                _Keys[i].interactable = true;
            }
        }
    }
    #endregion

    #region Activation 
    /// <summary>
    /// Each of these four methods shows one of a caps pair and hides the other, so one caps object
    /// per keyboard size is visible after any call.
    /// </summary>
    public void _Activation_Small_key()
    {
        SmallKeyboall_Catps.SetActive(false);
        SmallKeyboall_Catps_Active.SetActive(true);
    }
    public void _Activation_Big_key()
    {
        BigKeyboall_Catps.SetActive(false);
        BigKeyboall_Catps_Active.SetActive(true);
    }
    public void _Desableed_Small_key()
    {
        SmallKeyboall_Catps.SetActive(true);
        SmallKeyboall_Catps_Active.SetActive(false);
    }

    public void _Desableed_Big_key()
    {
        BigKeyboall_Catps.SetActive(true);
        BigKeyboall_Catps_Active.SetActive(false);
    }
    #endregion
    #region Back Buyars
    /// <summary>
    /// Toggles only the back button's interactability; the object stays visible.
    /// </summary>
    public void Back_Buyars_Accepted()
    {
        BackKeyboall.GetComponent<Button>().interactable = true;
    }

    public void Back_Buyars_Unaccepted()
    {
        BackKeyboall.GetComponent<Button>().interactable = false;
    }
    #endregion

    public void _Back_Delate()
    { Start_Uper_Keyboard_Down(); }

    public void _Back_UperC()
    { Start_Uper_Keyboard_Down_UperC(); }

    /// <summary>
    /// Farsi header mode hides the small keyboard, the big caps key and the main keyboard; English
    /// mode shows the first two and also hides the main keyboard.
    /// </summary>
    public void Header_Keyboall_show_farsi_Mode()
    {
        SmallKeyboall.SetActive(false);
        BigKeyboall_Catps.SetActive(false);
        MainKeyboall.SetActive(false);
    }

    public void Header_Keyboall_show_english_Mode()
    {
        SmallKeyboall.SetActive(true);
        BigKeyboall_Catps.SetActive(true);
        MainKeyboall.SetActive(false);
    }

    /// <summary>
    /// Always reinitialises the user and board first. Only index 0 is handled: it sets the label
    /// and writes the blue preset, and any other index only reinitialises.
    /// </summary>
    public void CreateCountry(int index)
    {
        InitializeUserWithGameData();
        switch (index)
        {
            case 0:
                {
                    CustomerName.text = "!نسخه ایران";
                    LoadBlueTheme();
                }
                break;

          
        }
    }

    public void ShowConfirmpanel(UnityEngine.GameObject panel)
    { panel.SetActive(true); }

    /// <summary>
    /// Shows WaitPanel, then branches on CurrentUser.Language and FirstTime. On the Farsi
    /// first-time path, KillPlayers clears FirstTime before the VaseHAval subscription starts.
    /// Returning Farsi users go through Purchase(), which chooses its own item. Other languages buy
    /// n1[n] through iap, where n is random for first-time users and equals choose otherwise, so
    /// choose must be 0..5; for example choose 2 buys "mobasaz_motori_3000".
    /// </summary>
    public  void Subscribe(int choose)
    {
        DontDestroyOnLoad(HamrahAvalGameObject);

        int n;
        string[] n1 = { "mobasaz_pol", "mobasaz_tala_2000" ,"mobasaz_motori_3000",
                                      "mobasaz_motori_5000" ,"mobasaz_motori_7000",
            " mobasaz_motori_100000" };

        WaitPanel.SetActive(true);
        if (CurrentUser.Language == Language.Farsi)
        {
            if (ChecKFirstTime())
            {
                KillPlayers();

                // Random.Range with int bounds excludes the upper bound, so n is 1..5 and entry 0
                // is never picked by chance.
                n = UnityEngine.Random.Range(1, 6);
                VaseHAval();
            }
            else
            {
                // Purchase() below draws its own index, so this n is not read on this path.
                n = 0;
                _ShowWaitPanel();
                Purchase();
            }
        }
        else
        {
            if (ChecKFirstTime())
            {
                KillPlayers();
                n = UnityEngine.Random.Range(1, 6);
                Alraren.Instance.iap.Purchase(n1[n], item_Succesfuly, item_Fail);

            }
            else
            {
                n = choose;
                _ShowWaitPanel();
                Alraren.Instance.iap.Purchase(n1[n], item_Succesfuly, item_Fail);
            }

        }
    }

    /// <summary>
    /// Forwards to Alraren.Purchase, which rewrites the stored phone number into a "98" prefix form
    /// and buys SkuCodes[choose] through HamrahAval.
    /// </summary>
    public void Subscribe(int choose, System.Action<bool> done, System.Action <string> error)
    {
        Alraren.Purchase(choose, done, error);
    }
    public bool ChecKFirstTime()
    {
        if (CurrentUser.FirstTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Store purchase callback. On success in Farsi, it consumes the purchase with
    /// PuBackAccessToken and continues in item_consume_Successful. For other languages it records
    /// the returned phone and token in Alraren, clears FirstTime, saves, and calls BuyedChance,
    /// which loads Racing. The try blocks let the remaining steps run even when the wait panel or
    /// the intro listeners throw. On failure it closes the panel and raises TryLater.
    /// </summary>
    void item_Succesfuly(bool isSuccessful, string itemID ,string accesstoken, string message )
    {
        

        if (isSuccessful)
        {
            if (CurrentUser.Language == Language.Farsi)
            {
                Alraren.Instance.iap.Consume(PuBackAccessToken, item_consume_Successful, item_consume_Fail);
            }
            else
            {
                // The message argument is stored as the phone number.
                Alraren.PhoneNumberRegistered(message);
                Alraren.RegisteredViaStore(accesstoken, message);
                CurrentUser.FirstTime = false;
                SaveUser();
                BuyedChance();
                try
                {
                    _WaitPanelClose();

                }
                catch (System.Exception)
                {

                    Debug.Log(" Wait Panel Unloaded ");
                }

                try
                {
                    Alraren.IntroDone();
                }
                catch (System.Exception)
                {

                    Debug.Log("Player Closed Before Subscribed");
                }
               
            }

        }
        else
        {
            try { _WaitPanelClose();}
            catch (System.Exception)
            {

                Debug.Log(" Wait Panel Unloaded ");
            }
           
            Alraren.Instance.ShowMessage(Messages.TryLater);
           
        }
    }
    /// <summary>
    /// Consume callback: success clears and saves FirstTime and then grants the chance bonus;
    /// either outcome closes the wait panel.
    /// </summary>
    void item_consume_Successful(bool isSuccessful, string accesstoken, string  message)
    {
        if (isSuccessful)
        {
            CurrentUser.FirstTime = false;
            SaveUser();
            _WaitPanelClose();
            BuyedChance();
            KillPlayers();
        }
        else
        {
            _WaitPanelClose();
        }
    }

    /// <summary>
    /// Purchase failure: closes the wait panel and raises TryLater through Alraren's OnMessage.
    /// </summary>
    void item_Fail(string accesstoken, string message)
    {
        
        _WaitPanelClose();
        Alraren.Instance.ShowMessage(Messages.TryLater);
    }
    void item_consume_Fail(string accesstoken, string message)
    {
        _WaitPanelClose();
    }

    /// <summary>
    /// Starts the two-step subscription; HamrahAval calls ReceivedDone only after the code typed in
    /// CodePanel is confirmed.
    /// </summary>
    void VaseHAval()
    {
        HamrahAvalGameObject.GetComponent<HamrahAval>().Subscribe(GameScript.PhoneNumber, ReceivedDone, ReceivedError);
    }
    /// <summary>
    /// choose becomes the SkuCodes index inside HamrahAval, so it must be 0..5.
    /// </summary>
    void VaseHAvalSubscribe(int choose)
    {

        DontDestroyOnLoad(HamrahAvalGameObject);

        HamrahAvalGameObject.GetComponent<HamrahAval>().Purchase(GameScript.PhoneNumber, choose, ReceivedDone, ReceivedError);

    }

    /// <summary>
    /// Adds 50 to FinishChance (30 becomes 80) and writes it through PlayerPrefs rather than
    /// ObscuredPrefs. The try covers IntroWindow.Instance being null when no window has been
    /// activated, so the Racing scene load is always reached.
    /// </summary>
    void BuyedChance()
    {
        Debug.Log("Your Active Players  " + ObscuredPrefs.GetString("user.Player_1.finish.count.player"));
        Debug.Log("Your Active Players  " + ObscuredPrefs.GetString("user.Player_2.finish.count.player"));
        Debug.Log("Your Active Players  " + ObscuredPrefs.GetString("user.Player_3.finish.count.player"));
        Debug.Log("Your Active Players  " + ObscuredPrefs.GetString("user.Player_4.finish.count.player"));
        Debug.Log("Your Active Players  " + ObscuredPrefs.GetString("user.Player_5.finish.count.player"));

        CurrentUser.FinishChance += 50;
        UnityEngine.Debug.Log(CurrentUser.FinishChance);
        PlayerPrefs.SetInt("user." + CurrentUser.Name + ".finish.chance", CurrentUser.FinishChance);
        try
        {
            IntroWindow.Instance.Deactivate();
            

        }
        catch (System.Exception r)
        {
            Debug.Log(r.StackTrace);
            Debug.Log("Close BuyedChance Panel!!!!!");
        }
        
       UnityEngine.Application.LoadLevel("Racing");
    }

    /// <summary>
    /// Clears FirstTime in memory and in prefs, and sets finish.count.player to 3000 for the
    /// current name and for Player_1 through Player_5.
    /// </summary>
    void KillPlayers()
    {
        CurrentUser.FirstTime = false;
        ObscuredPrefs.SetString("user." + CurrentUser.Name + ".first.time", "0");
        ObscuredPrefs.SetInt("user." + CurrentUser.Name + ".finish.count.player", 3000);

        int i;
        for (i = 1; i < 6; i++)
        {
            ObscuredPrefs.SetInt("user.Player_" + i + ".finish.count.player",
                                 3000);
        }
    }

    public void ConfirmPUCode()
    {
        HamrahAvalGameObject.GetComponent<HamrahAval>().ConfirmPUCode();
    }

    /// <summary>
    /// A first-time user gets a random SKU index from 1..5 and the wait panel. A returning user
    /// buys the index given by Racing_Player.Position, which must be 0..5, and no wait panel is
    /// shown.
    /// </summary>
    public void PuSend()
    {
        if (ChecKFirstTime())
        {
            KillPlayers();
            int n;
            _ShowWaitPanel();
            n = UnityEngine.Random.Range(1, 6);
            HamrahAvalGameObject.GetComponent<HamrahAval>().Purchase(GameScript.PhoneNumber, n, ReceivedPUDone, ReceivedPUError);
        }
        else
        {
            HamrahAvalGameObject.GetComponent<HamrahAval>().Purchase(GameScript.PhoneNumber, Racing_Player.Position, ReceivedPUDone, ReceivedPUError);
        }
    }
    /// <summary>
    /// Purchase-code result. Success persists FirstTime as cleared, closes the wait panel, grants
    /// the bonus and resets the counts; BuyedChance starts the Racing load before KillPlayers runs.
    /// </summary>
    public void ReceivedPUDone(bool isSuccessful)
    {
        if (isSuccessful)
        {
            CurrentUser.FirstTime = false;
            ObscuredPrefs.SetString("user." + CurrentUser.Name + ".first.time", "0");
            _WaitPanelClose();
            BuyedChance();
            KillPlayers();
        }
        else
        {
            _WaitPanelClose();
        }

    }
    public void ReceivedPUError(string errorMessage)
    {
        _WaitPanelClose();
    }


    /// <summary>
    /// Called with true after HamrahAval confirms the subscription code, so success moves straight
    /// on to the purchase-code panel; false only closes the wait panel.
    /// </summary>
    public void ReceivedDone(bool isSuccessful)
    {
        

        if (isSuccessful)
        {
            CurrentUser.FirstTime = false;
            HamrahAvalGameObject.GetComponent<HamrahAval>().ShowPuConfirmpanel();
        }
        else {
            _WaitPanelClose();
        }

    }
    /// <summary>
    /// Puts the server's error text into the purchase-code field so the user sees it there.
    /// </summary>
    public void ReceivedError(string errorMessage)
    {
        _WaitPanelClose();
        PuConfirmText.text = errorMessage;
    }

    public void _ShowWaitPanel()
    {
        WaitPanel.SetActive(true);
    }

    public void _WaitPanelClose()
    {
        WaitPanel.SetActive(false);
    }

   

    /// <summary>
    /// Farsi users go through HamrahAval: first-time users subscribe and then have their counts
    /// reset, while returning users buy the index Racing_Player.Position. Other languages buy n1[n]
    /// through iap, with a random n for first-time users and Racing_Player.Position otherwise. The
    /// wait panel is closed before these requests.
    /// </summary>
    public void Purchase()
    {

        int n, f = 0;
        string[] n1 = { "mobasaz_pol", "mobasaz_tala_2000" ,"mobasaz_motori_3000",
                                      "mobasaz_motori_5000" ,"mobasaz_motori_7000",
            " mobasaz_motori_100000" };


        // Drawn on every call but read only on the non-Farsi first-time path.
        n = UnityEngine.Random.Range(1, 6);
        Debug.Log("n=" + n);
        
        if (CurrentUser.Language == Language.Farsi)
        {
            if ( ChecKFirstTime())
            {
                VaseHAval();
                KillPlayers();
               

            }
            else
            {
                _WaitPanelClose();
                f = Racing_Player.Position;
                VaseHAvalSubscribe(f);
            }

        }
        else
        {
            if (ChecKFirstTime())
            {
                _WaitPanelClose();
                Alraren.Instance.iap.Purchase(n1[n], item_Succesfuly, item_Fail);
                KillPlayers();
            }
            else
            {
                n = Racing_Player.Position;
                _WaitPanelClose();
                Alraren.Instance.iap.Purchase(n1[n], item_Succesfuly, item_Fail);
            }

        }
    }

    /// <summary>
    /// Does not assign the name. An unchanged name saves and shows the duplicate error for 3 s, an
    /// empty field shows the empty-name error for 3 s, and anything else shows the OK badge for 4.5
    /// s.
    /// </summary>
    public void UsernameCheck()
    {
        if (nameText.text == CurrentUser.Name)
        {
            SaveUser();
            Duplicate_Name_Error.SetActive(true);
            StartCoroutine(DesableError(3f));
        }
        else if (nameText.text == "")
        {
            _2FalseError.SetActive(true);
            StartCoroutine(NullEroorHandler());
        }
        else
        {
            UsernameOK.SetActive(true);
            StartCoroutine(Desable(4.5f));
        }
    }
    /// <summary>
    /// Resets the current user to fixed values: 100 chances, activePlayers "2222", and colours
    /// 4,0,0,2,1,3, the same values LoadObscuredUser uses as defaults. It saves them through
    /// CopyNameError_NO and zeroes the car count on MainMenuController. activePlayers stays in
    /// memory only, since SaveUser does not write it.
    /// </summary>
    public void CopyName()
    {
        CurrentUser.FinishChance = 100;
        CurrentUser.activePlayers = "2222";

        ObscuredPrefs.SetInt("user." + CurrentUser.Name + ".finish.chance", CurrentUser.FinishChance);
        CurrentUser.colors[0] = 4;
        CurrentUser.colors[1] = 0;
        CurrentUser.colors[2] = 0;
        CurrentUser.colors[3] = 2;
        CurrentUser.colors[4] = 1;
        CurrentUser.colors[5] = 3;
        //renk

        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".before.letter", CurrentUser.colors[0]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".letter", CurrentUser.colors[1]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".digit", CurrentUser.colors[2]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".comma", CurrentUser.colors[3]);
        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".after.letter", CurrentUser.colors[4]);

        ObscuredPrefs.SetInt("digit." + CurrentUser.Name + ".max", CurrentUser.colors[5]);
        CopyNameError_NO();
        MainMenuController.Instance.SetCarCount(0);
        nameText.text = "";

    }

    public void SureCopyName()
    {
        SureCopy.SetActive(true);

    }
    /// <summary>
    /// Saves the full profile and closes the copy panel.
    /// </summary>
    public void CopyNameError_NO()
    {
        SaveUser();
        copynamepanel.SetActive(false);
    }
    public void ExitGame()
    {
        Application.Quit();
    }

    public void ShowUnlockWindow(int rulIndex)
    {
        MainMenuController.Instance.ShowUnlockWindow(rulIndex);
    }

    /// <summary>
    /// Static, so it needs a live Instance whose GameObject carries an AudioSource.
    /// </summary>
    public static void PlayClickSound()
    {
        Instance.GetComponent<AudioSource>().Play();
    }

    #region Delays

    /// <summary>
    /// These coroutines hide a banner after a delay, matching the 3 s and 4.5 s timings started in
    /// UsernameCheck.
    /// </summary>
    IEnumerator NullEroorHandler()
    {
        yield return new WaitForSeconds(3f);
        _2FalseError.SetActive(false);
    }
    IEnumerator Desable(float second)
    {
        yield return new WaitForSeconds(second);
        UsernameOK.SetActive(false);
    }

    IEnumerator DesableError(float second)
    {
        yield return new WaitForSeconds(second);
        Duplicate_Name_Error.SetActive(false);
    }

    /// <summary>
    /// Quits the application after the given number of seconds.
    /// </summary>
    IEnumerator BuyWaiting(float second)
    {
        yield return new WaitForSeconds(second);
       Application.Quit();
    }
    #endregion
}
