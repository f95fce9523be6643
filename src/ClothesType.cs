/// <summary>
/// HeroDresser keeps one piece per value in an array of 5, so values must stay below 5.
/// </summary>
public enum ClothesType
{
    Hair,
    Mustache,
    Shirt,
    Pants,
    Shoes,
}
