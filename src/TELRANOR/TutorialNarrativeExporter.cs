/*
 * Writes the narrative text of each tutorial stage under stagesRoot that uses narrative text into
 * one UTF-8 file at outputFilePath. Each stage's text gets a header, and the file ends with a
 * closing marker. The export runs from the component's Export context menu item.
 */
using System.IO;
using System.Text;
using UnityEngine;

namespace TELRANOR
{
    public class TutorialNarrativeExporter : MonoBehaviour
    {
        private const string HeaderFormat = "\r\n\r\n- Stage {0} ({1}): {2}\r\n";
        private const string EndText = "\r\n\r\n- END OF FILE -";

        [SerializeField]
        private Transform stagesRoot;
        [SerializeField]
        private string outputFilePath;

        [ContextMenu("Export")]
        public void Export()
        {
            string content = string.Empty;
            var stages = stagesRoot.GetComponentsInChildren<TutorialStage>();
            int count = 0;
            for (int i = 0; i < stages.Length; i++)
            {
                var instance = stages[i].NarrativeInstance;
                if (instance == null || !instance.useNarrativeText) { continue; }

                ++count;
                // The first number counts exported stages only, and the second is the stage's
                // position among all stages. If only stages 1 and 3 have text, the headers read
                // "Stage 1 (1)" and "Stage 2 (3)".
                content += string.Format(HeaderFormat, count, i+1, stages[i].gameObject.name);
                content += instance.narrativeText;
            }

            content += EndText;

            // Overwrites any file already at the path.
            File.WriteAllText(outputFilePath, content, Encoding.UTF8);
            Debug.LogFormat("Exported to {0}", outputFilePath);
        }
    }
}
