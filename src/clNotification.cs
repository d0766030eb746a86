using System.Collections;
using UnityEngine;

/// <summary>
/// What a post hands to a handler that takes one argument: the sender, the notification name and
/// the data (null when the post carried none).
/// </summary>
public class clNotification
{
    public Component pSender;
    public string pName;
    public Hashtable pData;

    public clNotification(Component aSender, string aName, Hashtable aData)
    {
        pSender = aSender;
        pName = aName;
        pData = aData;
    }
}
