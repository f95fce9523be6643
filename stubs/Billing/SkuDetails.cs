// A stand-in for the store billing plug-in's details of a SKU (not the real package). The game
// reads none of them, so it holds nothing.
public class SkuDetails
{
    internal SkuDetails()
    {
    }
}
