/*
 * Stores one string per platform (iOS, Android) plus a default. It is serialized for the inspector
 * and converts to and from a plain string.
 */
using System;
using UnityEngine;

namespace FMod
{
    [Serializable]
    public class MString
    {
        [SerializeField]
        private string iOS;

        [SerializeField]
        private string android;

        [SerializeField]
        private string defaultValue = string.Empty;

        public MString () { }

        public MString (string iOSValue, string androidValue, string defaultValue = "")
        {
            this.iOS = iOSValue;
            this.android = androidValue;
            this.defaultValue = defaultValue ?? string.Empty;
        }

        /// <summary>
        /// The conversion always returns the Android value, whatever the iOS and default values
        /// hold.
        /// </summary>
        public static implicit operator string(MString ms)
        {
            return ms.android;
        }

        /// <summary>
        /// A plain string becomes the Android value, with iOS and the default left empty.
        /// </summary>
        public static implicit operator MString(string normalString)
        {
            return new MString(string.Empty, normalString);
        }

        public void TrimAllValues ()
        {
            this.iOS = this.iOS.Trim();
            this.android = this.android.Trim();
            this.defaultValue = this.defaultValue.Trim();
        }
    }
}
