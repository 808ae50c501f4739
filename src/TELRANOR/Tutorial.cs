/*
 * Runs a linear tutorial built from the TutorialStage children under stagesRoot, numbered in
 * hierarchy order. BeginTutorialFrom collects and numbers the stages once, begins the chosen one
 * and records Started in the low player data. NextStage finishes the current stage and either
 * begins the next one or, after the last, finishes the tutorial. BeginIfNotCompleted acts on the
 * saved status: it starts a new tutorial, aborts one saved as Started while nothing is playing, or
 * does nothing. Both finishing and aborting mark the data dirty, raise their event and log
 * analytics.
 */
namespace TELRANOR
{
	using UnityEngine;
	using UnityEngine.Events;

	public class Tutorial : MonoBehaviour
	{
		[SerializeField]
		private Transform stagesRoot;

		[Space, SerializeField]
		private GameObject fogObject;
		public GameObject raycastBlockerObject;

		[Header("Fog delegates"), SerializeField]
		private UnityEvent showFogDelegate = new UnityEvent();
		[SerializeField]
		private UnityEvent hideFogDelegate = new UnityEvent();

		[Header("Main events"), SerializeField]
		private UnityEvent onBegin = new UnityEvent();
		[SerializeField]
		private UnityEvent onFinish = new UnityEvent();
		[SerializeField]
		private UnityEvent onAbort = new UnityEvent();

		public TutorialNarrative tutorialNarrative;

		private TutorialStage[] tutorialStages;
		private bool inited = false;
		private bool isPlaying;
		/// <summary>
		/// Holds -1 until a stage has begun.
		/// </summary>
		private int currentStageId = -1;
		private TutorialNarrativeInstance activeTutorialNarrativeInstance;


		#region Properties ----------
		public int CurrentStageId
		{
			get { return currentStageId; }
			private set { currentStageId = value; }
		}
		public bool IsPlaying
		{
			get => isPlaying;
			private set => isPlaying = value;
		}
		public GameObject FogObject
		{ 
			get => fogObject;
			private set => fogObject = value;
		}
		#endregion ---

		#region -- Public regions --
		public void BeginIfNotCompleted()
		{
			LowPlayerDataObject lowPlayerData = GameEntry.Instance.lowPlayerDataObject;
			switch(lowPlayerData.Data.tutorialStatus)
			{
				case TutorialStatus.NotStarted:
					BeginTutorial();
					break;
				case TutorialStatus.Started:
					// Saved as Started while nothing plays here, so the tutorial is aborted
					// instead of resumed.
					if(!IsPlaying)
					{
						Abort();
					}
					break;
				case TutorialStatus.Completed:
				case TutorialStatus.Aborted:
				default:
					return;
			}
		}

		public void SetActiveTutorialNarrativeInstance(TutorialNarrativeInstance tutorialNarrativeInstance)
		{
			activeTutorialNarrativeInstance = tutorialNarrativeInstance;
		}

		[ContextMenu("BeginTutorial")]
		public void BeginTutorial()
		{
			BeginTutorialFrom(0);
		}

		public void BeginTutorialFrom(int stageId)
		{
			if(!inited)
			{
				Init();
			}

			// No stages, or an id past the end, leave everything unchanged; e.g. 3 stages accept
			// ids 0 to 2.
			if(tutorialStages == null || tutorialStages.Length <= stageId)
			{
				return;
			}

			CurrentStageId = stageId;
			// IsPlaying is set only after this Begin returns, so a NextStage call made during it
			// is ignored.
			tutorialStages[stageId].Begin();
			IsPlaying = true;

			GameEntry.Instance.lowPlayerDataObject.Data.tutorialStatus = TutorialStatus.Started;
			// The data is only marked dirty here, not saved.
			GameEntry.Instance.lowPlayerDataObject.SetDirty();

			onBegin.Invoke();
		}

		public void NextStage()
		{
			if(!IsPlaying)
			{
				return;
			}

			// The current stage is finished before the end check; e.g. with 3 stages, id 2 leads
			// to Finish and ids 0 or 1 begin the next stage.
			tutorialStages[CurrentStageId].Finish();

			if(CurrentStageId == tutorialStages.Length - 1)
			{
				Finish();
				return;
			}

			this.CurrentStageId++;
			tutorialStages[CurrentStageId].Begin();
		}

		public void HideFog()
		{
			// The delegate does the hiding, and it runs only while the fog object is active;
			// ShowFog below mirrors this.
			if(FogObject.gameObject.activeSelf)
			{
				hideFogDelegate.Invoke();
			}
		}

		public void ShowFog()
		{
			if(!FogObject.gameObject.activeSelf)
			{
				showFogDelegate.Invoke();
			}
		}

		public void TappedOnFog()
		{
			// This is forwarded only once a narrative instance has been set through
			// SetActiveTutorialNarrativeInstance.
			if(activeTutorialNarrativeInstance != null)
			{
				activeTutorialNarrativeInstance.OnTappedOnFog.Invoke();
			}
		}
		#endregion

		#region -- Utility regions --
		private void Init()
		{
			GetStages();
			AssignStageIds();

			// The guard makes this run once, so stages added under stagesRoot later aren't picked
			// up.
			inited = true;
		}

		private void GetStages()
		{
			// Returns active stages in hierarchy order, including one on stagesRoot itself; that
			// order becomes the stage ids.
			tutorialStages = stagesRoot.GetComponentsInChildren<TutorialStage>();
		}

		private void AssignStageIds()
		{
			for(int i = 0; i < tutorialStages.Length; i++)
			{
				tutorialStages[i].StageId = i;
			}
		}

		private void Finish()
		{
			// Finish and Abort both set completedTutorial, so only tutorialStatus tells the two
			// apart.
			GameEntry.Instance.lowPlayerDataObject.Data.completedTutorial = true;
			GameEntry.Instance.lowPlayerDataObject.Data.tutorialStatus = TutorialStatus.Completed;
			GameEntry.Instance.lowPlayerDataObject.SetDirty();

			IsPlaying = false;
			onFinish.Invoke();

			FMod.Analytics.LogSE_CompleteTutorial(true);
		}

		private void Abort()
		{
			// This is reached only from BeginIfNotCompleted while nothing is playing, so IsPlaying
			// needs no reset here.
			GameEntry.Instance.lowPlayerDataObject.Data.completedTutorial = true;
			GameEntry.Instance.lowPlayerDataObject.Data.tutorialStatus = TutorialStatus.Aborted;
			GameEntry.Instance.lowPlayerDataObject.SetDirty();

			onAbort.Invoke();

			FMod.Analytics.LogSE_CompleteTutorial(false);
		}
		#endregion -- Utility regions --
	}
}
