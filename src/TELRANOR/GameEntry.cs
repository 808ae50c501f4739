/*
 * Central scene component holding references to the game's managers and data assets. Other code
 * reaches them through the static Instance. Awake creates the general pool, publishes Instance,
 * and on a first launch runs the configured installers in list order. It also records when the
 * application starts quitting.
 */
namespace TELRANOR
{
	using System.Collections.Generic;
	using UnityEngine;

	public class GameEntry : MonoBehaviour
	{
		public ManagedUpdater managedUpdater;
		public MainButtonsActivationDelegator mainButtonsActivationDelegator;
		public MainScreensSwitcher mainScreensSwitcher;
		public RealNotificationsManager realNotificationsManager;
		public AchievementsManager achievementsManager;
		public Collector collector;
		public CatNameGenerator catNameGenerator;
		public GenesPool genesPool;
		public CatImageExporter catImageExporter;
		public GenesDataManager genesDataManager;
		public CatImageSharer catImageSharer;
		public LackCoinsPopup lackCoinsPopup;
		public PlayerInfo playerInfo;
		public DynamicTextProcessor dynamicTextProcessor;
		public Tutorial tutorial;
		public ModalDialogue modalDialogue;
		public LuckyFactor luckyFactor;
		public ScriptedLuck scriptedLuck;
		public LifeTimeMusic lifeTimeMusic;
		public CoroutineHelper coroutineHelper;

		[Header("Data")] 
		public PlayerDataObject playerDataObject;
		public LowPlayerDataObject lowPlayerDataObject;
		public QuestDefinitionsSetting questDefinitionsSetting;
		public GameSettingCommon gameSettingCommon;
		public MailsSetting mailsSetting;
		public LegendaryCatDataManager legendaryCatDataManager;
		
		[Header("First launch installer")]
		[SerializeField] private List<FirstLaunchInstaller> firstLaunchInstallers = new List<FirstLaunchInstaller>();

		public static GameEntry Instance { get; private set; }

		public GeneralPool GeneralPool { get; private set; }

		public bool IsQuitingApp { get; private set; }
		
		public void Awake()
		{
			GeneralPool = new GeneralPool();
			// Set before the installers run, so an Install that reads GameEntry.Instance sees this
			// object; an Awake on another copy would replace it.
			Instance = this;

			if (lowPlayerDataObject.Data.IsFirstLaunch)
			{
				// Installers run inside Awake, so they finish before this component's Start.
				foreach (var firstLaunchInstaller in firstLaunchInstallers)
				{
					firstLaunchInstaller.Install();
				}
			}
		}

		public void OnApplicationQuit()
		{
			// Lets other code check whether shutdown has begun.
			IsQuitingApp = true;
		}
	}
}
