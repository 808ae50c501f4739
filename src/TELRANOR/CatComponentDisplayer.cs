/*
 * Base for UI pieces that each show part of a cat from its CatData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public abstract class CatComponentDisplayer : MonoBehaviour
    {
        public abstract void SetData(CatData catData);
    }

}
