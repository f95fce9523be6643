/*
 * Base for scene controllers: with no GameController it starts the game through Scene.LoadGame,
 * otherwise it reports the scene as loaded unless manualLoad leaves that call to the subclass.
 */
using UnityEngine;

public abstract class SceneBase : MonoBehaviour
{
    public Scenes scene;

    public bool manualLoad;
    
    protected virtual void Start()
    {
        if (GameController.Instance == null)
        {
            Scene.LoadGame(scene);
            return;
        }
        if (!manualLoad)
            SceneLoaded();
    }

    protected virtual void SceneLoaded()
    {
        if (VelmeRel.Alraren.IsRegistered)
            Scene.LevelLoaded(scene);
        else
            Application.LoadLevel("GetPhone");
    }
}
