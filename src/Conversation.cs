using UnityEngine;

/// <summary>
/// On a conversation prefab: the lines the Dialog scene shows one at a time, in order.
/// </summary>
public class Conversation : MonoBehaviour
{
    [System.Serializable]
    public class Line
    {
        public string speaker;
        [Multiline]
        public string text;
    }

    public Line[] lines;
}
