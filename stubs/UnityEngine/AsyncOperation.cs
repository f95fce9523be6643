// Stands in for Unity's engine: a scene load under way; done once the scene is built (at the end
// of the frame it was asked in). A coroutine yielding it waits for that.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal bool _isDone;
    }
}
