using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Dialog scene, loaded additively by GameController.LoadConversation: shows the loaded
/// conversation line by line, each Next showing the following one. After the last line it removes
/// the conversation and this scene and calls OnDoneMethod. Sits on the scene's root object.
/// </summary>
public class DialogSceneController : MonoBehaviour
{
    /// <summary>
    /// Set by LoadConversation for each conversation; null means nothing to call.
    /// </summary>
    public static System.Action OnDoneMethod;

    public Text speakerText;
    public Text lineText;

    Conversation conversation;
    int lineIndex;

    void Start()
    {
        conversation = GameController.Instance.CurrentConversation;
        lineIndex = 0;
        _ShowLine();
    }

    public void Next()
    {
        lineIndex++;
        _ShowLine();
    }

    void _ShowLine()
    {
        if (lineIndex < conversation.lines.Length)
        {
            speakerText.text = conversation.lines[lineIndex].speaker;
            lineText.text = conversation.lines[lineIndex].text;
        }
        else
        {
            _Done();
        }
    }

    /// <summary>
    /// The blur goes off before OnDoneMethod runs, so a conversation it loads keeps its own blur.
    /// </summary>
    void _Done()
    {
        if (Environment.Instance != null)
        {
            Environment.Instance.cameraManager.SetBlurEffect(false);
        }

        Destroy(conversation.gameObject);
        Destroy(gameObject);

        if (OnDoneMethod != null)
        {
            OnDoneMethod();
        }
    }
}
