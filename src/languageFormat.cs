/// <summary>
/// Two values, LTR and RTL, numbered 0 and 1 by default.
/// </summary>
public enum languageFormat
{
    LTR,
    RTL
}
