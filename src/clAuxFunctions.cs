using UnityEngine;
using System.Globalization;

//------------------------------------------------
public class clAuxFunctions
{
    //----------------------------------
    /// <summary>
    /// Thousands grouped with commas, as the coin names write them: 30000 gives "30,000".
    /// </summary>
    public static string mFormatValue(int aValue)
    {
        return aValue.ToString("N0", CultureInfo.InvariantCulture);
    }

    //----------------------------------
    /// <summary>
    /// Wraps the text into lines of at most aCharCount characters, breaking at spaces (a word longer
    /// than a line is cut); the last line gets no line break after it.
    /// </summary>
    public static string mBoxStringAtCharCountNoReturnAtTheEnd(int aCharCount, string aString)
    {
        string lBox = string.Empty;
        string lLine = string.Empty;
        string[] lWords = aString.Split(' ');

        for (int ct = 0; ct < lWords.Length; ct++)
        {
            string lWord = lWords[ct];

            while (lWord.Length > aCharCount)
            {
                if (lLine.Length > 0)
                {
                    lBox += lLine + "\n";
                    lLine = string.Empty;
                }
                lBox += lWord.Substring(0, aCharCount) + "\n";
                lWord = lWord.Substring(aCharCount);
            }

            if (lLine.Length == 0)
                lLine = lWord;
            else if (lLine.Length + 1 + lWord.Length <= aCharCount)
                lLine += " " + lWord;
            else
            {
                lBox += lLine + "\n";
                lLine = lWord;
            }
        }

        return lBox + lLine;
    }

    //----------------------------------
    /// <summary>
    /// The data folder, ending with a separator, so a file name can be appended.
    /// </summary>
    public static string mGetApplicationSavePath()
    {
        return Application.persistentDataPath + "/";
    }
}
