using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Observers register for a notification name. A post calls, on each observer of that name, the
/// method named like the notification, public or not, taking no argument or one clNotification;
/// an observer without such a method is passed over. Observers whose object has been destroyed are
/// dropped.
/// </summary>
public static class clNotificationCenter
{
    private static Dictionary<string, List<Component>> pObservers = new Dictionary<string, List<Component>>();

    public static void AddObserver(Component aObserver, string aName)
    {
        List<Component> lList;
        if (!pObservers.TryGetValue(aName, out lList))
        {
            lList = new List<Component>();
            pObservers[aName] = lList;
        }
        if (!lList.Contains(aObserver)) lList.Add(aObserver);
    }

    public static void RemoveObserver(Component aObserver, string aName)
    {
        List<Component> lList;
        if (pObservers.TryGetValue(aName, out lList)) lList.Remove(aObserver);
    }

    public static void PostNotification(Component aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    public static void PostNotification(Component aSender, string aName, Hashtable aData)
    {
        List<Component> lList;
        if (!pObservers.TryGetValue(aName, out lList)) return;

        lList.RemoveAll(o => o == null);
        clNotification lNotification = new clNotification(aData);

        // Handlers add and remove observers while the post runs (a button opens a menu whose
        // observers register), so it works on a copy and skips the observers removed meanwhile.
        foreach (Component lObserver in lList.ToArray())
        {
            if (!lList.Contains(lObserver)) continue;
            MethodInfo lHandler = mFindHandler(lObserver.GetType(), aName);
            if (lHandler == null) continue;
            lHandler.Invoke(lObserver, BindingFlags.DoNotWrapExceptions, null,
                lHandler.GetParameters().Length == 0 ? null : new object[] { lNotification }, null);
        }
    }

    private static MethodInfo mFindHandler(System.Type aType, string aName)
    {
        for (System.Type t = aType; t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != aName) continue;
                ParameterInfo[] lParams = m.GetParameters();
                if (lParams.Length == 0 || (lParams.Length == 1 && lParams[0].ParameterType == typeof(clNotification))) return m;
            }
        return null;
    }
}
