using System.Collections;

/// <summary>
/// What a post hands to a handler that takes one argument: the data (null when the post carried
/// none).
/// </summary>
public class clNotification
{
    public Hashtable pData;

    public clNotification(Hashtable aData)
    {
        pData = aData;
    }
}
