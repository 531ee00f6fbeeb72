/// <summary>
/// Two values, Pass and Play, numbered 0 and 1 by default.
/// </summary>
public enum AIPassOrPlay
{
    Pass,
    Play
}
