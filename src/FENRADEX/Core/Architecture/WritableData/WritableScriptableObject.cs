/*
 * A settings asset whose data is kept in the WritableData store under its key. The asset carries the
 * default data: the first read of Data loads the stored data, or a copy of the default when nothing
 * is stored, and hands it to OnDataLoaded. SaveData writes it back.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    public abstract class WritableScriptableObject<T> : ScriptableObject
    {
        [SerializeField] protected string key;
        [SerializeField] protected T defaultData;

        private T data;
        private bool isLoaded;

        public T Data
        {
            get
            {
                if (!isLoaded)
                {
                    var manager = WritableDataManagerProvider.GetManager();
                    data = manager.ContainsKey(key) ? manager.LoadData<T>(key) : WritableDataManager.Copy(defaultData);
                    isLoaded = true;
                    OnDataLoaded(data);
                }

                return data;
            }
        }

        public virtual void SaveData()
        {
            WritableDataManagerProvider.GetManager().SaveData(key, Data);
        }

        protected virtual void OnDataLoaded(T data)
        {
        }

        /// <summary>
        /// A copy of the given data becomes the current data.
        /// </summary>
        protected void SetCurrentData(T data)
        {
            this.data = WritableDataManager.Copy(data);
            isLoaded = true;
        }

        public void Editor_CopyDefaultDataToCurrentData()
        {
            SetCurrentData(defaultData);
        }
    }
}
