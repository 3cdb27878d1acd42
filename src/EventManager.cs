using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Named events between the scripts of a scene. One EventManager lives in each scene, so a scene's
/// listeners end with it.
/// </summary>
public class EventManager : MonoBehaviour
{
    private Dictionary<string, UnityEvent> eventDictionary = new Dictionary<string, UnityEvent>();

    private static EventManager eventManager;

    void Awake()
    {
        eventManager = this;
    }

    public static void StartListening(string eventName, UnityAction<object> listener)
    {
        UnityEvent thisEvent;
        if (!eventManager.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent = new UnityEvent();
            eventManager.eventDictionary.Add(eventName, thisEvent);
        }
        thisEvent.AddListener(listener);
    }

    public static void StopListening(string eventName, UnityAction<object> listener)
    {
        // The manager may already be gone when a scene ends.
        if (eventManager == null)
        {
            return;
        }
        UnityEvent thisEvent;
        if (eventManager.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string eventName, object value)
    {
        UnityEvent thisEvent;
        if (eventManager.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke(value);
        }
    }
}
