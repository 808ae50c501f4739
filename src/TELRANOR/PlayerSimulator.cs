/*
 * Empty ScriptableObject that can be created from the TELRANOR/Dev asset menu.
 */
using UnityEngine;

namespace TELRANOR
{
	[CreateAssetMenu(menuName = "TELRANOR/Dev/PlayerSimulator", fileName = "PlayerSimulator")]
	public class PlayerSimulator : ScriptableObject
	{
	}
}
