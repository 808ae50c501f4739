/*
 * Asset of game-wide tuning covering collect and auto-collect costs, and per-rarity weights, cost
 * ranges, sprites, colors, outline colors, stands and names for rarities A to F. It also holds
 * lucky items, daily and free-coin rewards, ad caps and other lists. Most accessors are switches
 * mapping a CatRarity to the matching field and throw NotImplementedException for any value not
 * listed. Upper-case rarity names are computed on first request and cached. GetColoredRarityName
 * wraps a name in a rich-text color tag built from its rarity color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
	[CreateAssetMenu(fileName = "GameSettingCommon", menuName = "TELRANOR/GameSettingCommon")]
	public class GameSettingCommon : ScriptableObject
	{
		public int collectCost;
		
		[Header("Auto Collect")]
		public int autoCollectCost;
		public int autoCollectUnlockCost;

		[Header("Rarity Weights")]
		public float rarityWeightA = 5;
		public float rarityWeightB = 4;
		public float rarityWeightC = 3;
		public float rarityWeightD = 2;
		public float rarityWeightE = 1;
		public float rarityWeightF;

		[Header("Cat Cost")]
		public IntegerRange catCostA;
		public IntegerRange catCostB;
		public IntegerRange catCostC;
		public IntegerRange catCostD;
		public IntegerRange catCostE;
		public IntegerRange catCostF;

		public int videoRewardValue;

		[Header("Rarity Sprite")]
		public Sprite raritySpriteA;
		public Sprite raritySpriteB;
		public Sprite raritySpriteC;
		public Sprite raritySpriteD;
		public Sprite raritySpriteE;
		public Sprite raritySpriteF;

		[Header("Rarity Colors")]
		public Color rarityColorA;
		public Color rarityColorB;
		public Color rarityColorC;
		public Color rarityColorD;
		public Color rarityColorE;
		public Color rarityColorF;

		[Header("Rarity Text Outline Colors")]
		public Color rarityOutlineColorA;
		public Color rarityOutlineColorB;
		public Color rarityOutlineColorC;
		public Color rarityOutlineColorD;
		public Color rarityOutlineColorE;
		public Color rarityOutlineColorF;

		[Header("Cat stands")]
		public Sprite catStandA;
		public Sprite catStandB;
		public Sprite catStandC;
		public Sprite catStandD;
		public Sprite catStandE;
		public Sprite catStandF;

		[Header("Lucky items")]
		public LuckyItemInfo luckyItem_0;
		public LuckyItemInfo luckyItem_1;
		public LuckyItemInfo luckyItem_2;
		public LuckyItemInfo luckyItem_3;

		[Header("Daily reward")]
		public float dailyRewardLuckyFactor = 2;
		public List<int> dailyRewards = new List<int>();

		[Header("Free coins")] 
		public float freeCoinsLuckyFactor = 2;
		public int freeCoinsValue = 50;
		public int freeCoinsWaitTime = 7200; // 2 hour

		[Header("Video Reward Ads")] 
		public int videoRewardTimeCap = 120; // Every 120 seconds
		public int videoRewardCountCap = 2; // Maximum 2 times
		public float videoRewardLuckyFactor = 2f;

		[Header("Visit Fb for coins")] 
		public int visitingFbRewardValue = 50;
		public float visitingFbRewardLuckyFactor = 2f;

		[Header("Rarity names")] 
		public string rarityNameA = "Common";
		public string rarityNameB = "Uncommon";
		public string rarityNameC = "Rare";
		public string rarityNameD = "Very Rare";
		public string rarityNameE = "Extremely Rare";
		public string rarityNameF = "Legendary";

		/// <summary>
		/// Private and without SerializeField, so these start empty on each load and are filled
		/// lazily by the private GetRarityName.
		/// </summary>
		string rarityNameUpperA;
		string rarityNameUpperB;
		string rarityNameUpperC;
		string rarityNameUpperD;
		string rarityNameUpperE;
		string rarityNameUpperF;

		[Header("Common dialogues")] 
		public ModalDialogue.DialogueInfo cannotSelFavoritedCatDialogInfo = ModalDialogue.DialogueInfo.Default;

		[Header("Coins Pack")] 
		public int[] coinsPacksValues = new int[] {100, 200, 300};
		
		[Header("Catum Lab Tales Conditions")] 
		public List<CatumLabTaleCondition> catumLabTaleConditions = new List<CatumLabTaleCondition>();

		[Header("Multi-results")]
		public List<IntegerRange> collectingCatsCount = new List<IntegerRange>();

		public int GetCatCost(CatRarity rarity)
		{
			switch (rarity)
			{
				case CatRarity.A: return catCostA.Value;
				case CatRarity.B: return catCostB.Value;
				case CatRarity.C: return catCostC.Value;
				case CatRarity.D: return catCostD.Value;
				case CatRarity.E: return catCostE.Value;
				case CatRarity.F: return catCostF.Value;
			}

			// Reached for CatRarity.None or any value not listed above; the other rarity switches
			// end the same way.
			throw new NotImplementedException();
		}

		public float GetRarityWeight(CatRarity catRarity)
		{
			switch (catRarity)
			{
				case CatRarity.A: return rarityWeightA;
				case CatRarity.B: return rarityWeightB;
				case CatRarity.C: return rarityWeightC;
				case CatRarity.D: return rarityWeightD;
				case CatRarity.E: return rarityWeightE;
				case CatRarity.F: return rarityWeightF;
			}

			throw new NotImplementedException();
		}

		public string GetRarityName(CatRarity catRarity, bool isUpper = false)
		{
			switch (catRarity)
			{
				// The fields are passed by ref so the computed upper-case string is written back
				// into the matching cache field.
				case CatRarity.A: return GetRarityName(ref rarityNameA, ref rarityNameUpperA, isUpper);
				case CatRarity.B: return GetRarityName(ref rarityNameB, ref rarityNameUpperB, isUpper);
				case CatRarity.C: return GetRarityName(ref rarityNameC, ref rarityNameUpperC, isUpper);
				case CatRarity.D: return GetRarityName(ref rarityNameD, ref rarityNameUpperD, isUpper);
				case CatRarity.E: return GetRarityName(ref rarityNameE, ref rarityNameUpperE, isUpper);
				case CatRarity.F: return GetRarityName(ref rarityNameF, ref rarityNameUpperF, isUpper);
			}

			throw new NotImplementedException();
		}

		public string GetColoredRarityName(CatRarity catRarity, bool isUpper = false)
		{
			var rarityName = GetRarityName(catRarity, isUpper);
			// The Color converts to Color32, so each channel becomes a byte from 0 to 255.
			var rarityColor = ColorToHex(GetRarityColor(catRarity)); 

			// Example: the name "Rare" with color bytes (255, 128, 0, 255) gives
			// <color=#FF8000FF>Rare</color>.
			return $"<color=#{rarityColor}>{rarityName}</color>";
		}
		
		string GetRarityName(ref string rarityName, ref string rarityNameUpper, bool isUpper)
		{
			if (!isUpper)
			{
				return rarityName;
			}
			
			// Example: with "Common", the first upper-case request stores "COMMON" and later calls
			// return it; changing the base name afterwards keeps the cached form.
			if (string.IsNullOrEmpty(rarityNameUpper))
			{
				rarityNameUpper = rarityName.ToUpper();
			}

			return rarityNameUpper;
		}

		public Sprite GetRaritySprite(CatRarity catRarity)
		{
			switch (catRarity)
			{
				case CatRarity.A: return raritySpriteA;
				case CatRarity.B: return raritySpriteB;
				case CatRarity.C: return raritySpriteC;
				case CatRarity.D: return raritySpriteD;
				case CatRarity.E: return raritySpriteE;
				case CatRarity.F: return raritySpriteF;
			}

			throw new NotImplementedException();
		}

		public Color GetRarityColor(CatRarity catRarity)
		{
			switch (catRarity)
			{
				case CatRarity.A: return rarityColorA;
				case CatRarity.B: return rarityColorB;
				case CatRarity.C: return rarityColorC;
				case CatRarity.D: return rarityColorD;
				case CatRarity.E: return rarityColorE;
				case CatRarity.F: return rarityColorF;
			}

			throw new NotImplementedException();
		}

		public Color GetRarityTextOutlineColor(CatRarity catRarity)
		{
			switch (catRarity)
			{
				case CatRarity.A: return rarityOutlineColorA;
				case CatRarity.B: return rarityOutlineColorB;
				case CatRarity.C: return rarityOutlineColorC;
				case CatRarity.D: return rarityOutlineColorD;
				case CatRarity.E: return rarityOutlineColorE;
				case CatRarity.F: return rarityOutlineColorF;
			}

			throw new NotImplementedException();
		}
		
		public LuckyItemInfo GetLuckyItemInfo(int itemId)
		{
			// Only ids 0 to 3 are mapped; any other id throws.
			switch (itemId)
			{
				case 0: return luckyItem_0;
				case 1: return luckyItem_1;
				case 2: return luckyItem_2;
				case 3: return luckyItem_3;
			}

			throw new NotImplementedException();
		}

		public static string ColorToHex(Color32 color)
		{
			// X2 prints each byte as two upper-case hex digits in RGBA order, so the result is
			// always eight characters.
			return $"{color.r:X2}{color.g:X2}{color.b:X2}{color.a:X2}";
		}

		public Sprite GetCatStand(CatRarity rarity)
		{
			switch (rarity)
			{
				// None is rejected with ArgumentException; unlisted values fall through to
				// NotImplementedException.
				case CatRarity.None: throw new ArgumentException();
				case CatRarity.A: return catStandA;
				case CatRarity.B: return catStandB;
				case CatRarity.C: return catStandC;
				case CatRarity.D: return catStandD;
				case CatRarity.E: return catStandE;
				case CatRarity.F: return catStandF;
			}

			throw new NotImplementedException();
		}
	}
}
