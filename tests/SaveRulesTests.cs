/*
 * Saves a PlayerData holding one cat through the game's writable data manager, loads it back, and
 * checks that the saved fields return while IsNewBorn does not. The static constructor points
 * GAME_DATA_DIR at a new temporary folder before the test runs, so the round trip writes nowhere
 * else.
 */
using System;
using System.IO;
using FENRADEX.Core.Architecture.WritableData;
using TELRANOR;
using Xunit;

namespace Tests
{
    /// <summary>A rule the jobs rest on, through the game's own classes: the save store's round trip.</summary>
    [Collection("Engine stand-in")]
    public class SaveRulesTests
    {
        static SaveRulesTests()
        {
            // "N" formats the GUID as 32 hex digits without dashes, giving each run its own folder
            // name.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void SavedPlayerDataComesBackWithItsCatButNotItsUnsavedState()
        {
            var data = new PlayerData();
            var cat = new CatData(0) { Id = 7, Name = "Tom", rarity = CatRarity.D, cost = 42 };
            data.catsData.Add(cat);
            var manager = WritableDataManagerProvider.GetManager();
            manager.SaveData("PlayerData", data);

            var back = Assert.Single(manager.LoadData<PlayerData>("PlayerData").catsData);
            Assert.Equal(("Tom", 7, CatRarity.D, 42d), (back.Name, back.Id, back.rarity, back.cost));
            // The cat built in memory is newborn, but the loaded copy is not, so that flag is not
            // restored from the save.
            Assert.True(cat.IsNewBorn);
            Assert.False(back.IsNewBorn);
        }
    }
}
