/*
 * Base for variant descriptors carrying a name and tags. Tags live in a serialized list for Unity
 * and are mirrored into a HashSet for lookup. OnAfterDeserialize rebuilds the set from the list,
 * and OnBeforeSerialize writes the set back into the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [System.Serializable]
    public abstract class FeatureVariantInfo : ISerializationCallbackReceiver
    {
        [SerializeField] string name;
        [SerializeField, ReadOnly] List<string> tagsList;

        [System.NonSerialized] public int variantId;

        [System.NonSerialized] HashSet<string> tags;

        public string Name
        {
            get => name;
            set => name = value;
        }

        HashSet<string> Tags
        {
            get => tags;
            set => tags = value;
        }

        public bool HasTag(string tag)
        {
            // A null set, coming from a null list, means no tags.
            if (Tags == null)
                return false;
            
            return Tags.Contains(tag);                
        }

        void BuildTagsSet()
        {
            if (tagsList == null)
            {
                tags = null;
                return;
            }
            
            tags = new HashSet<string>();
            
            // Duplicate entries in the list collapse into one tag.
            foreach (var tag in tagsList)
            {
                tags.Add(tag);
            }
        }
        
        public void OnBeforeSerialize()
        {
            // With no set yet, the serialized list is left untouched rather than cleared.
            if (tags == null)
                return;
            
            if (tagsList == null)
                tagsList = new List<string>();
            else
                tagsList.Clear();
            
            foreach (var tag in tags)
            {
                tagsList.Add(tag);
            }
        }

        public void OnAfterDeserialize()
        {
            BuildTagsSet();
        }
    }
}
