/*
 * Shoes clothing that supplies one structure per foot. Removing it destroys both shoe objects.
 */
using UnityEngine;

public class Shoes : Clothes
{
    public BodyPartStructure shoeFrontStructure;
    public BodyPartStructure shoeBackStructure;

    public override ClothesType type
    {
        get
        {
            return ClothesType.Shoes;
        }
    }
    public override BodyPartStructure GetBodyPartPieceOfClothing(BodyParts part)
    {
        switch (part)
        {
            case BodyParts.FootBack:
                return shoeBackStructure;
            case BodyParts.FootFront:
                return shoeFrontStructure;
        }

        // Every part other than the two feet gets null.
        return null;
    }

    protected override void DestroyParts()
    {
        Destroy(shoeFrontStructure.transform.gameObject);
        Destroy(shoeBackStructure.transform.gameObject);
    }
}
