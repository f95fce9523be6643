/// <summary>
/// Two charging button kinds: the brake and the siren alarm.
/// </summary>
public enum ChargingButtonType
{
    Brake,
    SirenAlarm,
}
