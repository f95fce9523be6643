/// <summary>
/// HeroDresser walks all 13 values by index into bodyPartTransforms, and OutfitSet indexes its
/// sprites by value, so the order must match the body part names HeroDresser collects.
/// </summary>
public enum BodyParts
{
    Buttocks,
    Weist,
    ArmBack,
    HandBack,
    ArmFront,
    HandFront,
    LegBack,
    ShankBack,
    FootBack,
    LegFront,
    ShankFront,
    FootFront,
    Head,
}
