/*
 * Mustache clothing that returns its single structure only for the Head part and null for any
 * other part. Removing it destroys the mustache transform's object.
 */
using UnityEngine;

public class Mustache : Clothes
{
    public Transform mustache;
    public BodyPartStructure mustacheStructure;

    public HeroDresser testDresser;
    
    public override ClothesType type
    {
        get
        {
            return ClothesType.Mustache;
        }
    }

    public override BodyPartStructure GetBodyPartPieceOfClothing(BodyParts part)
    {
        switch (part)
        {
            case BodyParts.Head:
                return mustacheStructure;
        }


        return null;
    }

    protected override void DestroyParts()
    {
        Destroy(mustache.gameObject);
    }
}
