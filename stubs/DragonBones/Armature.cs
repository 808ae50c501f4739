// Stand-in for the DragonBones runtime's armature and slots (DragonBones.Armature, Slot, UnitySlot, UnityUGUIDisplay).
using UnityEngine;
using UnityEngine.UI;

namespace DragonBones
{
    public class Armature
    {
        readonly UnityEngine.Transform root;

        internal Armature(UnityEngine.Transform root)
        {
            this.root = root;
        }

        /// <summary>A slot is a UnityUGUIDisplay object named after it under the armature's object; null if there is none.</summary>
        public Slot GetSlot(string name)
        {
            foreach (var display in root.GetComponentsInChildren<UnityUGUIDisplay>(true))
                if (display.gameObject.name == name) return new UnitySlot { _uiDisplay = display };
            return null;
        }
    }

    public class Slot { }

    public class UnitySlot : Slot
    {
        public UnityUGUIDisplay _uiDisplay;
    }

    /// <summary>The UI object that shows a slot's image.</summary>
    public class UnityUGUIDisplay : Graphic { }
}
