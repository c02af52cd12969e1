/*
 * Keeps one multicast delegate per EventEnum. AddListener creates the entry or combines into it,
 * DispatchListener calls every subscriber with an optional argument, and RemoveListener
 * unsubscribes and deletes the key once no handlers remain.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void _EventValue(object obj = null);

public class EventManager : MonoBehaviour {

    public Dictionary<EventEnum, _EventValue> EventBox = new Dictionary<EventEnum, _EventValue>();

    private void Start() {
    
    }

    public void AddListener(EventEnum en, _EventValue evt) {
        if (!EventBox.ContainsKey(en)) {
            EventBox.Add(en, evt);
            return;
        }
        EventBox[en] += evt;
    }

    public void DispatchListener(EventEnum en, object obj = null) {
        if (EventBox.ContainsKey(en)) {
            // Subscribers run synchronously in the order they were added, and an exception in one
            // stops the ones after it.
            EventBox[en](obj);
        }
    }

    public void RemoveListener(EventEnum en, _EventValue evt) {
        if (!EventBox.ContainsKey(en)) {
            return;
        }
        EventBox[en] -= evt;
        if (EventBox[en] == null) {
            EventBox.Remove(en);
        }
    }
    public void ClearListener(EventEnum en) {
        if (!EventBox.ContainsKey(en)) {
            return;
        }
        EventBox.Remove(en);
    }

    public _EventValue GetEvent(EventEnum en) {
        if (EventBox.ContainsKey(en)) {
            return EventBox[en];
        }
        return null;
    }
}
