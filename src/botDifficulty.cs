/// <summary>
/// Three levels, Easy, Average and Smart, numbered 0 to 2.
/// </summary>
public enum botDifficulty
{
    Easy,
    Average,
    Smart
}
