// Stands in for Unity's engine: the scene manager. The game names this namespace but calls
// nothing in it (scenes are loaded through Application); the class is here so the name resolves.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
