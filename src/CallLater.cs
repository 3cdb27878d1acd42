/*
 * Runs callbacks after a delay through one shared component. DoAfter records each callback with
 * its due time on a lazily created instance, and that instance's Update runs each entry whose time
 * has passed and then drops it.
 */
using UnityEngine;
using Sys = System;

using System.Collections.Generic;
using System.Linq;

public class CallLater : MonoBehaviour
{

    public delegate void Callback(object arg);

    class PendingCallback
    {
        public Callback callback;
        public object argument;
        public float timeDue;
    }

    public static void DoAfter(float secondsDelay, Callback callback, object argument = null)
    {
        PendingCallback cb = new PendingCallback();
        cb.callback = callback;
        cb.argument = argument;
        // An entry is due only once Time.time is strictly greater than this, so even a zero delay
        // runs on a later frame, not in the frame that scheduled it.
        cb.timeDue = Time.time + secondsDelay;

        var inst = GetInstance();
        inst.pendingCallbacks.Add(cb);
    }

    static CallLater _instance;
    static CallLater GetInstance()
    {
        if (_instance == null)
        {
            var newCoGO = new GameObject();
            newCoGO.name = "CallLater";
            _instance = newCoGO.AddComponent<CallLater>();
        }
        return _instance;
    }

    List<PendingCallback> pendingCallbacks = new List<PendingCallback>();

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (pendingCallbacks.Count == 0)
            return;
        //gather everything that is due
        var gatherDue = pendingCallbacks.Where(el => Time.time > el.timeDue);
        if(!gatherDue.Any())//if no elments return
            return;

        //execute and remove everything that is due.
        foreach (var cb in gatherDue.ToList())
        {
            // Looping over the ToList snapshot lets entries be removed during the loop, and
            // callbacks added meanwhile wait for a later Update.
            cb.callback(cb.argument);
            pendingCallbacks.Remove(cb);
        }

    }

}
