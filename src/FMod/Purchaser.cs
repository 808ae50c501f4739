/*
 * Single instance over the platform store. It initializes the store with every product of IAPItems,
 * buys one product at a time and raises OnPurchaseCompleted for each product the store confirms,
 * bought or restored. A failed purchase is only logged.
 */
using System;
using Billing;
using UnityEngine;

namespace FMod
{
	public class Purchaser : MonoBehaviour
	{
		private static readonly string[] ProductIds =
		{
			TELRANOR.IAPItems.RemoveAdsId,
			TELRANOR.IAPItems.CoinsPack_1_Id, TELRANOR.IAPItems.CoinsPack_2_Id, TELRANOR.IAPItems.CoinsPack_3_Id,
			TELRANOR.IAPItems.LuckyPack_1_Id, TELRANOR.IAPItems.LuckyPack_2_Id, TELRANOR.IAPItems.LuckyPack_3_Id, TELRANOR.IAPItems.LuckyPack_4_Id
		};

		public static Purchaser Instance { get; private set; }

		public event Action<string> OnPurchaseCompleted = delegate { };
		public event Action OnInitializedEvents = delegate { };

		public bool IsPurchasing { get; private set; }

		public void Awake ()
		{
			Instance = this;
			Store.Initialize(ProductIds, OnStoreInitialized);
		}

		private void OnStoreInitialized (bool success)
		{
			if (success)
			{
				OnInitializedEvents();
			}
		}

		public bool IsProductAvailableRightNow (string productId)
		{
			return Store.IsInitialized && Array.IndexOf(ProductIds, productId) >= 0;
		}

		public void BuyProduct (string productId)
		{
			if (IsPurchasing || !IsProductAvailableRightNow(productId))
			{
				Debug.LogFormat("Purchaser: {0} cannot be bought right now", productId);
				return;
			}

			IsPurchasing = true;
			Store.Purchase(productId, OnPurchaseResult);
		}

		private void OnPurchaseResult (string productId, bool success, string failureReason)
		{
			IsPurchasing = false;
			if (success)
			{
				OnPurchaseCompleted(productId);
			}
			else
			{
				Debug.LogFormat("Purchaser: purchase of {0} failed: {1}", productId, failureReason);
			}
		}

		/// <summary>
		/// Each restored product is handed on like a completed purchase.
		/// </summary>
		public void RestorePurchases ()
		{
			Store.Restore((success, productIds) =>
			{
				if (success)
				{
					foreach (var productId in productIds)
					{
						OnPurchaseCompleted(productId);
					}
				}
			});
		}

		public string GetProductDisplayPrice (string productId)
		{
			return Store.IsInitialized ? Store.GetDisplayPrice(productId) : string.Empty;
		}
	}
}
