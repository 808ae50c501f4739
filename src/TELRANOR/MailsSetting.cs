/*
 * Asset holding a list of mail definitions and three object references named after mail senders;
 * it has no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "MailsSetting", menuName = "TELRANOR/MailsSetting")]
    public class MailsSetting : ScriptableObject
    {
        public List<MailInfo> mails = new List<MailInfo>();

        public UnityEngine.Object catLadyMailPath;
        public UnityEngine.Object catLadyAssistantMailPath;
        public UnityEngine.Object factGuyMailPath;
    }
}
