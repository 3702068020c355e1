// Stand-in for LeanTween, a Unity tweening library that no registry serves: linear tweens over frames.
using System.Collections;
using UnityEngine;

public static class LeanTween
{
    /// <summary>
    /// Returns nothing in this stub, while LeanTween's tween calls return an LTDescr for chaining.
    /// </summary>
    public static void scale(GameObject target, Vector3 to, float time)
    {
        var from = target.transform.localScale;
        Tween(target, time, t => target.transform.localScale = from * (1 - t) + to * t);
    }

    public static void alpha(GameObject target, float to, float time) =>
        target.GetComponent<MeshRenderer>().materials.ToList().ForEach(m => Tween(target, time, Lerp(m.color.a, to, a => m.color.a = a)));

    public static void moveLocalY(GameObject target, float to, float time) =>
        Tween(target, time, Lerp(target.transform.localPosition.y, to, y => target.transform.localPosition.y = y));

    static Action<float> Lerp(float from, float to, Action<float> set) => t => set(from + (to - from) * t);
    static void Tween(GameObject target, float time, Action<float> set) => Engine.Run(target, Frames(Time.timeSinceLevelLoad, time, set));

    static IEnumerator Frames(float start, float time, Action<float> set)
    {
        for (float t = 0; t < 1; set(t))
        {
            yield return null;
            t = Math.Min(1, (Time.timeSinceLevelLoad - start) / time);
        }
    }
}
