/*
 * Builds cat names from two word lists held in text assets, which are loaded on first use by
 * splitting on pipes, line breaks and spaces. GetRandomName pairs one random first name with one
 * random last name. MixNamesFromParents assembles a name word by word from two parent names and
 * keeps the result within 18 characters, separating spaces included. It uses childName and
 * childNameCurrentLength as scratch state that is reset on each call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
	public class CatNameGenerator : MonoBehaviour
	{
        [SerializeField]
        private TextAsset firstNameAsset;
        [SerializeField]
        private TextAsset lastNameAsset;

        /// <summary>
        /// Separators for both the asset text and parent names; empty pieces are dropped, so a run
        /// of separators yields no empty words.
        /// </summary>
        private char[] spliters = new char[] { '|', '\r', '\n', ' ' };

        private string[] firstNames;
        private string[] lastNames;

        private bool inited;

        private List<string> childName = new List<string>();
        private int childNameCurrentLength;

        private List<string> tmpWords = new List<string>();

        public string GetRandomName()
        {
            if (!inited)
            {
                Init();
            }

            return string.Format("{0} {1}", ListHelper.GetRandomItem(firstNames), ListHelper.GetRandomItem(lastNames));
        }
        
        public string MixNames(string nameA, string nameB)
        {
            return GetRandomName();
        }

        private string MixNamesFromParents(string nameA, string nameB)
        {
            if(!inited)
            {
                Init();
            }

            var wordsA = nameA.Split(spliters, System.StringSplitOptions.RemoveEmptyEntries);
            var wordsB = nameB.Split(spliters, System.StringSplitOptions.RemoveEmptyEntries);

            // Words at the same position in both names are paired; past the end of the shorter
            // name, only the longer name's words remain.
            int minCount = Mathf.Min(wordsA.Length, wordsB.Length);
            int maxCount = Mathf.Max(wordsA.Length, wordsB.Length);
            var nonMinWords = wordsA.Length == maxCount ? wordsA : wordsB;

            childName.Clear();
            childNameCurrentLength = 0;

            for (int i = 0; i < minCount; i++)
            {
                if(!AddRandomWordToChildName(wordsA[i], wordsB[i]))
                {
                    // Once no word fits, the name ends here rather than skipping ahead to later
                    // positions.
                    return GetChildName();
                }
            }

            for (int i = minCount; i < maxCount; i++)
			{
                if (!AddRandomWordToChildName(nonMinWords[i]))
                {
                    break;
                }
			}

            return GetChildName();
        }

        private void Init()
        {
            firstNames = firstNameAsset.text.Split(spliters, System.StringSplitOptions.RemoveEmptyEntries);
            lastNames = lastNameAsset.text.Split(spliters, System.StringSplitOptions.RemoveEmptyEntries);
            inited = true;
        }

        private bool AddRandomWordToChildName(params string[] words)
        {
            tmpWords.Clear();

            // Budget for the next word: the full 18 for the first word, otherwise what remains
            // after the current length and one joining space. Example: with "Tom" placed (length
            // 3), the next word may have up to 18 - 4 = 14 characters.
            int maxLength = childNameCurrentLength == 0 ? 18 : 18 - (1 + childNameCurrentLength);
            foreach (string word in words)
            {
                if(word.Length <= maxLength)
                {
                    tmpWords.Add(word);
                }
            }

            if(tmpWords.Count > 0)
            {
                string randomWord = ListHelper.GetRandomItem(tmpWords);
                childName.Add(randomWord);
                // The first word adds only its own length; each later word adds one more for the
                // space before it.
                childNameCurrentLength += childNameCurrentLength == 0 ? (randomWord.Length) : (randomWord.Length + 1);
                return true;
            }

            return false;
        }

        private string GetChildName()
        {
            if(childName.Count == 0)
            {
                return string.Empty;
            }

            var result = childName[0];
            for (int i = 1; i < childName.Count; i++)
			{
                result += " " + childName[i];
			}

            return result;
        }
    }
}
