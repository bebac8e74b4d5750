/// <summary>
/// Names four integer modes, numbered 0 to 3.
/// </summary>
public enum _ChargeMode
{
    Once = 0,
    Clamp = 1,
    Loop = 2,
    PingPong = 3
}
