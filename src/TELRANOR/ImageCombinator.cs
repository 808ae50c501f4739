/*
 * Assembles a UI picture from swappable parts, each an Image that picks one sprite from its own
 * list by index. The assembled object is rendered through CameraToFile into a PNG, which is
 * returned as a file-backed GSprite. Part indices are positions in the parts list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class ImageCombinator : MonoBehaviour
    {
        [Serializable]
        public class Part
        {
            public string name;
            public Image image;
            public List<Sprite> sprites;
            public int currentId;

            /// <summary>
            /// A null or empty sprite list is ignored and currentId is kept. With 3 sprites, id 2
            /// shows the third sprite and stores 2, while id 3 throws; a negative id fails in the
            /// list indexer.
            /// </summary>
            public void SetSprite(int id)
            {
                if (sprites == null || sprites.Count == 0) {
                    return;
                }

                if (id >= sprites.Count) {
                    throw new Exception();
                }

                image.sprite = sprites[id];
                currentId = id;
            }

            public void SetSprite()
            {
                SetSprite(currentId);
            }
        }

        [SerializeField]
        CameraToFile cameraToFile;

        [SerializeField]
        GameObject mainObjectToRender;

        [SerializeField]
        bool controlMainObjectVisibility = true;

        /// <summary>
        /// The object is switched on so the camera sees it. Afterwards it is hidden again when
        /// controlMainObjectVisibility is set, or else returned to its previous active state.
        /// </summary>
        public GSprite RenderCurrentSettingToPngFile(string fileName)
        {
            bool wasActive = MainObjectToRender.activeSelf;

            MainObjectToRender.SetActive(true);

            cameraToFile.RenderToPngFile(fileName);

            if (controlMainObjectVisibility) {
                MainObjectToRender.SetActive(false);
            } else {
                MainObjectToRender.SetActive(wasActive);
            }

            return new GSprite(GObjectStoreType.FileName, fileName);
        }

        [Space]
        [SerializeField]
        List<Part> parts = new List<Part>();

        public void SetParts()
        {
            foreach (Part part in parts) {
                part.SetSprite();
            }
        }

        public int PartsCount
        {
            get
            {
                return parts.Count;
            }
        }

        public GameObject MainObjectToRender
        {
            get
            {
                return mainObjectToRender;
            }
            set
            {
                mainObjectToRender = value;
            }
        }

        public int GetPartVariantsCount(int partId)
        {
            return parts[partId].sprites.Count;
        }

        public Part GetPart(int partId)
        {
            return parts[partId];
        }

        /// <summary>
        /// Needs at least one value per part: value i goes to part i and extra values are ignored,
        /// so 3 parts with values {0, 2, 1, 5} use the first three.
        /// </summary>
        public void SetParts(List<int> partValues)
        {
            if (partValues == null) {
                throw new Exception();
            }

            if (partValues.Count < parts.Count) {
                throw new Exception();
            }

            for (int i = 0; i < parts.Count; i++) {
                parts[i].SetSprite(partValues[i]);
            }
        }
    }
}
