/*
 * Declares an empty Unity component with no fields and no behaviour.
 */
namespace FMod
{
	using UnityEngine;

	public class SaveScreenshotToPC : MonoBehaviour
	{
	}
}
