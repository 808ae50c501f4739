/*
 * Declares an empty Unity component with no fields and no behaviour.
 */
namespace TELRANOR.Test
{
	using UnityEngine;
	using UnityEngine.UI;

	public class LegendaryCatEditor : MonoBehaviour
	{
	}
}
