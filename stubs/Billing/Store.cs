// Stand-in for the platform in-app billing store that FMod.Purchaser runs over: prices from a catalogue file, no payment is ever taken.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        /// <summary>False by default: every purchase fails "unpaid". Only tests set it.</summary>
        public static bool Paid;

        static readonly HashSet<string> known = new HashSet<string>();
        static Dictionary<string, string> catalogue;

        public static bool IsInitialized { get; private set; }

        public static void Initialize(IEnumerable<string> productIds, Action<bool> onInitialized)
        {
            known.UnionWith(productIds);
            IsInitialized = true;
            onInitialized?.Invoke(true);
        }

        public static string GetDisplayPrice(string productId)
        {
            catalogue ??= JsonConvert.DeserializeObject<Dictionary<string, string>>(
                File.ReadAllText(Path.Combine(StandIn.AssetsPath, "Billing", "Catalogue.json")));
            return known.Contains(productId) && catalogue.TryGetValue(productId, out var price) ? price : null;
        }

        public static void Purchase(string productId, Action<string, bool, string> onResult)
        {
            string reason = !IsInitialized ? "not initialized" : !known.Contains(productId) ? "unknown product" : Paid ? null : "unpaid";
            Console.Error.WriteLine("Billing: purchase " + productId + ": " + (reason ?? "paid"));
            NextFrame.Run(() => onResult(productId, reason == null, reason));
        }

        public static void Restore(Action<bool, IEnumerable<string>> onDone)
        {
            onDone(true, Array.Empty<string>());
        }

        /// <summary>Runs store answers on the next frame, as the platform store answers later.</summary>
        class NextFrame : MonoBehaviour
        {
            static NextFrame runner;

            public static void Run(Action action)
            {
                if (runner == null)
                {
                    var go = new GameObject("BillingStore");
                    DontDestroyOnLoad(go);
                    runner = go.AddComponent<NextFrame>();
                }
                runner.StartCoroutine(After(action));
            }

            static IEnumerator After(Action action)
            {
                yield return null;
                action();
            }
        }
    }
}
