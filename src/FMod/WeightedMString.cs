/*
 * Serializable entry holding a name, a weight and an MString, with a helper that picks one entry
 * at random in proportion to weight.
 */
namespace FMod {
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[Serializable]
	public struct WeightedMString {
		public string name;
		public float weight;
		public MString value;

		public static WeightedMString GetFromList(List<WeightedMString> list) {
			// An empty list throws; all-zero weights give rand 0 and return the first entry.
			var result = list[0];

			var totalWeight = 0f;
			foreach (var w in list) {
				totalWeight += w.weight;
			}

			// Example: weights 1 and 3 give rand in 0..4; values up to 1 pick the first entry,
			// higher values the second.
			var rand = UnityEngine.Random.Range(0f, totalWeight);

			var sum = 0f;
			foreach (var w in list) {
				sum += w.weight;
				if (rand <= sum) {
					result = w;
					break;
				}
			}

			return result;
		}
	}
}
