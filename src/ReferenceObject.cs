/*
 * Static lookup of scene objects found by name or tag, plus game-wide progress flags and counters.
 * Awakes must run after a scene loads and before these fields are read. On StageSelect it fills
 * the map entries and load text, and on any other scene the player, camera and UI objects. Fields
 * from the other branch keep their old values, and flags and counters persist across loads.
 */
using UnityEngine;

public class ReferenceObject : MonoBehaviour
{
    public static GameObject Player;
    public static GameObject Camera;
    public static GameObject HealthBarColor;
    public static GameObject GAMEOVER;
    public static GameObject GAMECLEAR;
    public static GameObject ControlPanel;
    public static GameObject HideUIPanel;
    public static GameObject LookObj;
    public static GameObject RETURNButton;


    //StageSelect
    public static GameObject map_01;
    public static GameObject map_02;
    public static GameObject map_01_Panel;
    public static GameObject map_02_Panel;
    public static GameObject map_03;
    
    public static GameObject LoadText;

    /// <summary>
    /// Index 0 starts true, so the first entry is open from the beginning; MapManager tests indices
    /// 0 to 2 and counts all four.
    /// </summary>
    public static bool[] MapProgress = { true, false, false, false};

    /// <summary>
    /// Player increments these on death and per damage; nothing here resets them.
    /// </summary>
    public static int DeathCount=0 ;
    public static int DamageCount=0;

    public static void Awakes()
    {
        if (Application.loadedLevelName != "StageSelect")
        {
            Player = GameObject.Find("PlayerSubstance");

            // Tries the MainCamera tag first, then the names "Main Camera" and "MainCamera"; if
            // all fail, Camera stays null and only a log line notes it.
            Camera = GameObject.FindWithTag("MainCamera");
            if (Camera == null)
            {
                Camera = GameObject.Find("Main Camera");
                if (Camera == null)
                {
                    Camera = GameObject.Find("MainCamera");
                }
                if (Camera == null)
                {
                    Debug.Log("null");
                }
            }

            HealthBarColor = GameObject.Find("HealthBarColor");
            GAMEOVER = GameObject.Find("GAMEOVER");
            GAMECLEAR = GameObject.Find("GAMECLEAR");
            ControlPanel = GameObject.Find("ControlPanel");
            HideUIPanel = GameObject.Find("HideUIPanel");
            LookObj = GameObject.Find("RotateLockAt");
            RETURNButton = GameObject.Find("RETURNButton");
            GetReturnButton();

        }
        else
        {
            map_01 = GameObject.Find("map_01");
            map_01_Panel = GameObject.Find("map_01_Panel");
            map_02 = GameObject.Find("map_02");
            map_02_Panel = GameObject.Find("map_02_Panel");
            map_03 = GameObject.Find("map_03");

            LoadText = GameObject.Find("LoadText");

        }
    }

    public static void GetReturnButton()
    {
        RETURNButton = GameObject.Find("RETURNButton");
    }

}
