using UnityEngine;

public class OutfitSet : MonoBehaviour {

	public Sprite[] sprites;
	
	/// <summary>
	/// Indexes sprites by the body part's enum value, so the array order must match the enum.
	/// </summary>
	public Sprite GetBodyPartSprite (BodyParts part) {
		return sprites[(int)part];
	}
}
