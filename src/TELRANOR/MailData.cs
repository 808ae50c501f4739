/*
 * Saved per-player state of an unlocked mail, matched to its definition by id.
 */
using System;

namespace TELRANOR
{
    [Serializable]
    public class MailData
    {
        public string id;
        public bool read;

        public bool useOverridenImage;
        public GTexture2D overridenImage;
    }
}
