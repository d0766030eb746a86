using UnityEngine;
using Xunit;

public class NotificationTests : GameTest
{
    /// <summary>A test-only observer of NTF_TEST that counts its calls and can take another off the list.</summary>
    public class Listener : MonoBehaviour
    {
        public int calls;
        public Listener removes;

        void NTF_TEST()
        {
            calls++;
            if (removes) clNotificationCenter.RemoveObserver(removes, "NTF_TEST");
        }
    }

    [Fact]
    public void AnObserverRemovedDuringAPostAndADestroyedOneAreNotCalled()
    {
        // Two observers that each take the other off: only the one called first runs.
        Listener one = new GameObject("One").AddComponent<Listener>();
        Listener other = new GameObject("Other").AddComponent<Listener>();
        Listener destroyed = new GameObject("Destroyed").AddComponent<Listener>();
        one.removes = other;
        other.removes = one;
        foreach (Listener listener in new[] { one, other, destroyed })
            clNotificationCenter.AddObserver(listener, "NTF_TEST");
        Object.Destroy(destroyed.gameObject);
        Frames(1);

        clNotificationCenter.PostNotification(one, "NTF_TEST");

        Assert.Equal(1, one.calls + other.calls);
        Assert.Equal(0, destroyed.calls);
    }
}
