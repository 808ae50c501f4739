/*
 * Holds one cat's saved attributes and notifies listeners when its name or favourite flag changes.
 * Serialized fields travel with the save data, while the gene and the newborn flag are
 * NonSerialized. The gene is loaded by id through the genes data manager on first access and
 * cached until ReleaseGeneData clears it. Every constructed instance starts as newborn, and
 * CloneAsFirstGeneration builds such a copy with a fresh id, a cloned gene, new images and
 * recomputed rarity.
 */
using System;
using UnityEngine;

namespace TELRANOR {
  
  // This Data-Class stores an attribute of each CatData.
  [Serializable]
  public class CatData : IUnique<int> {
    /// <summary>
    /// Raised for every instance, so a single static subscriber can watch all cats; NonSerialized
    /// on the backing field keeps delegates out of the saved data.
    /// </summary>
    [field: NonSerialized]
    public static event System.Action<CatData> OnAnyCatDataChange = delegate {};
    [field: NonSerialized]
    public event System.Action OnDataChanged = delegate {};

    public CatData(int generation = 1) {
      // Stays true until AddNewCat clears it, letting change listeners ignore cats not yet in the
      // player's list.
      IsNewBorn = true;
    }

    [SerializeField] private string name;
    [SerializeField] private int id;

    [Space]
    public GTexture2D thumbnailImage;
    public GTexture2D singleViewImage;
    
    [SerializeField] private bool isFavourited;

    public float soundPitch;
    public CatRarity rarity;
    public int rarityScore;
    public double cost;
    public long createdTime;
    public string legendaryUniqueId;
    

    [NonSerialized] private Gene gene;
    [NonSerialized] private bool isNewBorn = false;
    
    
    public bool IsNewBorn {
      get { return isNewBorn;}
      set { isNewBorn = value;}
    }
    public int Id {
      get { return id;}
      set { id = value;}
    }
    public string Name {
      get { return name;}
      set {
        name = value;
        DispatchDataChangedEvents();
      }
    }
    public bool IsFavourited {
      get { return isFavourited;}
      set { isFavourited = value; DispatchDataChangedEvents();}
    }
    public Gene Gene {
      get { 
        // Load gene data when needed and cache it afterwards
        if (gene == null) {
          // Only the first access after construction or ReleaseGeneData reaches the manager; later
          // reads return the cached gene.
          gene = GameEntry.Instance.genesDataManager.LoadGene(id);
        }

        return gene;
       }
      set {gene = value;}
    }



    public void ReleaseGeneData() {
      gene = null;
    }

    // Generate first generation clone
    public CatData CloneAsFirstGeneration() {
      // The clone is never favourited and takes a new id from IssueNextCatId, which advances the
      // stored counter even if the clone is never added.
      var result = new CatData(generation : 1) {
        cost = cost,
        createdTime = createdTime,
        gene = GameEntry.Instance.genesPool.CloneGene(Gene),
        id = CatHelper.IssueNextCatId(),
        isFavourited = false,
        isNewBorn = true,
        name = name
      };

      // Called after the initializer so result already carries its cloned gene.
      GameEntry.Instance.catImageExporter.FillThumbnailAndSingleViewWithUnsavedGSprite(result);
      GeneRarityComputer.FillRarityAndRarityScore(result);

      return result;
    }

    private void DispatchDataChangedEvents() {
      OnAnyCatDataChange(this); 
      
      OnDataChanged?.Invoke();
    }
  }
}
