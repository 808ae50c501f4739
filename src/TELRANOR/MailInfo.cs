/*
 * Inspector-configured definition of one mail: id, subject, sender, text asset and image. The id
 * is the key MailHelper looks mails up by and the value MailData stores.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
    [Serializable]
    public class MailInfo : IUnique<string>
    {
        [SerializeField] private string id;

        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string subject;
        public MailSender sender;
        public TextAsset content;
        public Texture imageContent;
    }
}
