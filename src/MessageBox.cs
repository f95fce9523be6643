/*
 * A message window for plain notices and yes/no questions. A request made while the window is
 * already showing is queued instead of replacing it. Each time the window closes, the oldest
 * queued request is shown, so messages appear one at a time in the order they were asked for.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class MessageBox : WindowBase {
    public Text messageText;

    public GameObject questionLayout;

    public GameObject messageLayout;

    private System.Action yesMethod;
    private System.Action noMethod;

    /// <summary>
    /// Pending requests in first-in, first-out order.
    /// </summary>
    private System.Collections.Generic.List<MessageStruct> queue = 
        new System.Collections.Generic.List<MessageStruct>();

    public void Show(TextMessages message, System.Action done = null) {
        string textMessage = TextDictionary.Instance.GetMessage(message);

        Show(textMessage, done);
    }

    /// <summary>
    /// A plain message puts the same callback into both yes and no, so it runs whether the player
    /// presses OK or closes the window.
    /// </summary>
    public void Show(string message, System.Action done = null) {
        if (myGameObject.activeSelf) {
            MessageStruct m = new MessageStruct();
            m.messageText = message;
            m.method1 = done;
            m.type = 2;

            queue.Add(m);
            return;
        }

        messageText.text = TextDictionary.Instance.FormatText(message);

        this.yesMethod = done;
        this.noMethod = done;

        questionLayout.SetActive(false);
        messageLayout.SetActive(true);

        Activate();
    }

    public void Ask(TextMessages message, System.Action yes = null, System.Action no = null){
        string textMessage = TextDictionary.Instance.GetMessage(message);

        Ask(textMessage, yes, no);
    }

    public void Ask(string message, System.Action yes = null, System.Action no = null) {
        if (myGameObject.activeSelf) {
            MessageStruct m = new MessageStruct();
            m.messageText = message;
            m.method1 = yes;
            m.method2 = no;
            m.type = 1;

            queue.Add(m);
            return;
        }

        messageText.text = TextDictionary.Instance.FormatText(message);

        this.yesMethod = yes;
        this.noMethod = no;

        questionLayout.SetActive(true);
        messageLayout.SetActive(false);

        Activate();
    }

    /// <summary>
    /// The callback runs while the window is still active, so a message it requests is queued and
    /// shown after this one closes.
    /// </summary>
    public void YesButton_Click() {
        if (yesMethod != null) {
            yesMethod();
        }

        Deactivate();
    }

    public void NoButton_Click() {
        if (noMethod != null) {
            noMethod();
        }

        Deactivate();
    }


    public void OKButton_Click() {
        if (yesMethod != null) {
            yesMethod();
        }

        Deactivate();
    }

    /// <summary>
    /// Closing a question counts as answering no; the base class then closes the window.
    /// </summary>
    public override void CloseButton_Click() {
        if (noMethod != null) {
            noMethod();
        }

        base.CloseButton_Click();
    }

    /// <summary>
    /// Shows the queued request at the head of the queue, then removes it. Type 1 is a question,
    /// type 2 a plain message.
    /// </summary>
    protected override void Deactivated() {
        base.Deactivated();

        if (queue.Count > 0) {
            string messageText = queue[0].messageText;
            System.Action method1 = queue[0].method1;
            System.Action method2 = queue[0].method2;
            int type = queue[0].type;

            if (type == 1) {
                Ask(messageText, method1, method2);
            } else if (type == 2) {
                Show(messageText, method1);
            }

            queue.RemoveAt(0);
        }
    }
}

/// <summary>
/// A queued request. method2 is used only by questions (type 1).
/// </summary>
public class MessageStruct {
    public string messageText;
    public int type;
    public System.Action method1;
    public System.Action method2;
}
