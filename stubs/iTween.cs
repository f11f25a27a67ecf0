// Stand-in for the iTween plug-in: MoveTo tweens the object's y to args["y"] over args["time"]
// seconds after args["delay"], eased in and out on a sine. Nothing else of the plug-in.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutSine }

    float fromY, toY, delay, duration, elapsed;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (!tween) tween = target.AddComponent<iTween>();
        tween.fromY = target.transform.position.y;
        tween.toY = Convert.ToSingle(args["y"]);
        tween.delay = Convert.ToSingle(args["delay"]);
        tween.duration = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = Math.Min(1, (elapsed - delay) / duration);
        Vector3 p = transform.position;
        p.y = fromY + (toY - fromY) * (1 - (float)Math.Cos(Math.PI * t)) / 2;
        transform.position = p;
    }
}
