/*
 * Parses a URL query string into a name-value collection. It splits on '&', drops a leading '?',
 * and unescapes names and values with the given encoding.
 */
using System.Collections.Specialized;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public static class QueryUtility
{
    /// <summary>
    /// For "?a=1&amp;b=2" it adds ("a","1") and then ("b","2"). An empty query adds nothing.
    /// </summary>
    public static void ParseQueryString (this string query, Encoding encoding, NameValueCollection result)
    {
        if (query.Length == 0) 
        {
            return;
        }
             
        int queryLength = query.Length;
        int namePos = 0;
        bool first = true;
             
        // The <= lets a trailing '&' produce one more, empty segment, which adds a null name with
        // an empty value.
        while (namePos <= queryLength) 
        {		
            // find name.
            int nameStart = -1, nameEnd = -1;	
            for (int q = namePos; q < queryLength; q++) 
            {
                // Only the first '=' in a pair splits name from value, so "a=b=c" gives name "a"
                // and value "b=c".
                if (nameStart == -1 && query[q] == '=') 
                {
                    nameStart = q + 1;		
                }
                else if (query[q] == '&') 
                {
                    nameEnd = q;
                    break;
                }
            }
                 
            // Skip first '?'
            if (first)
            {
                first = false;
                if (query[namePos] == '?')
                {
                    namePos++;
                }
            }
                 
            // extract name
            string name;
            // A pair without '=' gets a null name, and the whole segment becomes its value.
            if (nameStart == -1)
            {
                name = null;
                nameStart = namePos;
            }
            else
            {
                name = UnityWebRequest.UnEscapeURL(query.Substring(namePos, nameStart - namePos - 1), encoding);
            }
                 
            // find value
            if (nameEnd < 0)
            {
                // -1 marks the last pair, so the loop stops after adding it.
                namePos = -1;
                nameEnd = query.Length;
            }
            else
            {
                namePos = nameEnd + 1;
            }
                 
            string value = UnityWebRequest.UnEscapeURL(query.Substring(nameStart, (nameEnd - nameStart)), encoding);
            result.Add(name, value);
            if (namePos == -1) 
            {
                break;
            }
        }
    }
}
