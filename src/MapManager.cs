/*
 * Shows stage-select map entries according to the static flags in ReferenceObject.MapProgress. The
 * checks run in order 0, 1, 2, so a later true flag can fade in an entry an earlier block sent
 * "Out"; with {true, true, false, false}, map_02 ends on FadeIn.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

    public void Start()
    {
        ReferenceObject.Awakes();

        if (ReferenceObject.MapProgress[0])
        {
            ReferenceObject.map_03.SendMessage("FadeIn", 7);
            ReferenceObject.map_02.SendMessage("Out");
            ReferenceObject.map_01.SendMessage("Out");
        }
        if (ReferenceObject.MapProgress[1])
        {
            ReferenceObject.map_02.SendMessage("FadeIn", 7);
            ReferenceObject.map_01.SendMessage("Out");
            Destroy(ReferenceObject.map_02_Panel);
        }
        if (ReferenceObject.MapProgress[2])
        {
            ReferenceObject.map_01.SendMessage("FadeIn", 7);
            Destroy(ReferenceObject.map_02_Panel);
            Destroy(ReferenceObject.map_01_Panel);
        }

        int Count = 0;

        foreach (bool bFlag in ReferenceObject.MapProgress)
        {
            if (bFlag)
                Count++;

            // With the four-flag array ReferenceObject starts with, Count reaches 4 only at the
            // last flag when all are true, so the message is sent once.
            if (Count >= 4)
                ReferenceObject.LoadText.SendMessage("InsertFadeText", "thanks for playing");
        }
    }
}
