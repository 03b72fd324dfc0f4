// Small working replacement of NotificationCenter: named notifications delivered to observers by SendMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Observers register for a name; a post sends that name as a message, with the Notification as its
/// argument, to each live observer's object. Destroyed observers are skipped and dropped.
/// </summary>
public class NotificationCenter : MonoBehaviour
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data = null)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    /// <summary>The center, made on first use (it lasts across scene loads).</summary>
    public static NotificationCenter DefaultCenter
    {
        get { return LiveInstance<NotificationCenter>.Get(true, "Default Notification Center"); }
    }

    public void AddObserver(Component observer, string name)
    {
        if (observer == null || string.IsNullOrEmpty(name)) return;
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
            observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> list;
        if (string.IsNullOrEmpty(name) || !observers.TryGetValue(name, out list)) return;
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender, name, data);
        foreach (Component observer in list.ToArray())
            if (observer != null)
                observer.gameObject.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
    }
}
