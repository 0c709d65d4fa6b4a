// Replacement for iTween (a Unity asset): MoveBy moves an object by x/y/z over "time" ("loopType" "pingPong"
// goes back and forth), ValueTo sends "onupdate" with values from "from" to "to" over "time", Stop ends them all.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 start, by;
    float from, to, time, elapsed;
    string onupdate;
    bool pingPong;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }
    static float number(Hashtable args, string key)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
    }
    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.by = new Vector3(number(args, "x"), number(args, "y"), number(args, "z"));
        tween.time = args.ContainsKey("time") ? number(args, "time") : 1;
        tween.pingPong = (args["loopType"] as string) == "pingPong";
    }
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = number(args, "from");
        tween.to = number(args, "to");
        tween.time = args.ContainsKey("time") ? number(args, "time") : 1;
        tween.onupdate = args["onupdate"] as string;
    }
    public static void Stop()
    {
        foreach (GameObject go in Engine.scene_objects())
            foreach (Component c in go.components.ToArray()) if (c is iTween) Destroy(c);
    }

    // as iTween does, the tween starts from where the object stands on its first frame
    void Start() { start = transform.position; }
    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Math.Min(elapsed / time, 1) : 1;
        if (onupdate != null) gameObject.SendMessage(onupdate, from + (to - from) * t);
        else transform.position = start + by * t;
        if (t < 1) return;
        if (pingPong) { start = start + by; by = -by; elapsed = 0; }
        else Destroy(this);
    }
}
