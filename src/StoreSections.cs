/// <summary>
/// Each section is an additive scene: 1-Bikes, 2-Clothes, 3-BarberShop, 4-Extra.
/// </summary>
public enum StoreSections
{
    Bikes,
    Clothes,
    Barbershop,
    Extra,
}
