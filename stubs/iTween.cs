// Stand-in for the iTween plug-in: each tween reaches its end state at once, then sends the
// table's "oncomplete" to the object, which need not have a receiver.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 angles = target.transform.rotation.eulerAngles;
        target.transform.rotation = Quaternion.Euler(Angle(args, "x", angles.x), Angle(args, "y", angles.y), Angle(args, "z", angles.z));
        Complete(target, args);
    }

    /// <summary>
    /// Turns from the table's angles back to where the object is, so it ends as it was.
    /// </summary>
    public static void RotateFrom(GameObject target, Hashtable args)
    {
        Complete(target, args);
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
        {
            renderer.material.color = color;
        }
    }

    static float Angle(Hashtable args, string axis, float current)
    {
        return args.Contains(axis) ? System.Convert.ToSingle(args[axis]) : current;
    }

    static void Complete(GameObject target, Hashtable args)
    {
        if (args.Contains("oncomplete"))
        {
            target.Send((string)args["oncomplete"], new object[0], false);
        }
    }
}
