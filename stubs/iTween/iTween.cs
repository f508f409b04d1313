// Small working replacement for the iTween tweening library: Hash and MoveTo, with "position",
// "x" or "path", "time", "easetype" (linear only), "oncomplete" and "oncompletetarget". The
// target moves at even speed, frame by frame, then the oncomplete message is sent.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    private Vector3[] points;
    private float duration, elapsed;
    private string oncomplete;
    private GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>A new MoveTo on an object replaces the one under way.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        Vector3 from = target.transform.position;
        if (args.Contains("path"))
        {
            Vector3[] path = (Vector3[])args["path"];
            tween.points = new Vector3[path.Length + 1];
            tween.points[0] = from;
            path.CopyTo(tween.points, 1);
        }
        else if (args.Contains("position"))
            tween.points = new Vector3[] { from, (Vector3)args["position"] };
        else
            tween.points = new Vector3[] { from, new Vector3(Convert.ToSingle(args["x"]), from.y, from.z) };
        tween.duration = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    void Update()
    {
        if (points == null) return;
        elapsed += Time.deltaTime;
        float part = duration > 0 ? Mathf.Min(1, elapsed / duration) : 1;
        transform.position = At(part);
        if (part < 1) return;
        points = null;
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
    }

    /// <summary>The point that fraction of the way along the whole route, by distance.</summary>
    private Vector3 At(float part)
    {
        float length = 0;
        for (int i = 1; i < points.Length; i++) length += (points[i] - points[i - 1]).magnitude;
        float left = part * length;
        for (int i = 1; i < points.Length; i++)
        {
            float step = (points[i] - points[i - 1]).magnitude;
            if (left <= step && step > 0) return Vector3.Lerp(points[i - 1], points[i], left / step);
            left -= step;
        }
        return points[points.Length - 1];
    }
}
