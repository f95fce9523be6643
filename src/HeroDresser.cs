/*
 * Attaches clothing pieces to a hero's skeleton. An editor context-menu command fills
 * bodyPartTransforms by matching child names; Wear then re-parents each body-part piece of a
 * Clothes object onto the matching bone with its stored offset and rotation, and keeps at most one
 * Clothes per type, destroying the one it replaces. TakeOut destroys the piece of a given type.
 */
using UnityEngine;

public class HeroDresser : MonoBehaviour
{
    public Transform myTransform;
    public Transform[] bodyPartTransforms;

    private Clothes[] pieces;

    [ContextMenu("Collect Body Parts Transforms")]
    void collectBodyPartsTransforms()
    {
        bodyPartTransforms = new Transform[13];
        // Each inner array lists accepted names for one body part, and its position is the index
        // in bodyPartTransforms that Wear reads for the BodyParts value of the same number.
        string[][] namesInsideCoding = new string[][]
            {
                new string[]{ "basan" },
                new string[]{ "kamar" },
                new string[]{ "bazo-b" },
                new string[]{ "saed-b" },
                new string[]{ "bazo-f" },
                new string[]{ "saed-f" },
                new string[]{ "ran-b" },
                new string[]{ "sagh-b" },
                new string[]{ "kafpa-b" },
                new string[]{ "ran-f" },
                new string[]{ "sagh-f" },
                new string[]{ "kafpa-f" },
                new string[]{ "mo" }
            };

        // This list includes this object's own transform; for each group the first transform whose
        // lower-cased name equals any name in the group wins, and a group with no match leaves its
        // slot null.
        Transform[] transforms = GetComponentsInChildren<Transform>();
        for(int i=0 ; i< namesInsideCoding.Length ;i++)
        {
            for(int j=0 ; j<transforms.Length ; j++)
            {
                bool found = false;
                for(int k=0 ; k< namesInsideCoding[i].Length ; k++)
                {
                    if(transforms[j].name.ToLower() == namesInsideCoding[i][k].ToLower())
                    {
                        bodyPartTransforms[i] = transforms[j];
                        found = true;
                        break;
                    }
                }
                if(found)
                {
                    break;
                }
            }
        }
    }

    public void TakeOut(ClothesType type)
    {
        int typeIndex = (int)type;
        if(pieces!=null && pieces[typeIndex]!=null)
        {
            pieces[typeIndex].Destroy();
        }
    }

    public void Wear( Clothes clothes)
    {
        clothes.myTransform.localScale = myTransform.localScale;
        clothes.myTransform.position = myTransform.position;

        // Thirteen matches the size of bodyPartTransforms filled above; parts the clothes do not
        // define come back null and are skipped.
        for ( int i=0 ; i<13 ; i ++)
        {
            BodyPartStructure theStructure = clothes.GetBodyPartPieceOfClothing( (BodyParts)i);
            if(theStructure!=null)
            {
                Transform thePart = theStructure.transform;
                if (thePart != null)
                {
                    float thickness = 0.0001f;
                    float zLocalPosition = thePart.localPosition.z;
                    if (zLocalPosition == 0)
                    {
                        zLocalPosition = -thickness;
                    }


                    thePart.SetParent(bodyPartTransforms[i]);
                    thePart.localPosition = new Vector3(theStructure.positionOffset.x, theStructure.positionOffset.y, theStructure.positionOffset.z);
                    thePart.localRotation = theStructure.rotationOffset;
                }
            }
        }

        int typeIndex = (int)clothes.type;
        if(pieces==null)
        {
            // Five slots, one per ClothesType value; the first Wear creates the array, so there is
            // nothing to destroy then.
            pieces = new Clothes[5];
        } else
        {
            if (pieces[typeIndex] != null)
            {
                pieces[typeIndex].Destroy();
            }
        }

        
        pieces[typeIndex] = clothes;
        clothes.myTransform.SetParent(myTransform);
    }
}
