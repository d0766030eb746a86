// Stand-in for the in-app purchase plug-in (Sdkbox.IAP and Sdkbox.Product). No store is here: billing
// always answers unpaid. One frame after getProducts, purchase or restore, IAP calls the handler by
// name on the behaviours of its own object (where the plug-in's inspector wiring would send it):
// onProductRequestFailure, onFailure, or onRestoreComplete with nothing restored. Only a test's own
// call to PayPendingPurchasesForTest makes a purchase answer onSuccess.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Sdkbox
{
    public struct Product
    {
        public string name;
        public string price;
    }

    public class IAP : MonoBehaviour
    {
        const string cUNAVAILABLE = "Billing is not available";

        // Answers asked for since this behaviour's last Update, and those due at its next Update: an
        // answer always comes after a whole frame, never inside the call that asked for it.
        List<KeyValuePair<string, object[]>> queued = new List<KeyValuePair<string, object[]>>();
        List<KeyValuePair<string, object[]>> due = new List<KeyValuePair<string, object[]>>();

        public void getProducts() { queued.Add(Answer("onProductRequestFailure", cUNAVAILABLE)); }

        public void purchase(string name) { queued.Add(Answer("onFailure", new Product { name = name, price = "" }, cUNAVAILABLE)); }

        public void restore() { queued.Add(Answer("onRestoreComplete", "Nothing restored")); }

        /// <summary>
        /// For tests only (nothing in the game, the host or a setting calls it): the purchases asked
        /// for and not yet answered answer onSuccess instead of onFailure.
        /// </summary>
        public void PayPendingPurchasesForTest()
        {
            foreach (List<KeyValuePair<string, object[]>> list in new[] { queued, due })
                for (int i = 0; i < list.Count; i++)
                    if (list[i].Key == "onFailure") list[i] = Answer("onSuccess", list[i].Value[0]);
        }

        static KeyValuePair<string, object[]> Answer(string handler, params object[] args)
        {
            return new KeyValuePair<string, object[]>(handler, args);
        }

        void Update()
        {
            List<KeyValuePair<string, object[]>> now = due;
            due = queued;
            queued = new List<KeyValuePair<string, object[]>>();
            foreach (KeyValuePair<string, object[]> answer in now)
                foreach (Component c in gameObject.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || !c) continue;
                    MethodInfo m = c.GetType().GetMethod(answer.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (m == null) continue;
                    try { m.Invoke(c, answer.Value); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
        }
    }
}
