/*
 * A scene for inspecting and editing the saved story position. It shows the last user, their
 * level, and the story's node and progress, and two sliders set a new node and a progress
 * percentage. On exit the choice is written back to PlayerPrefs and the story reloads from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoScene : SceneBase {
    public Text infoText;
    public Text nodeText;
    public Text progressText;
    public Slider nodeSlider;
    public Slider progressSlider;

    protected override void Start() {
        base.Start();

        infoText.text = "Last User played=" + PlayerPrefs.GetString("LastUser");

        infoText.text += System.Environment.NewLine + "User Level " + User.CurrentUser.Level;

        infoText.text += System.Environment.NewLine + System.Environment.NewLine;

        infoText.text += "Story Node " + GameController.Instance.currentStory.NodeIndex
            + ", Progress=" + GameController.Instance.currentStory.NodeProgress;
        CoinsBoard.Instance.Hide();
        // The progress slider works in percent, so a progress of 0.45 shows as 45.
        nodeSlider.maxValue = GameController.Instance.currentStory.story.Length;
        nodeSlider.value = GameController.Instance.currentStory.NodeIndex;
        progressSlider.value = GameController.Instance.currentStory.NodeProgress * 100f;
    }

    public void NodeSlider_ValueChanged() {
        SetUpTexts();
    }

    public void ProgressSlider_ValueChanged() {
        SetUpTexts();
    }

    private void SetUpTexts() {
        nodeText.text = nodeSlider.value.ToString();
        progressText.text = progressSlider.value.ToString("0.0");
    }

    /// <summary>
    /// Node and progress are stored as one float, node plus fraction: node 3 with the slider at 45
    /// saves 3.45. The key joins the converted last-user name, "-story_" and the story tag, and
    /// Load is called afterwards so the story picks up the new value.
    /// </summary>
    private void _Save() {
        int nodeInd = (int)nodeSlider.value;
        float prog = progressSlider.value / 100f;

        string key = MathHelper.ConvertUnicodeNameToAsciiName(PlayerPrefs.GetString("LastUser")) 
            + "-" + "story_" + GameController.Instance.currentStory.tag;

        PlayerPrefs.SetFloat(key, nodeInd + prog);

        GameController.Instance.currentStory.Load();
    }

    public void ExitButton_Click() {
        _Save();
        Scene.Load(Scenes.MainMenu);
    }

    public void ClearButton_Click() {
        infoText.text = string.Empty;
    }
}
