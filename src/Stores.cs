/// <summary>
/// The store the build is published on; GeneralSettings picks its store-specific settings by it.
/// </summary>
public enum Stores
{
    Cafebazaar,
}
