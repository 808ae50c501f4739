using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR {
  
  // Manage CatData
  public static class CatHelper
  {
    // Analytics: Concurrent_Cats is logged each time the max concurrent cats count reaches a multiple of this step.
    private const int ConcurrentCatsAnalyticsStep = 20;


    // A mapping from a cat data id to a cat data reference
    private static Dictionary<int, CatData> catsDictionary;
    // For sorting
    private static CatListSorting.CatComparer catComparer;

    // To make FindLegendaryCat dialog pop up only once for each, we records cat json file names in a hash set. We could also check if the game data already contains this legendary cat, but the cats might be sold before.
    private static HashSet<string> legendaryUniqueIdsSet;

    // Events
    public delegate void CatDataHandler (CatData catData);
    public static event CatDataHandler OnNewCatAdded = delegate {};
    public static event CatDataHandler OnCatSold = delegate {};
    public static event System.Action OnCatsDataReordered = delegate {};
    public static event CatDataHandler OnFoundLegendaryCat = delegate {};



    static CatHelper () {
      catComparer = GetCurrentCatComparer ();

      // Init catsDictionary from player data
      catsDictionary = ListHelper.ToDictionary<int, CatData>(GameEntry.Instance.playerDataObject.Data.catsData);

      // Init legendaryUniqueIdsSet
      legendaryUniqueIdsSet = new HashSet<string>(GameEntry.Instance.lowPlayerDataObject.Data.legendaryUniqueCatIds);



      CatData.OnAnyCatDataChange += CatData_OnAnyCatDataChange;
    }


    // Look up a cat data by its id
    public static CatData GetCatData(int catId) {
      return catsDictionary[catId];
    }


    // After pulling out a new cat, set the cat id and increment nextCatId
    public static int IssueNextCatId() {
      int nextCatId = GameEntry.Instance.playerDataObject.Data.nextCatId;
      GameEntry.Instance.playerDataObject.Data.nextCatId ++;
      GameEntry.Instance.playerDataObject.SetDirty();

      return nextCatId;
    }
    
    // After pulling out a new cat
    public static void AddNewCat(CatData catData) {
      var lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;
      var playerData = GameEntry.Instance.playerDataObject.Data;
      

      // Data init
      catData.createdTime = System.DateTime.Now.Ticks;
      catsDictionary.Add(catData.Id, catData);
      
      // Add to PlayerData and mark dirty
      AddCatDataToPlayerData(catData);



      // Save cached image texture
      GameEntry.Instance.genesDataManager.SaveGene(catData.Gene, catData.Id);
      catData.thumbnailImage.TrySaveCachedValue();
      catData.singleViewImage.TrySaveCachedValue();



      //--------------------- Bookkeeping and analysis
      // Set currently available cats not being sorted anymore
      MarkCatsDataAsNotSorted();
      

      // Analysis
      int concurrentCatsCount = playerData.catsData.Count;
      // Achievements
      GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.KeepCat, 1);
      GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.ConcurrentCats, concurrentCatsCount);
      
      // New cat is added. No longer a pending new born
      catData.IsNewBorn = false;

      // Update maxConcurrentCatsCount
      if (concurrentCatsCount > lowPlayerData.maxConcurrentCatsCount) {
        lowPlayerData.maxConcurrentCatsCount = concurrentCatsCount;
        GameEntry.Instance.lowPlayerDataObject.SetDirty();



        // Analytics - To measure if the player data lost rate is related to the max concurrent cats
        if (concurrentCatsCount % ConcurrentCatsAnalyticsStep == 0)
        {
          FMod.Analytics.LogEvent("Concurrent_Cats", ConcurrentCatsAnalyticsStep, null);
        }
      }
      


      OnNewCatAdded(catData);
      GameEntry.Instance.playerDataObject.SetDirty();
    }

    public static void SellCat(CatData catData) {
      // Get coins
      GameEntry.Instance.playerDataObject.Data.AddCoins(catData.cost);

      if (catsDictionary.ContainsKey(catData.Id)) {
        catsDictionary.Remove(catData.Id);
        GameEntry.Instance.playerDataObject.Data.catsData.Remove(catData);
        OnCatSold(catData);  
      }

      // Achievement
      GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.SellCat, 1);
      // Clear info about a cat when selling it
      ClearCatExtendedData(catData);
      // Markdirty
      GameEntry.Instance.playerDataObject.SetDirty();
    }

    // When to call: 
    //    1) SellCat. 
    //    2) Manage > Clear button is clicked. Showing a modal dialogue for confirming.
    public static void ClearCatExtendedData(CatData catData) {
      // Delete files
      GameEntry.Instance.genesDataManager.TryDeleteGene(catData.Id);
      catData.thumbnailImage.TryReleaseValue();
      catData.singleViewImage.TryReleaseValue();
      
      FilesHelper.TryDeleteFile(catData.thumbnailImage.Key);
      FilesHelper.TryDeleteFile(catData.singleViewImage.Key);

      // Release any potential reference
      catData.ReleaseGeneData();
    }

    public static void ChangeCatsSorting(CatListSorting.SortMode sortMode, int sortOrder) {
      GameEntry.Instance.playerDataObject.Data.catSortMode = sortMode;
      GameEntry.Instance.playerDataObject.Data.catSortOrder = sortOrder;

      MarkCatsDataAsNotSorted();
    }

    public static CatData GetNextCatData(CatData currentCatData) {
      var catsData = GameEntry.Instance.playerDataObject.Data.catsData;

      for (int i = 0; i < catsData.Count; i ++) {
        var catData = catsData[i];

        if (catData.Id == currentCatData.Id) {
          if (i == catsData.Count - 1) {
            return null;
          }

          return catsData[i + 1];
        }
      }

      // Error: Should not go here
      return null;
    }

    public static CatData GetPreviousCatData(CatData currentCatData) {
      var catsData = GameEntry.Instance.playerDataObject.Data.catsData;

      for (int i = 0; i < catsData.Count; i ++) {
        var catData = catsData[i];

        if (catData.Id == currentCatData.Id) {
          if (i == 0) {
            return null;
          }

          return catsData[i - 1];
        }
      }


      // Error: Should not go here
      return null;
    }


    // Find cat idx in list
    public static int GetCatIdInList(CatData catData) {
      var catsData = GameEntry.Instance.playerDataObject.Data.catsData;

      for (int i = 0; i < catsData.Count; i ++) {
        var currentCatData = catsData[i];

        if (currentCatData.Id == catData.Id) {
          return i;
        }
      }

      // Error: Should not go here
      throw new System.Exception();
    }

    // Reorder the cats data if it is not sorted yet
    public static void ApplyCurrentSortSettingIfNeeded() {
      PlayerData playerData = GameEntry.Instance.playerDataObject.Data;

      if (!playerData.isCatsSorted) {
        ApplyCurrentSortSetting();
      }
    }

    // Utility to count 'rare' cats. Only call it after the new cat data is generated.
    public static void UpdateCatRarityAchievements(CatData newCatData) {
      switch (newCatData.rarity) {
        case CatRarity.A: {break;}
        case CatRarity.B: {break;}
        
        // Achievement
        case CatRarity.C: {
          GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.RareC, 1);
          break;
        }
        
        // Achievement
        case CatRarity.D: {
          GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.RareD, 1);
          break;
        }
        
        // Achievement
        case CatRarity.E: {
          GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.RareE, 1);
          break;

        }

        // Achievement
        case CatRarity.F: {
          // Sync from set count from LowPlayerData to make sure we count accurately.
          GameEntry.Instance.achievementsManager.UpdateValue(QuestCriteria.RareF, GameEntry.Instance.lowPlayerDataObject.Data.legendaryUniqueCatIds.Count);
          break;
        }

        default: {break;}
      }
    }

    // Records a found legendary cat and, the first time it is found, notifies listeners.
    public static void FoundLegendaryCat(CatData legendaryCatData) {
      LowPlayerData lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;

      if (!legendaryUniqueIdsSet.Contains(legendaryCatData.legendaryUniqueId)) {
        legendaryUniqueIdsSet.Add(legendaryCatData.legendaryUniqueId);
        lowPlayerData.legendaryUniqueCatIds.Add(legendaryCatData.legendaryUniqueId);
        OnFoundLegendaryCat(legendaryCatData);
      }

      GameEntry.Instance.lowPlayerDataObject.SetDirty();
    }

    // Reorder the cats data by the current sort setting.
    private static void ApplyCurrentSortSetting() {
      PlayerData playerData = GameEntry.Instance.playerDataObject.Data;

      // Create a CatListSorting.CatComparer from the current sort setting
      CatListSorting.CatComparer newCatComparer = new CatListSorting.CatComparer(playerData.catSortMode, playerData.catSortOrder);
    
      // Sort by that comparer
      playerData.catsData.Sort(newCatComparer);
      playerData.isCatsSorted = true;

      GameEntry.Instance.playerDataObject.SetDirty();


      // Dispatch events
      OnCatsDataReordered();
    }

    private static CatListSorting.CatComparer GetCurrentCatComparer () {
      CatListSorting.SortMode sortMode = GameEntry.Instance.playerDataObject.Data.catSortMode;
      int sortOrder = GameEntry.Instance.playerDataObject.Data.catSortOrder;

      return new CatListSorting.CatComparer(sortMode, sortOrder);
    }

    private static void AddCatDataToPlayerData(CatData catData) {
      List<CatData> availableCatData = GameEntry.Instance.playerDataObject.Data.catsData;

      availableCatData.Add(catData);
      GameEntry.Instance.playerDataObject.SetDirty();
    }

    // CatData.OnAnyCatDataChange
    private static void CatData_OnAnyCatDataChange(CatData catData) {
      if (catData.IsNewBorn) {
        // When a cat was initilized as a new cat, wait until it's actually added to logic catsData list
        return;
      }

      // CatData_OnAnyCatDataChange means cat data changed
      MarkCatsDataAsNotSorted();
    }

    // Indicates the currently available cats have not been sorted yet
    private static void MarkCatsDataAsNotSorted() {
      GameEntry.Instance.playerDataObject.Data.isCatsSorted = false;
    }
  }
}
