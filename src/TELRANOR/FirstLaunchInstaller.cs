/*
 * Base for components whose Install runs from GameEntry's Awake when the first-launch flag is set.
 */
using UnityEngine;

namespace TELRANOR
{
	public abstract class FirstLaunchInstaller : MonoBehaviour
	{
		public abstract void Install();
	}
}
