/*
 * Holds static iTween argument tables that Player passes to iTween. RightTable and LeftTable tilt
 * the object from -40 or 40 degrees on x with a back ease. Their oncomplete entry names
 * ReturnRotate, which Player answers by rotating to CentorTable's zero x and y. Static fields
 * outlive scene loads, so the Count checks keep a later Start from adding duplicate keys, which
 * Hashtable.Add rejects with an exception.
 */
using UnityEngine;
using System.Collections;

public class MyTween : MonoBehaviour {

    public static Hashtable RightTable = new Hashtable();
    public static Hashtable LeftTable = new Hashtable();
    public static Hashtable DeathTable = new Hashtable();
    public static Hashtable CentorTable = new Hashtable();
    public static Hashtable StageClearTable = new Hashtable();

    public void Start()
    {
        MyTweenInit();
    }

    /// <summary>
    /// Each table is filled only while it is empty.
    /// </summary>
    public static void MyTweenInit()
    {
        if (RightTable.Count == 0)
        {
            RightTable.Add("x", -40);
            RightTable.Add("easeType", "easeOutBack");
            RightTable.Add("delay", 0.1f);
            RightTable.Add("oncomplete", "ReturnRotate");
        }

        if (LeftTable.Count == 0)
        {
            LeftTable.Add("x", 40);
            LeftTable.Add("easeType", "easeOutBack");
            LeftTable.Add("delay", 0.1f);
            LeftTable.Add("oncomplete", "ReturnRotate");
        }

        if (DeathTable.Count == 0)
        {
            DeathTable.Add("y", 42);
            DeathTable.Add("oncomplete", "ReturnRotate");
        }
        if (CentorTable.Count == 0)
        {
            CentorTable.Add("x", 0);
            CentorTable.Add("y", 0);
            CentorTable.Add("easeType", "easeOutBack");
            CentorTable.Add("delay", 0.1f);
        }
        if (StageClearTable.Count == 0)
        {
            StageClearTable.Add("x", 360);
            StageClearTable.Add("time", 30f);
            StageClearTable.Add("looptype", iTween.LoopType.loop);
        }


    }
}
