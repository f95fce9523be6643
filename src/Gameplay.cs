/*
 * Base for a gameplay scene that drives the loading sequence. Start shows the coin board and loads
 * the HUD additively, HUDLoaded loads the selected environment, and EnvironmentLoaded creates the
 * story's start dialogue, stores the environment, starts session counting and then asks the
 * subclass to prepare the hero. Subclasses supply the hero and the round-ending behaviour through
 * the abstract members, and the class also keeps a music player that steps through or randomly
 * picks clips.
 */
using UnityEngine;

public abstract class Gameplay : SceneBase
{
    /// <summary>
    /// Refers to the most recently awoken gameplay scene and is cleared in OnDestroy, so it is null
    /// between scenes.
    /// </summary>
    private static Gameplay _instance;
    public static Gameplay Instance { get { return _instance; } }

    protected virtual void Awake()
    {
        _instance = this;
    }

    protected virtual void OnDestroy()
    {
        _instance = null;
    }

    public StartingDialogue StartDialogue
    {
        get { return startDialogue; }
    }

    [HideInInspector]
    public HeroController baseHero;

    public AudioSource musicPlayer;
    public AudioClip[] musicClips;
    public float musicLowVolume;
    public CoinsPool[] coinsPools;
    public ShowingCoinsPool[] showingCoinsPool;

    private StartingDialogue startDialogue;
    private Environment currentEnvironment;

    private int musicIndex;

    public abstract GameplayTypes Type { get; }
    public Environment CurrentEnvironment {
        get { return currentEnvironment; }
    }


    protected override void Start()
    {
        base.Start();

        // Without a GameController the scene stops after base setup and never loads the HUD or the
        // environment.
        if(GameController.Instance==null)
        {
            return;
        }

        CoinsBoard.Instance.Show();
        Scene.LoadAdditive(Scenes.HUD);

        GameController.Instance.GameStarted();
    }

    public virtual void HUDLoaded()
    {
        Scene.LoadSelectedEnvironment();
    }

    public virtual void EnvironmentLoaded( Environment environment )
    {
        GameObject startDialog = GameController.Instance.currentStory.GetCurrentStartDialog();
        if(startDialog!=null)
        {
            startDialogue = Instantiate(startDialog).GetComponent<StartingDialogue>();
        }

        currentEnvironment = environment;
        GameplayUI.Instance.CalculateScreenK();
        // Counting is switched on before PrepareHero, so session values written while the hero is
        // set up are already kept.
        GameController.Instance.gameSession.StartCount();
        PrepareHero();
    }

    public abstract void PrepareHero();
    public abstract void StopTheHero();
    public abstract void StopTheCameraAndLetHeroExit();
    public abstract void GameOver();

    public void StopMusic()
    {
        musicPlayer.Stop();
    }

    public void SetMusicVolume( float volume)
    {
        musicPlayer.volume = volume;
    }


    public void NextMusic()
    {
        musicIndex++;
        // With three clips the index steps 0, 1, 2 and then wraps back to 0.
        if(musicIndex>=musicClips.Length)
        {
            musicIndex = 0;
        }

        musicPlayer.clip = musicClips[musicIndex];
        musicPlayer.Play();
    }

    protected void PlayRandomMusic()
    {
        musicIndex = Random.Range(0, musicClips.Length);
        musicPlayer.clip = musicClips[musicIndex];
        musicPlayer.Play();
    }
}
