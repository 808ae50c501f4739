namespace TELRANOR
{
    /// <summary>
    /// A to F are 0 to 5 in rising rarity: the code indexes lists by them and compares them.
    /// </summary>
    public enum CatRarity
    {
        A,
        B,
        C,
        D,
        E,
        F,
        None
    }
}
