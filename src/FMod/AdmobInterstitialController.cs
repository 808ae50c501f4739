using UnityEngine;

namespace FMod
{
	public class AdmobInterstitialController : MonoBehaviour
	{
		public static bool EnableAds = true;
	}
}
