namespace TELRANOR
{
    /// <summary>
    /// Saved as a number in each QuestDefinition, so the order is fixed.
    /// </summary>
    public enum QuestCriteria
    {
        Welcome,
        CollectCat,
        CollectResultsCount,
        FoundCat,
        KeepCat,
        NameCat,
        SellCat,
        ConcurrentCats,
        RareC,
        RareD,
        RareE,
        RareF
    }
}
