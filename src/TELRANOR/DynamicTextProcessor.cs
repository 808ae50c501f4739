/*
 * Expands placeholder tokens in text. The input is split on '%', and each piece that starts with
 * '-' and is longer than one character is parsed into a key with an optional ':'-separated number
 * and string. That piece is then replaced by the processor registered for the key. Afterwards the
 * escapes [pc] and [cl] become literal '%' and ':'.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
	public class DynamicTextProcessor : MonoBehaviour
	{
		/// <summary>
		/// Filled once by the static constructor; keys include the leading '-'.
		/// </summary>
		static Dictionary<string, Processor> processors;

		delegate string Processor(string mainParameter, long numberSubParameter, string stringSubParameter);
		
		static DynamicTextProcessor()
		{
			processors = new Dictionary<string, Processor>();
			processors.Add("-playerName", Processor_PlayerName);
			processors.Add("-dc", Processor_Coins);
			processors.Add("-partOfDay", Processor_PartOfDay);
			processors.Add("-catLady", Processor_CatLadyName);
			processors.Add("-catLadyAssistant", Processor_CatLadyAssitantName);
			processors.Add("-factGuy", Processor_FactGuyName);
		}

		public string GetFinalString(string dynamicText)
		{
			// Example: "Good %-partOfDay%, %-playerName%!" splits into "Good ", "-partOfDay", ",
			// ", "-playerName", "!"; RemoveEmptyEntries drops the empty piece from "%%", so a
			// doubled percent vanishes.
			var segments = dynamicText.Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < segments.Length; i++)
			{
				var segment = segments[i];

				// A lone "-" or a piece not starting with '-' stays literal text.
				if (segment.Length > 1 && segment[0] == '-')
				{
					string mainParameter;
					long numberSubParameter;
					string stringSubParameter;

					GetParameters(segment, out mainParameter, out numberSubParameter, out stringSubParameter);

					Processor processor;
					// An unknown key leaves the piece as written, only without its '%' delimiters.
					if (processors.TryGetValue(mainParameter, out processor))
					{
						// process segment
						segments[i] = processor(mainParameter, numberSubParameter, stringSubParameter);
					}
				}
			}

			var finalStr = string.Concat(segments);
			// Escapes are replaced after joining, so a literal '%' or ':' never disturbs the
			// splitting or parameter parsing.
			finalStr = finalStr.Replace("[pc]", "%");
			finalStr = finalStr.Replace("[cl]", ":");
			
			return finalStr;
		}

		static void GetParameters(string segment, out string mainParameter, out long numberSubParameter, out string stringSubParameter)
		{
			// Example: "-dc:5:abc" gives key "-dc", number 5, string "abc"; a non-numeric second
			// part leaves the number 0.
			var sub = segment.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			mainParameter = sub[0];

			numberSubParameter = 0;
			if (sub.Length > 1)
				long.TryParse(sub[1], out numberSubParameter);

			stringSubParameter = sub.Length > 2 ? sub[2] : null;
		}
		
		/// <summary>
		/// This and the coin processor read GameEntry.Instance, which must be set before text is
		/// expanded.
		/// </summary>
		static string Processor_PlayerName(string mainParameter, long numberSubParameter, string stringSubParameter)
		{
			return GameEntry.Instance.playerInfo.PlayerName;
		}

		static string Processor_Coins(string mainParameter, long numberSubParameter, string stringSubParameter)
		{
			var coins = GameEntry.Instance.playerDataObject.Data.Coins;
			return NumberHelper.ToPrettyCoins(coins, true);
		}

		static string Processor_PartOfDay(string mainParameter, long numberSubParameter, string stringSubParameter)
		{
			// Uses the device's local clock: hours 0 to 11 are morning, 12 to 16 afternoon, 17 on
			// evening.
			var hour = DateTime.Now.Hour;

			if (hour < 12)
				return "morning";

			if (hour < 17)
				return "afternoon";

			return "evening";
		}

		static string Processor_CatLadyName(string mainParameter, long numberSubParameter, string stringSubParameter)
		{
			return MailSender.CatLady.ToFriendlyName();
		}
		
		static string Processor_CatLadyAssitantName(string mainParameter, long numberSubParameter, string stringSubParameter)
		{
			return MailSender.CatLadyAssistant.ToFriendlyName();
		}
		
		static string Processor_FactGuyName(string mainParameter, long numberSubParameter, string stringSubParameter)
		{
			return MailSender.FactGuy.ToFriendlyName();
		}
		
	}
}
