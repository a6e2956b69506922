// Stand-in for the iTween plug-in: MoveBy with the "x", "y", "z" amounts, "delay" and "speed" of its hash,
// on the engine stand-in's frames in scaled time. Easing is not modelled: the move is even.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
        float distance = (float)Math.Sqrt(amount.x * amount.x + amount.y * amount.y + amount.z * amount.z);
        float time = args.Contains("speed") ? distance / Get(args, "speed") : 1f;
        Vector3 from = target.transform.position;
        Engine.Tween(Get(args, "delay"), time, k => target.transform.position = from + amount * k);
    }
    static float Get(Hashtable args, string key) { return args.Contains(key) ? Convert.ToSingle(args[key]) : 0; }
}
