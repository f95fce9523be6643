using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BodyPartStructure
{
    public Transform transform;
    public Vector3 positionOffset;
    public Quaternion rotationOffset;
}

/// <summary>
/// A piece of clothing whose parts attach to the hero's body parts. A part it does not cover gets
/// null.
/// </summary>
public abstract class Clothes : MonoBehaviour
{
    public Transform myTransform;

    public abstract ClothesType type
    {
        get;
    }

    /// <summary>
    /// Returns this cloting's part that should be attached to Hero's each part
    /// </summary>
    public abstract BodyPartStructure GetBodyPartPieceOfClothing(BodyParts part);

    protected abstract void DestroyParts();

    public void Destroy()
    {
        // The parts are destroyed first. Unity removes both at the end of the frame.
        DestroyParts();
        Destroy(gameObject);
    }

}
