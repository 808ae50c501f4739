using System;
using System.IO;
using System.Linq;
using FENRADEX.Core.Architecture.WritableData;
using TELRANOR;
using Xunit;

namespace Tests
{
    /// <summary>Rules the jobs rest on, through the game's own classes: the save store's round trip, the weighted pick.</summary>
    [Collection("Engine stand-in")]
    public class SaveRulesTests
    {
        static SaveRulesTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void SavedPlayerDataComesBackWithItsCatButNotItsUnsavedState()
        {
            var data = new PlayerData();
            var cat = new CatData(0) { Id = 7, Name = "Tom", rarity = CatRarity.D, cost = 42 };
            data.catsData.Add(cat);
            var low = new LowPlayerData();
            low.Init();
            var manager = WritableDataManagerProvider.GetManager();
            manager.SaveData("PlayerData", data);
            manager.SaveData("LowPlayerData", low);

            var back = Assert.Single(manager.LoadData<PlayerData>("PlayerData").catsData);
            Assert.Equal(("Tom", 7, CatRarity.D, 42d), (back.Name, back.Id, back.rarity, back.cost));
            Assert.True(cat.IsNewBorn);
            Assert.False(back.IsNewBorn);

            var lowBack = manager.LoadData<LowPlayerData>("LowPlayerData");
            Assert.True(low.IsFirstLaunch);
            Assert.False(lowBack.IsFirstLaunch);
            Assert.Equal(low.installTime, lowBack.installTime);
            lowBack.Init();
            Assert.False(lowBack.IsFirstLaunch);
            Assert.Equal(low.raritiesCount, lowBack.raritiesCount);

            manager.DeleteData("PlayerData");
            Assert.False(manager.ContainsKey("PlayerData"));
            Assert.Null(manager.LoadData<PlayerData>("PlayerData"));
        }

        [Fact]
        public void WeightedPickNeverTakesAWeightlessItemAndFollowsTheWeights()
        {
            // As the settings asset holds them: value i with weight 0, 1 and 3.
            var ranges = new[] { 0, 1, 3 }.Select((w, i) => UnityEngine.JsonUtility.FromJson<IntegerRange>(
                "{\"range\":{\"minValue\":" + i + ",\"maxValue\":" + (i + 1) + "},\"weight\":" + w + "}")).ToList();
            var counts = new int[3];
            for (int i = 0; i < 4000; i++) counts[Weighter.PickOne(ranges).Value]++;
            Assert.Equal(0, counts[0]);
            Assert.InRange(counts[2] / (double)counts[1], 2.4, 3.8);
        }
    }
}
