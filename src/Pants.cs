/*
 * Pants clothing that maps the buttocks and the back and front legs and shanks to their own
 * structures. Removing it destroys all five part objects.
 */
using UnityEngine;

public class Pants : Clothes
{
    public BodyPartStructure buttocksStructure;
    public BodyPartStructure shankBackStructure;
    public BodyPartStructure shankFrontStructure;
    public BodyPartStructure legBackStructure;
    public BodyPartStructure legFrontStructure;

    public override ClothesType type
    {
        get
        {
            return ClothesType.Pants;
        }
    }
    public override BodyPartStructure GetBodyPartPieceOfClothing(BodyParts part)
    {
        switch (part)
        {
            case BodyParts.Buttocks:
                return buttocksStructure;
            case BodyParts.LegBack:
                return legBackStructure;
            case BodyParts.ShankBack:
                return shankBackStructure;
            case BodyParts.LegFront:
                return legFrontStructure;
            case BodyParts.ShankFront:
                return shankFrontStructure;
        }

        // Any part the pants do not cover, such as Weist or FootBack, gets null.
        return null;
    }

    /// <summary>
    /// Each structure's transform must be set; the objects are removed at the end of the frame, as
    /// Unity's Destroy does.
    /// </summary>
    protected override void DestroyParts()
    {
        Destroy(buttocksStructure.transform.gameObject);
        Destroy(shankBackStructure.transform.gameObject);
        Destroy(shankFrontStructure.transform.gameObject);
        Destroy(legBackStructure.transform.gameObject);
        Destroy(legFrontStructure.transform.gameObject);
    }
}
