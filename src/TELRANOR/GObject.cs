namespace TELRANOR
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// GObject. G stands for "GlobalObject" or "GameObject".
    /// This class helps you manage the memory when using Object assign. 
    /// Loaded values are cached per key and shared between instances.
    /// </summary>
    [System.Serializable]
    public abstract class GObject<T>
    {
        #region Components
        [SerializeField] private GObjectStoreType storedType;
        [SerializeField] private string storeKey;
        #endregion

        #region Parameters
        [System.NonSerialized] T cachedValue;
        #endregion

        #region Internal
        [System.NonSerialized] bool isUnsaved;
        [System.NonSerialized] bool isLoaded;
        [System.NonSerialized] int referencesCount = 0;

        /// <summary>
        /// Values loaded so far, shared by all instances and looked up by key.
        /// </summary>
        static Dictionary<string, T> loadedValues = new Dictionary<string, T>();
        #endregion

        public T Value
        {
            get
            {
                if (!isLoaded || cachedValue as Object == null)
                {
                    Load(forceLoadNew: false);
                }
                return cachedValue;
            }
        }

        public GObjectStoreType Type
        {
            get
            {
                return storedType;
            }
            private set
            {
                storedType = value;
            }
        }

        public string Key
        {
            get
            {
                return storeKey;
            }
            private set
            {
                storeKey = value;
            }
        }

        /// <summary>
        /// The derived classes will use a different load method.
        /// </summary>
        /// <returns></returns>
        protected abstract T _Load();

        /// <summary>
        /// The derived classes will use a different save method.
        /// </summary>
        /// <returns></returns>
        protected abstract void Save();

        /// <summary>
        /// Create an unloaded object that loads its value on first access.
        /// </summary>
        /// <param name="storedType"></param>
        /// <param name="storedKey"></param>
        public GObject(GObjectStoreType storedType, string storedKey)
        {
            _GObject(storedType, storedKey, cachedValue, false);
        }

        /// <summary>
        /// Create an object holding an unsaved value.
        /// </summary>
        /// <param name="storedType"></param>
        /// <param name="storedKey"></param>
        /// <param name="cachedObject"></param>
        public GObject(GObjectStoreType storedType, string storedKey, T cachedObject)
        {
            _GObject(storedType, storedKey, cachedObject, true);
        }

        /// <summary>
        /// Inner Function to help create the two Constructors for pre and post effect handling
        /// </summary>
        /// <param name="storedType"></param>
        /// <param name="storedKey"></param>
        /// <param name="cachedObject"></param>
        /// <param name="isUnSaved"></param>
        private void _GObject(GObjectStoreType storedType, string storedKey, T cachedObject, bool isUnSaved)
        {
            Type = storedType;
            Key = storedKey;
            cachedValue = cachedObject;
            isLoaded = isUnSaved;
            isUnsaved = isUnSaved;           
        }

        /// <summary>
        /// Use this with low frequency.
        /// </summary>
        public void ForceReload() { Load(forceLoadNew: true); }

        /// <summary>
        /// Try to save the cached value if is unsaved
        /// </summary>
        public void TrySaveCachedValue()
        {
            if (storedType == GObjectStoreType.None || !isLoaded || !isUnsaved)
                return;

            Save();
            isUnsaved = false;
        } 
        
        /// <summary>
        /// Release the cached value and remove it from the shared cache.
        /// </summary>
        public void TryReleaseValue()
        {
            OnReleaseValue(cachedValue);

            isLoaded = false;
            if (storedType != GObjectStoreType.None)
                loadedValues.Remove(GetKeyInDictionary());
            cachedValue = default(T);
        }

        /// <summary>
        /// Add one more reference on top of it.
        /// </summary>
        public void IncreaseReference()
        {
            referencesCount++;
        }

        /// <summary>
        /// Take one reference away.
        /// </summary>
        public void DecreaseReference()
        {
            referencesCount--;

            if (referencesCount < 0)
            {
                if (DevMode.IsOn)
                    Debug.LogError("References count is negative");

                referencesCount = 0;
            }
        }

        /// <summary>
        /// If there is not reference to this instance, 
        /// call TryReleaseValue() to release cachedValue (set null) to clean memory.
        /// </summary>
        public void ReleaseValueIfNoReferences()
        {
            if (referencesCount == 0)
                TryReleaseValue();
        }

        void Load(bool forceLoadNew)
        {
            if (forceLoadNew)
            {
                if (isLoaded)
                    OnReleaseValue(cachedValue);
                cachedValue = ForceLoad();
                isLoaded = true;

                return;
            }

            T loadedValue;

            if (loadedValues.TryGetValue(GetKeyInDictionary(), out loadedValue))
            {
                cachedValue = loadedValue;
            }
            else
            {
                cachedValue = ForceLoad();
            }

            isLoaded = true;
        }

        T ForceLoad()
        {
            T value = _Load();
            loadedValues[GetKeyInDictionary()] = value;

            return value;
        }

        private string GetKeyInDictionary()
        {
            switch (storedType)
            {
                case GObjectStoreType.UnityResource:
                    return "U" + storeKey;
                case GObjectStoreType.FileName:
                    return "F" + storeKey;
                default:
                    throw new System.NotSupportedException();
            }
        }

        #region On Release

        /// <summary>
        /// This is to do more specated handling for your class
        /// </summary>
        protected virtual void OnReleaseValue(T value)
        {
            //To be implemented in child class  
        } 
        #endregion
    }
}
