/*
 * Holds serialized references to a cat prime view and an image exporter, with no behaviour.
 */
using UnityEngine;

namespace TELRANOR.Test
{
	public class Test_SpriteCatRenderer : MonoBehaviour
	{
		[SerializeField]
		private CatPrimeView spriteCatPrimeView;
		[SerializeField]
		private CatImageExporter catImageExporter;
	}
}
