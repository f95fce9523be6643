using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-app billing test scene: shows the billing log, which is kept for the whole run.
/// </summary>
public class TestIABScene : SceneBase
{
    private static TestIABScene _instance;

    static string log = string.Empty;

    public Text logText;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    protected override void Start()
    {
        base.Start();
        logText.text = log;
    }

    /// <summary>
    /// Logs one line, and shows it at once while the scene is open.
    /// </summary>
    public static void Log(string s)
    {
        Debug.Log(s);
        log += s + "\n";

        if (_instance != null)
        {
            _instance.logText.text = log;
        }
    }
}
