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
    /// Cuts the text into lines of aCharCount characters (30 characters at 15 give two lines); the
    /// last line gets no line break after it.
    /// </summary>
    public static string mBoxStringAtCharCountNoReturnAtTheEnd(int aCharCount, string aString)
    {
        string lBox = string.Empty;
        for (int ct = 0; ct < aString.Length; ct += aCharCount)
        {
            if (ct > 0)
                lBox += "\n";
            lBox += aString.Substring(ct, Mathf.Min(aCharCount, aString.Length - ct));
        }
        return lBox;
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
