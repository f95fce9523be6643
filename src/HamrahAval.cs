/*
 * Runs the two-step phone subscription and purchase exchange with an HTTP endpoint at MainURl,
 * which Alraren.Start sets, passing the action as a query parameter through WWW coroutines.
 * Subscribe and Purchase store the server reply in ReturnMessage, keep the caller's callback in
 * OndoneConfrim and show a code panel. ConfirmCode and ConfirmPUCode then cut an id out of that
 * reply and send it back with the typed code. A "waiting" purchase status leads on to PuConsume.
 * Replies are read by fixed character offsets from key names, so spacing and key order in the
 * reply decide what is extracted. The panels and text fields are injected by GameController.Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using VelmeRel;
using CodeStage.AntiCheat.ObscuredTypes;

public class HamrahAval : MonoBehaviour
{


    public GameObject CodePanel;

    public GameObject PuCodePanel;

    public GameObject WaitingPanel;

    public Text ConfirmText;

    public Text ConfirmLable;

    public Text PuConfirmText;

    public Text PuConfirmLable;

    /// <summary>
    /// Latest response body. Confirmation and PuConfirmation take their id from it, so starting
    /// another request before confirming replaces the id that will be sent.
    /// </summary>
    public string ReturnMessage;

    /// <summary>
    /// Assigned only when Subscribe or Purchase gets a non-empty reply; the confirmation coroutines
    /// report the final result through it.
    /// </summary>
    public event Action<bool> OndoneConfrim;

    /// <summary>
    /// Assigned only by the purchase path; PuConfirmation and PuConsume report errors through it.
    /// </summary>
    public event Action<string> PuError;

    /// <summary>
    /// Replaced by Subscribe and Purchase before any confirm URL reads it.
    /// </summary>
    public string PhoneNumber = "09000000000";


    /// <summary>
    /// Static table filled in Start and indexed by Purchase's id, so ids must be 0..5; entries 0
    /// and 5 hold the same code.
    /// </summary>
    public static string[] SkuCodes = new string[6];


    public string MainURl = string.Empty;

    public string Confirmurl = string.Empty;

    public string Subscribeurl = string.Empty;

    public string UnSubscribeurl = string.Empty;

    public string Statusurl = string.Empty;

    public string Purchaseurl = string.Empty;

    public string Consumeurl = string.Empty;


    /// <summary>
    /// Purchase called before this runs would send null entries.
    /// </summary>
    void Start()
    {
        SkuCodes[0] = "HUBMT2000CHUBMOTOR";
        SkuCodes[1] = "HUBMT3000CHUBMOTOR";
        SkuCodes[2] = "HUBMT5000CHUBMOTOR";
        SkuCodes[3] = "HUBMT7000CHUBMOTOR";
        SkuCodes[4] = "HUBMT100000CHUBMOT";
        SkuCodes[5] = "HUBMT2000CHUBMOTOR";

    }

    //Call For whole Subscriptions
    public void Subscribe(string phonenumber, Action<bool> done, Action<string> err)
    {
        Subscribeurl = MainURl + "?action=subscribe&phone=" + phonenumber;

        ConfirmLable.text = "!ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺭ ﺪﯿﯾﺎﺗ ﻩﺭﺎﻤﺷ ﺎﻔﻄﻟ";

        PhoneNumber = phonenumber;

        StartCoroutine(IESubscribe(done, err));
    }

    //Subscribe Confirmation
    public void ConfirmCode()
    {
        WaitingPanel.SetActive(true);

        CodePanel.SetActive(false);

        // Started by method-name string, so renaming Confirmation or PuConfirmation breaks these
        // calls without a compile error.
        StartCoroutine("Confirmation");
    }
    public void ConfirmPUCode()
    {
        WaitingPanel.SetActive(true);

        PuCodePanel.SetActive(false);

        StartCoroutine("PuConfirmation");
    }

    /// <summary>
    /// Shares its name with the coroutine below and is resolved by parameter types; it rebuilds the
    /// URL on each call.
    /// </summary>
    public void UnSubscribe(string phonenumber, Action done, Action<string> error)
    {
        UnSubscribeurl = MainURl + "?action=unsubscribe&phone=" + phonenumber;
        StartCoroutine(UnSubscribe(done, error));
    }
    public void GetStatus(string phonenumber, Action<bool> Subscribed, Action<bool> IsHamrahAval, Action<string> error)
    {
        Statusurl = MainURl + "?action=status&phone=" + phonenumber;
        StartCoroutine(Status(Subscribed, IsHamrahAval, error));
    }

    /// <summary>
    /// Rebuilds the purchase and consume base URLs on every call, because the coroutines append
    /// "&amp;sku=" and "&amp;id=" to these fields and would otherwise stack earlier suffixes.
    /// </summary>
    public void Purchase(string phonenumber, int id, Action<bool> done, Action<string> error)
    {
        

        PhoneNumber = phonenumber;

        Purchaseurl = MainURl + "?action=purchase&phone=" + phonenumber;

        Consumeurl = MainURl + "?action=consume&phone=" + phonenumber;

        PuConfirmLable.text = "!ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺭ ﺪﯿﯾﺎﺗ ﻩﺭﺎﻤﺷ ﺎﻔﻄﻟ";

        StartCoroutine(Purchase(SkuCodes[id], done, error));
    }

    /// <summary>
    /// Reopens the purchase-code panel with the retry label after the server answers "retry".
    /// </summary>
    public void ResendCode()
    {
        PuConfirmLable.text = ": ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺩﺪﺠﻣ ﺍﺭ ﺪﮐ . ﺖﺳﺍ ﻩﺎﺒﺘﺷﺍ ﺪﮐ";

        WaitingPanel.SetActive(false);

        PuCodePanel.SetActive(true);
    }

    public void ShowConfirmpanel()
    {
        CodePanel.SetActive(true);
        ConfirmText.text = string.Empty;
        Debug.Log("showing confirm Panel");
    }

    public void ShowPuConfirmpanel()
    {
        PuCodePanel.SetActive(true);
        PuConfirmText.text = string.Empty;
        Debug.Log("showing confirm Panel");
    }

    public void ClosConfirmPanel()
    {
        CodePanel.SetActive(false);
    }

    public void ClosPuConfirmPanel()
    {
        PuCodePanel.SetActive(false);
    }

    /// <summary>
    /// A non-empty reply counts as accepted. It opens the subscription code panel and keeps done
    /// for Confirmation, without calling it yet. An empty reply or a transport error calls
    /// done(false) and then error, which has no null check, so callers must pass one.
    /// </summary>
    IEnumerator IESubscribe(Action<bool> done, Action<string> error)
    {
        using (WWW hs_get = new WWW(Subscribeurl))
        {
            yield return hs_get;

            if (string.IsNullOrEmpty(hs_get.error))
            {
                ReturnMessage = hs_get.text;
                Debug.Log(ReturnMessage);

                if (!(string.IsNullOrEmpty(ReturnMessage)))
                {
                    ShowConfirmpanel();
                    OndoneConfrim = done;
                }

                else
                {
                    done(false);
                    error(string.Empty);
                }
            }
            else
            {
                Debug.Log("Error : ");
                Debug.Log(hs_get.error);
                done(false);
                error(hs_get.error);
            }
        }     
    }

    /// <summary>
    /// Appends the SKU to the base URL rebuilt by the public Purchase, so each request carries one
    /// sku. An empty body is reported as "404 Page Not Found".
    /// </summary>
    IEnumerator Purchase(string item, Action<bool> done, Action<string> error)
    {
        Purchaseurl = Purchaseurl + "&sku=" + item;

        UnityEngine.Debug.Log(Purchaseurl);
        

        using (WWW hs_get = new WWW(Purchaseurl))
        {

            yield return hs_get;

            

            if (string.IsNullOrEmpty(hs_get.error))
            {
                ReturnMessage = hs_get.text;
                Debug.Log(ReturnMessage);

                if (!(string.IsNullOrEmpty(ReturnMessage)))
                {
                    
                    ShowPuConfirmpanel();

                    OndoneConfrim = done;

                    PuError = error;
                }
                else
                {
                    done(false);
                    error("404 Page Not Found");
                }
            }
            else
            {
                Debug.Log("Error : ");
                Debug.Log(hs_get.error);

                done(false);
                error(hs_get.error);
            }
        }

    }

    /// <summary>
    /// Success means the lower-cased body contains no "404". If it does contain one, neither done
    /// nor error is called.
    /// </summary>
    IEnumerator UnSubscribe(Action done, Action<string> error)
    {
        using (WWW www = new WWW(UnSubscribeurl))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                string res = www.text;

                res = res.ToLower();
                Debug.Log(res);

                if(res.IndexOf("404") == -1)
                {
                    if (Alraren.Instance.IsFreeFor48Hours)
                    {
                        Alraren.ShowIntro();
                    }
                    done();
                }
                

            }
            else
            {
                error(www.error);
                Debug.Log("Error : ");
                Debug.Log(www.error);
            }
        }
    }

    /// <summary>
    /// Reads the value as the 4 characters after the first quote that follows the colon after
    /// "Subscribed". For `"Subscribed": "True"`, the colon plus 2 lands on the opening quote, and
    /// the next quote plus 1 gives "True". The operator value is the 3 characters 18 past
    /// "regex_operator": 14 for the key and 4 for `": "`. Error has no null check.
    /// </summary>
    IEnumerator Status(Action<bool> IsSubscribed, Action<bool> IsHamrahAval, Action<string> Error)
    {

        using (WWW www = new WWW(Statusurl))
        {
            yield return www;


            if (string.IsNullOrEmpty(www.error))
            {
                string res = www.text;

                res = res.ToLower();

                

                if(res.IndexOf("404") == -1)
                {
                    ReturnMessage = www.text;
                    UnityEngine.Debug.Log(Statusurl);
                    Debug.Log(ReturnMessage);
                    int pos = ReturnMessage.IndexOf("Subscribed");
                    pos = ReturnMessage.IndexOf(":", pos) + 2;
                    int pos1 = ReturnMessage.IndexOf("\"", pos) + 1;
                    string pos2 = ReturnMessage.Substring(pos1, 4);
                    Debug.Log("res=" + pos2);
                    if (pos2 == "True")
                    {
                        Debug.Log("subscribed true");
                        IsSubscribed(true);
                    }
                    else
                    {
                        Debug.Log("subscribed false");
                        IsSubscribed(false);
                    }
                    pos1 = ReturnMessage.IndexOf("regex_operator") + 18;
                    pos2 = ReturnMessage.Substring(pos1, 3);
                    Debug.Log(pos2);
                    if (pos2 == "mci")
                    {
                        if (IsHamrahAval != null)
                        {
                            IsHamrahAval(true);
                        }
                    }
                    else
                    {
                        if (IsHamrahAval != null)
                        {
                            IsHamrahAval(false);
                        }
                    }
                }
                else
                {
                    Error("Error 404 Page Not Found!");
                    Debug.Log("Error 404 ");
                }
               
            }
            else
            {
                Error(www.error);
                Debug.Log("Error : ");
                Debug.Log(www.error);
            }
        }
    }
    /// <summary>
    /// Takes the status value from 10 past "status" (6 characters plus `": "`) up to one before the
    /// next "}". For example `{"status": "consumed"}` yields "consumed", which requires status to
    /// be the last key of its object.
    /// </summary>
    IEnumerator PuConsume(string id, Action<bool> done)
    {
        Consumeurl = Consumeurl + "&id=" + id;

        UnityEngine.Debug.Log(Consumeurl);

        

        using (WWW www = new WWW(Consumeurl))
        {

            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);
                if (!(string.IsNullOrEmpty(ReturnMessage)))
                {
                    int pos = ReturnMessage.IndexOf("status") + 10;
                    int pos1 = ReturnMessage.IndexOf("}", pos) - 1;
                    string pos2 = ReturnMessage.Substring(pos, pos1 - pos);
                    Debug.Log(pos2);
                    if (pos2 == "consumed")
                    {
                        Debug.Log("Confirmed");                        
                        done(true);
                    }
                    else
                    {
                        done(false);
                        Debug.Log("NotConfirmed");
                    }
                }
                else
                {
                    Debug.Log("404 Error");
                    PuError("404 Error Page Not Found");
                    done(false);
                }
            }
            else
            {
                Debug.Log("Error : ");
                Debug.Log(www.error);
                done(false);
                PuError(www.error);
            }
        }

    }

    /// <summary>
    /// The id runs from 6 past the first "id" (2 characters plus `": "`) to one before the next
    /// "}", which drops the closing quote. The status is cut the same way up to the next comma.
    /// "waiting" moves on to consume with the same id and callback, "retry" reopens the code panel,
    /// and any other status calls no callback.
    /// </summary>
    IEnumerator PuConfirmation()
    {

        int pos = ReturnMessage.IndexOf("id") + 6;

        int pos1 = ReturnMessage.IndexOf("}", pos) - 1;

        string id = ReturnMessage.Substring(pos, pos1 - pos);



        string confirmcode = PuConfirmText.text;

        Confirmurl = MainURl + "?action=puconfirm&phone=" + PhoneNumber + "&code=" + confirmcode + "&id=" + id;

        Debug.Log("Sending purchase confirmation code");

        WaitingPanel.SetActive(false);

        using (WWW www = new WWW(Confirmurl))
        {
            yield return www;



            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);

                if (!(string.IsNullOrEmpty(ReturnMessage)))
                {
                    int pos2 = ReturnMessage.IndexOf("status") + 10;
                    int pos3 = ReturnMessage.IndexOf(",", pos2) - 1;
                    string pos4 = ReturnMessage.Substring(pos2, pos3 - pos2);

                    PuConfirmText.text = string.Empty;

                    if (pos4 == "waiting")
                    {
                        StartCoroutine(PuConsume(id, OndoneConfrim));
                    }
                    else if (pos4 == "retry")
                    {
                        Debug.Log("Try Again");
                        ResendCode();
                    }


                }
                else
                {
                    OndoneConfrim(false);
                    PuError("Error : Page Not Found");
                }
            }
            else
            {
                OndoneConfrim(false);
                PuError(www.error);
                UnityEngine.Debug.Log(www.error);
            }
        }
    }
    /// <summary>
    /// Here the id is unquoted: it starts 5 past "Id" and ends at the next comma. A 3-character
    /// status of "500" means a wrong code and restarts the subscribe request with the retry label.
    /// Otherwise the 4 characters starting 3 past the colon after "Subscribed" decide between true
    /// and false.
    /// </summary>
    IEnumerator Confirmation()
    {

        int pos = ReturnMessage.IndexOf("Id") + 5;
        int pos1 = ReturnMessage.IndexOf(",", pos);
        string optid = ReturnMessage.Substring(pos, pos1 - pos);

        string confirmcode = ConfirmText.text;

        Confirmurl = MainURl + "?action=confirm&phone=" + PhoneNumber + "&code=" + confirmcode + "&opt_id=" + optid;

        UnityEngine.Debug.Log("Sending subscription confirmation code");

        WaitingPanel.SetActive(false);

        using (WWW www = new WWW(Confirmurl))

        { yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                string res = www.text;
                Debug.Log(res);
                pos = res.IndexOf("Status");
                pos = res.IndexOf(":", pos) + 2;
                string pos2 = res.Substring(pos, 3);

                if (pos2 == "500")
                {
                    ConfirmLable.text = ": ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺩﺪﺠﻣ ﺍﺭ ﺪﮐ . ﺖﺳﺍ ﻩﺎﺒﺘﺷﺍ ﺪﮐ";
                    // Reuses the callbacks kept from the earlier request, so the eventual result
                    // still reaches the original caller.
                    Subscribe(PhoneNumber, OndoneConfrim, PuError);

                    
                }
                else
                {
                    pos = res.IndexOf("Subscribed");
                    pos = res.IndexOf(":", pos) + 3;
                    pos2 = res.Substring(pos, 4);

                    if (pos2 == "True")
                    {
                        Debug.Log("Confirmed");
                        OndoneConfrim(true);
                    }
                    else
                    {
                        Debug.Log("Not Succesfull");
                        OndoneConfrim(false);
                    }
                }
                
            }
            else
            {
                Debug.Log("Unconfirmed ");
                OndoneConfrim(false);
                UnityEngine.Debug.Log(www.error);
            }
        }

    }



}
