/*
 * Debug panel over the player's saved data. It resets both data objects to default or test values,
 * and sets the coin total or the last-saved time from input fields. Those field changes are saved
 * without stamping a new save time. Awake stores the static Instance, wires the input listeners,
 * then fills the fields from the data. While UpdateViewFromData writes the fields it raises
 * isUpdatingFromData, so the change callbacks ignore those writes and only user edits enable the
 * Set buttons.
 */
namespace TELRANOR.Test
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class TestDataManipulation : MonoBehaviour
	{
		#region Members ----------
		[SerializeField]
		private PlayerDataObject playerDataObject;
		[SerializeField]
		public LowPlayerDataObject lowPlayerDataObject;

		[Header("Coins")]
		[SerializeField]
		private InputField inputCustomCoins;
		[SerializeField]
		private Button setCoinButton;

		[Header("Last Saved")]
		[SerializeField]
		private InputField inputCustomSavedTime;
		[SerializeField]
		private Button setSavedTimeButton;

		[Space]
		[SerializeField]
		private Toggle timeWarpToggle;
		[SerializeField]
		private InputField timeWarpMaxRateInput;
		[SerializeField]
		private Button timeWarpSetButton;

		/// <summary>
		/// True only while UpdateViewFromData writes into the input fields.
		/// </summary>
		private bool isUpdatingFromData;
		#endregion ---

		#region Properties ----------
		public static TestDataManipulation Instance
		{
			get; private set;
		}

		public PlayerDataObject PlayerDataObject
		{
			get => playerDataObject;
			private set => playerDataObject = value;
		}

		#endregion ---

		#region Unity messages ----------
		public void Awake()
		{
			Instance = this;
			// Listeners are attached before the first view update, and that update's field writes
			// reach them with the flag raised, so the buttons stay disabled.
			Init();
			UpdateViewFromData();
		}
		#endregion ---

		#region Buttons methods ----------
		public void SetToDefaultData()
		{
			// Both objects get new values first and are re-initialised after that, then saved; the
			// default path saves only if dirty.
			PlayerDataObject.Test_SetToDefaultData();
			lowPlayerDataObject.Test_SetToDefaultData();
			PlayerDataObject.Test_ReInitData();
			lowPlayerDataObject.Test_ReInitData();
			PlayerDataObject.SaveIfDirty();
			lowPlayerDataObject.SaveIfDirty();

			UpdateViewFromData();
		}

		public void SetToTestData()
		{
			PlayerDataObject.Test_SetToTestData();
			lowPlayerDataObject.Test_SetToTestData();
			PlayerDataObject.Test_ReInitData();
			lowPlayerDataObject.Test_ReInitData();
			PlayerDataObject.SaveData();
			lowPlayerDataObject.SaveIfDirty();

			UpdateViewFromData();
		}

		public void SetCoins()
		{
			// The button is disabled before parsing, so it stays off even if the parse below
			// throws.
			setCoinButton.interactable = false;

			PlayerData data = PlayerDataObject.Data;

			// double.Parse throws on text that isn't a number, before any coins change.
			double customValue = double.Parse(inputCustomCoins.text);
			// The balance is set by spending the whole current balance and then adding the typed
			// value; e.g. 250 coins and input 1000 become 0, then 1000.
			data.TrySpendCoins(data.Coins);
			data.AddCoins(customValue);
			PlayerDataObject.SaveDataWithoutSaveTime();
		}

		public void SetSavedTime()
		{
			// The typed number means hours ago: 2.5 stores a timestamp 2.5 hours before now, in
			// DateTime ticks.
			float customHoursValue = float.Parse(inputCustomSavedTime.text);
			PlayerDataObject.Data.LastTimeSaved = (DateTime.Now - TimeSpan.FromHours(customHoursValue)).Ticks;
			PlayerDataObject.SaveDataWithoutSaveTime();
		}

		public void SetTimeWarp()
		{
			// This only disables the button and saves; it reads neither the toggle nor the rate
			// field.
			timeWarpSetButton.interactable = false;
			PlayerDataObject.SaveDataWithoutSaveTime();
		}
		#endregion --- 

		#region View Callbacks ----------
		/// <summary>
		/// A user edit re-enables the Set button, but writes made by UpdateViewFromData return
		/// early.
		/// </summary>
		private void OnInputCustomSavedTime_ValueChanged(string value)
		{
			if(isUpdatingFromData)
			{
				return;
			}
			setSavedTimeButton.interactable = true;
		}

		private void OnInputCustomCoins_ChangedValue(string value)
		{
			if(isUpdatingFromData)
			{
				return;
			}
			setCoinButton.interactable = true;
		}

		private void OnTimeWarpToggle_ChangedValue(bool value)
		{
			if(isUpdatingFromData)
				return;

			timeWarpSetButton.interactable = true;
		}

		private void OnTimeWarpMaxRate_ChangedValue(string value)
		{
			if(isUpdatingFromData)
				return;

			timeWarpSetButton.interactable = true;
		}
		#endregion --- 

		#region Utility region ----------
		private void Init()
		{
			PlayerData playerData = playerDataObject.Data;
			LowPlayerData lowPlayerData = lowPlayerDataObject.Data;

			InitCustomCoinsUI();
			InitCustomSavedTimeUI();
		}

		private void InitCustomCoinsUI()
		{
			// The button starts disabled and becomes interactive only after the coin field
			// changes.
			setCoinButton.interactable = false;

			inputCustomCoins.onValueChanged.AddListener(OnInputCustomCoins_ChangedValue);
		}

		private void InitCustomSavedTimeUI()
		{
			inputCustomSavedTime.onValueChanged.AddListener(OnInputCustomSavedTime_ValueChanged);
		}

		private void UpdateViewFromData()
		{
			// The flag wraps both field writes, so the onValueChanged callbacks they trigger do
			// nothing.
			isUpdatingFromData = true;

			DisplayCoinsValueFromData();
			DisplaySavedTimeValueFromData();

			isUpdatingFromData = false;
		}


		private void DisplayCoinsValueFromData()
		{
			// Floor drops the fractional part for display; e.g. 1234.7 coins shows 1234.
			inputCustomCoins.text = Math.Floor(PlayerDataObject.Data.Coins).ToString();
			setCoinButton.interactable = false;
		}

		private void DisplaySavedTimeValueFromData()
		{
			inputCustomSavedTime.text = GetCurrentSavedTime().ToString("0.00");
		}

		private float GetCurrentSavedTime()
		{
			long lastTimeSavedTicks = PlayerDataObject.Data.LastTimeSaved;
			// Hours since the last save; e.g. a save 90 minutes ago gives 1.5, shown as "1.50",
			// and a save time in the future gives a negative value.
			return (float)TimeSpan.FromTicks(DateTime.Now.Ticks - lastTimeSavedTicks).TotalHours;
		}
		#endregion ---
	}
}
