/*
 * Switches off a list of GameObjects and later sets each one back to the active flag it had just
 * before. DisableObjects and RestoreLastSavedStates must be called in pairs.
 */
namespace TELRANOR
{
    using System.Collections.Generic;
    using UnityEngine;

    public class DisableObjectsTemporarily : MonoBehaviour
    {
        [SerializeField] private List<GameObject> gameObjects = new List<GameObject>();
        private List<bool> savedState = new List<bool>();
        private bool isDisabling = false;

        public void DisableObjects()
        {
            // A second disable before a restore throws. Saving again at this point would record
            // every object as inactive and lose the remembered states.
            if (isDisabling) throw new System.Exception();

            SaveCurrentState();

            foreach (var each in gameObjects)
            {
                each.SetActive(false);
            }

            isDisabling = true;
        }

        public void RestoreLastSavedStates()
        {
            for (int i = 0; i < gameObjects.Count; i++)
            {
                gameObjects[i].SetActive(savedState[i]);
            }

            isDisabling = false;
        }

        void SaveCurrentState()
        {
            savedState.Clear();

            for (int i = 0; i < gameObjects.Count; i++)
            {
                savedState.Add(gameObjects[i].activeSelf);
            }
        }
    }
}
