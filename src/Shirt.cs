/*
 * Shirt clothing that maps the waist and the back and front arms and hands to their own
 * structures. Removing it destroys each part object that exists.
 */
using UnityEngine;

public class Shirt : Clothes
{
    public BodyPartStructure weistStructure;
    public BodyPartStructure armBackStructure;
    public BodyPartStructure armFrontStructure;
    public BodyPartStructure handBackStructure;
    public BodyPartStructure handFrontStructure;

    public override ClothesType type
    {
        get
        {
            return ClothesType.Shirt;
        }
    }

    public override BodyPartStructure GetBodyPartPieceOfClothing(BodyParts part)
    {
        switch (part)
        {
            case BodyParts.Weist:
                return weistStructure;
            case BodyParts.ArmBack:
                return armBackStructure;
            case BodyParts.HandBack:
                return handBackStructure;
            case BodyParts.ArmFront:
                return armFrontStructure;
            case BodyParts.HandFront:
                return handFrontStructure;
        }
        // Parts the shirt does not cover, such as Head or the legs, get null.
        return null;
    }

    protected override void DestroyParts()
    {
		// Each structure and its transform are checked separately, so a missing one is skipped and
		// the remaining parts are still destroyed.
		if (weistStructure != null && weistStructure.transform != null)
		{
			Destroy(weistStructure.transform.gameObject);
		}
		
		if (armBackStructure != null && armBackStructure.transform != null)
		{
        	Destroy(armBackStructure.transform.gameObject);
		}
		
		if (armFrontStructure != null && armFrontStructure.transform != null)
		{
        	Destroy(armFrontStructure.transform.gameObject);
		}
		
		if (handBackStructure != null && handBackStructure.transform != null)
		{
        	Destroy(handBackStructure.transform.gameObject);
		}
		
		if (handFrontStructure != null && handFrontStructure.transform != null)
		{
        	Destroy(handFrontStructure.transform.gameObject);
		}
    }
}
