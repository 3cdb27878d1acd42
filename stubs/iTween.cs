// Stand-in for the iTween plug-in (not its code): a tween is a component on the tweened object
// that runs over game time and ends exactly on its target values. Keys are read whatever their case.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutCubic, easeOutCirc }

    string kind;
    Hashtable args;
    float elapsed;
    bool running;
    Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, "punch", args);

    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, "shake", args);

    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = new Hashtable();
        foreach (DictionaryEntry e in args) tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
    }

    float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    bool Local => args.ContainsKey("islocal") && (bool)args["islocal"];

    Vector3 Position
    {
        get => Local ? transform.localPosition : transform.position;
        set { if (Local) transform.localPosition = value; else transform.position = value; }
    }

    void Begin()
    {
        running = true;
        switch (kind)
        {
            case "move":
                from = Position;
                to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
                break;
            case "scale":
                from = transform.localScale;
                to = (Vector3)args["scale"];
                break;
            case "punch":
                from = transform.localScale;
                break;
            case "shake":
                from = transform.position;
                break;
            case "value":
                from = new Vector3(Number("from", 0), 0, 0);
                to = new Vector3(Number("to", 0), 0, 0);
                break;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0), time = Number("time", 1);
        if (elapsed < delay) return;
        if (!running) Begin();
        float t = Math.Min(1f, (elapsed - delay) / time);
        bool done = t >= 1f;
        // Only easeOutCirc is told apart here. Any other ease type, or none, runs as easeOutCubic,
        // unlike iTween, which has many curves.
        float eased = args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeOutCirc
            ? (float)Math.Sqrt(1 - (t - 1) * (t - 1))
            : 1 - (1 - t) * (1 - t) * (1 - t);
        // Punch and shake follow a fixed sine of three full swings, scaled by amount and fading to
        // nothing at t = 1. iTween's shake is random instead.
        Vector3 wave = args.ContainsKey("amount") ? (Vector3)args["amount"] * ((float)Math.Sin(t * Math.PI * 6) * (1 - t)) : new Vector3();
        switch (kind)
        {
            case "move": Position = done ? to : from + (to - from) * eased; break;
            case "scale": transform.localScale = done ? to : from + (to - from) * eased; break;
            case "punch": transform.localScale = from + wave; break;
            case "shake": transform.position = from + wave; break;
            case "value":
                float value = done ? to.x : from.x + (to.x - from.x) * eased;
                Call("onupdate", "onupdatetarget", value);
                break;
        }
        if (!done) return;
        Destroy(this);
        Call("oncomplete", "oncompletetarget");
    }

    void Call(string methodKey, string targetKey, params object[] value)
    {
        if (!args.ContainsKey(methodKey)) return;
        GameObject target = args.ContainsKey(targetKey) ? (GameObject)args[targetKey] : gameObject;
        foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, (string)args[methodKey], value);
    }
}
