/// <summary>
/// None is what the environment reports when no car is in front of the horn.
/// </summary>
public enum CarType
{
    None,
    Minibus,
    Nissan,
    Peykan,
    Megan,
    Peugeot206,
    Peugeot405,
    Pride,
    Samand,
    Toyota,
    Van,
}
