/*
 * Test bench for one staged cat. Random collects a new random cat. The seal methods and
 * SealedRandom reroll only the unsealed gene features. Apply recomputes the gene, rarity and
 * images, and View shows the result. Keep and the two queue methods hand the current cat off, then
 * go on editing a first-generation clone of it. The static Instance points at the copy that woke
 * last.
 */
using FMod;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace TELRANOR.Test
{
	public class StagedCat : MonoBehaviour
	{
		public List<CatData> collectQueue = new List<CatData>();
		public List<CatData> breedQueue = new List<CatData>();
		[SerializeField]
		private CatMaxResExporter catMaxResExporter;

		[Space, SerializeField]
		private CatData catData;
		[SerializeField]
		private Gene gene;

		[Space, SerializeField]
		private CatDisplayer catDisplayer;
		[SerializeField]
		private Text rarityComponentScoreText;
		[Space, SerializeField]
		private bool useScriptedRarity = true;

		#region Properties ----------
		public static StagedCat Instance { get; private set; }
		#endregion ---

		#region Unity messages ----------
		public void Awake()
		{
			Instance = this;
		}

		#endregion

		#region -- Public regions --
		public void Random()
		{
			if(catData != null)
			{
				// The old cat's thumbnail is released before catData is replaced, and only if
				// nothing else still references it.
				catData.thumbnailImage.ReleaseValueIfNoReferences();
			}

			catData = Collector.CollectRandomCat(useScriptedRarity, true);
			gene = catData.Gene;
			View();
		}

		public void SealedRandom()
		{
			// Unsealed features get new variants from their own pool; sealed ones only go through
			// GenesPool.SetFeatureVariantsInfo.
			foreach(Feature feature in gene)
			{
				if(!feature.isSealed)
				{
					feature.featureVariantsPool.FillFeature(feature);
				}
				else
				{
					GenesPool.SetFeatureVariantsInfo(feature);
				}
			}

			Apply();
		}

		public void SealAll()
		{
			foreach(Feature feature in gene)
			{
				feature.isSealed = true;
			}
		}

		public void UnsealAll()
		{
			foreach(Feature feature in gene)
			{
				feature.isSealed = false;
			}
		}

		public void Keep()
		{
			CatHelper.AddNewCat(catData);
			CloneCurrentCat();
		}

		public void Apply()
		{
			// Both cached images are released first, and new ones are filled below from the edited
			// gene.
			catData.thumbnailImage.TryReleaseValue();
			catData.singleViewImage.TryReleaseValue();

			// Order matters: variant info, then correction, then rarity from the corrected gene,
			// then images drawn from it.
			GameEntry.Instance.genesPool.SetFeatureVariantsInfo(gene);
			GeneCorrector.CorrectGene(catData.Gene);
			GeneRarityComputer.FillRarityAndRarityScore(catData);
			GameEntry.Instance.catImageExporter.FillThumbnailAndSingleViewWithUnsavedGSprite(catData);

			View();
		}

		public void AddToCollectQueue()
		{
			collectQueue.Add(catData);
			CloneCurrentCat();
		}

		public void AddToBreedQueue()
		{
			breedQueue.Add(catData);

			CloneCurrentCat();
		}

		public void SaveSingleView()
		{
			catData.singleViewImage.TrySaveCachedValue();
		}

		[ContextMenu("ShowFeaturesCount")]
		public void ShowFeaturesCount()
		{
			if(gene == null)
			{
				Debug.Log("gene == null");
				return;
			}

			int count = 0;
			foreach(Feature feature in gene)
			{
				count++;
			}
			Debug.Log(count);

		}

		public void ExportMaxRes()
		{
			// The rarity value becomes part of the exported file name.
			catMaxResExporter.Export(catData.rarity.ToString());
		}
		#endregion

		#region -- Utility regions --
		private void View()
		{
			// This guard covers View being called before Random has produced a cat.
			if(catData == null)
			{
				Debug.LogError("CatData is null");
				return;
			}

			catDisplayer.SetData(catData);
			// Shows only the last four decimal digits of the score; e.g. 123456 shows 3456.
			rarityComponentScoreText.text = (catData.rarityScore % 10000).ToString();
		}

		private void CloneCurrentCat()
		{
			// From here on, edits go to the clone instead of the object just handed off.
			catData = catData.CloneAsFirstGeneration();
			gene = catData.Gene;

			View();
		}
		#endregion -- Utility regions --
	}
}
