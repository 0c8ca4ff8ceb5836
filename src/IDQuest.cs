/// <summary>
/// Holds a single compile-time constant, firsttime, set to 6.
/// </summary>
public static class IDQuest
{
    public const int firsttime = 6;
}
