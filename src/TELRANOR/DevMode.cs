/*
 * Any instance's Awake sets a static flag that then stays true, and keeps its own object alive
 * across scene loads.
 */
namespace TELRANOR
{
	using UnityEngine;

	public class DevMode : MonoBehaviour
	{
		private static bool isOn = false;
		public static bool IsOn
		{
			get => isOn;
			private set => isOn = value;
		}

		public void Awake()
		{
			IsOn = true;
			DontDestroyOnLoad(gameObject);
		}
	}
}
