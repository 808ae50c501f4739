namespace TELRANOR
{
    /// <summary>
    /// A to F are 0 to 5 in rising rarity: the code indexes lists by them and compares them.
    /// None lies below A, so that ScriptedLuck's "the higher of two" keeps a real rarity over None.
    /// </summary>
    public enum CatRarity
    {
        A,
        B,
        C,
        D,
        E,
        F,
        None = -1
    }
}
