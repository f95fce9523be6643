/*
 * A static scene navigator. Load records the previous scene and shows a loading screen; from that
 * screen's callback it may show a SytaVelProduct before loading the scene by name. LevelLoaded
 * must be called when a scene finishes, so that the loading screen is hidden, menu music restarts
 * and the Loader scene routes onward. Scene names are looked up from the name arrays by enum
 * value, so the enums' order must match those arrays.
 */
using UnityEngine;
using SytaVel;

public class Scene
{
    static Scenes currentScene;
    static Scenes prevScene;
    static Scenes returnScene;
    static GameplayTypes selectedGameplay;
    static float lastTimeCheck;
    static float lastRateMessageTime;

    public static Scenes PrevScene
    {
        get { return prevScene; }
    }

    public static Scenes CurrentScene
    {
        get { return currentScene; }
    }

    public static Environments CurrentEnvironment
    {
        get { return currentEnvironment; }
    }

    public static Environments SelectedEnvironment
    {
        get { return selectedEnvironment; }
        set { selectedEnvironment = value; }
    }

    public static GameplayTypes SelectedGameplay 
    { 
        get { return selectedGameplay; }
        set { selectedGameplay = value; }
    }

    private static Environments currentEnvironment = Environments.Tehran;
    private static Environments selectedEnvironment = Environments.Tehran;

    #region private members

    static float lastAdShowed = 0;

    private static float lastBannerAdShowed = 0;
    private static string[] sceneNames = new string[] { "Loader", "MainMenu", "", "Gameplay UI", "Store", "Credits", "Info", "Update", "testIAB","","SelectMode" };
    private static string[] gameplaySceneNames = new string[] { "Gameplay [Normal]", "Gameplay [Chasing]"};
    private static string[] environmentSceneNames = new string[] { "Jade Shomaal", "Tehran", "Raamsar", "Autoban", "Isfahan", "Japan" };

    /// <summary>
    /// timeScale is reset first so a paused game does not carry over. The product is shown only
    /// when one is loaded, at least 300 seconds have passed since the last one, and gameplay is
    /// loaded again right after gameplay; a restart from Gameplay, for instance, leaves previous
    /// and current both Gameplay.
    /// </summary>
    static void _ActuallyLoadCurrentScene()
    {
        Time.timeScale = 1;

        bool showAd = Time.time - lastAdShowed >= 300;

        if (SytaVel.SytaVelProduct.IsLoaded && showAd && prevScene == currentScene && currentScene == Scenes.Gameplay)
        {
            lastAdShowed = Time.time;

            SytaVel.SytaVelProduct.ShowProduct(_ContinueLoadingScene);
        }
        else
        {
            _ContinueLoadingScene();
        }
    }

    static void _ContinueLoadingScene()
    {
        string sceneName = _GetSceneName(currentScene);

        Application.LoadLevel(sceneName);
    }

    /// <summary>
    /// Gameplay looks up the selected gameplay type; every other scene indexes sceneNames by its
    /// enum value.
    /// </summary>
    static string _GetSceneName(Scenes currentScene)
    {
        if (currentScene == Scenes.Gameplay)
            return gameplaySceneNames[(int)selectedGameplay];
        else
            return sceneNames[(int)currentScene];
    }

    #endregion

    public static void LoadPrevious()
    {
        Load(prevScene);
    }

    static string movieScene;

    /// <summary>
    /// Loads a scene by raw name through the same loading-screen path as Load, and hides the
    /// loading screen right after the load call; menu music stops only when leaving a non-gameplay
    /// scene.
    /// </summary>
    public static void LoadMovie(string movieScene)
    {
        Loading loadingOut = GameController.Instance != null ? GameController.Instance.loading : null;

        if (currentScene != Scenes.Gameplay && GameController.Instance != null)
        {
            GameController.Instance.StopMusicMenu();
        }   

        Scene.movieScene = movieScene;

        if(GameController.Instance != null)
        {
            if (loadingOut.IsOn)
                loadingOut.TurnOffImmediately();

            loadingOut.TurnOn(_ActuallyLoadMovieScene);
        }
        else
        {
            _ActuallyLoadMovieScene();
        }
    }

    static void _ActuallyLoadMovieScene()
    {
        Application.LoadLevel(movieScene);
        if (GameController.Instance != null)
            GameController.Instance.loading.TurnOff();
    }

    /// <summary>
    /// The previous scene changes only when it differs from the current one, so loading the same
    /// scene twice keeps both equal. Moving to or from the store uses its own loading screen, and a
    /// loading screen already on is cut off before the new one starts.
    /// </summary>
    public static void Load (Scenes scene)
    {
        if (prevScene != currentScene)
        {
            prevScene = currentScene;
        }
        currentScene = scene;

        Loading loadingOut = GameController.Instance != null ? GameController.Instance.loading : null;

        if (GameController.Instance != null && (prevScene == Scenes.Store || currentScene == Scenes.Store))
            loadingOut = GameController.Instance.loadingStore;

        if (scene == Scenes.Gameplay && GameController.Instance != null)
        {
            GameController.Instance.StopMusicMenu();
        }

        if (GameController.Instance != null)
        {
            if (loadingOut.IsOn)
                loadingOut.TurnOffImmediately();
            
			loadingOut.TurnOn(_ActuallyLoadCurrentScene);
        }
        else
        {
            _ActuallyLoadCurrentScene();
        }
    }

    public static void LoadAdditive(Scenes scene)
    {
        Application.LoadLevelAdditive(sceneNames[(int)scene]);
    }

    /// <summary>
    /// For the Loader scene, a pending returnScene is loaded. Otherwise the SelectMode scene
    /// follows when VelmeRel.Alraren reports both checks, and its intro is shown if not.
    /// </summary>
    public static void LevelLoaded(Scenes scene)
    {
        Debug.Log("level " + scene +" loaded, return scene=" + returnScene);

        if (scene == Scenes.Loader)
        {
            if (returnScene != Scenes.Loader)
                Load(returnScene);
            else
            {
                Debug.Log("Is Registred: " + VelmeRel.Alraren.IsRegistered);

                if (VelmeRel.Alraren.HasPhoneNumber && VelmeRel.Alraren.IsRegistered)
                {
                    Load(Scenes.SelectMode);
                }
                else
                {
                    VelmeRel.Alraren.ShowIntro();
                }
            }
        }
        else if (scene == Scenes.HUD)
        {
            //HUD does not have a loading on it
        }
        else
            GameController.Instance.CurrentLoading.TurnOff();

        if (scene == Scenes.MainMenu || scene == Scenes.Store || scene == Scenes.Credits)
        {
            GameController.Instance.PlayMusicMenu();
        }
    }


    public static void _LoadSelectModeScene()
    {
        Load(Scenes.SelectMode);
    }

    public static void EnvironmentLoaded(Environments environment)
    {
    }

    public static void LoadEnvironment(Environments environment)
    {
        currentEnvironment = environment;
        Application.LoadLevelAdditive(environmentSceneNames[(int)environment]);
    }

    /// <summary>
    /// Loads the Loader scene directly, without the loading screen; LevelLoaded later sends the
    /// player on to returnScene, and the default keeps the Loader route.
    /// </summary>
    public static void LoadGame(Scenes returnScene = Scenes.Loader)
    {
        Scene.returnScene = returnScene;

        Application.LoadLevel("Loader");
    }

    /// <summary>
    /// Sets both the current and selected environment and the gameplay type before Load, because
    /// _GetSceneName reads selectedGameplay.
    /// </summary>
    public static void LoadGameplay(Environments environments, GameplayTypes type = GameplayTypes.Normal)
    {
        currentEnvironment = selectedEnvironment = environments;
        selectedGameplay = type;
        Scene.Load(Scenes.Gameplay);
    }

    public static void LoadSelectedEnvironment()
    {
        LoadEnvironment(selectedEnvironment);
    }


}
