/*
 * Hair clothing that returns its single structure only for the Head part and null for any other
 * part. Removing it destroys the hair transform's object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hair : Clothes
{
    public Transform hair;
    public BodyPartStructure hairStructure;

    public HeroDresser testDresser;

    public override ClothesType type
    {
        get
        {
            return ClothesType.Hair;
        }
    }

    public override BodyPartStructure GetBodyPartPieceOfClothing(BodyParts part)
    {
        switch (part)
        {
            case BodyParts.Head:
                return hairStructure;
        }


        return null;
    }

    protected override void DestroyParts()
    {
        Destroy(hair.gameObject);
    }
}
