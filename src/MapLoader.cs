/*
 * Builds a stage from a comma-separated grid of integer tile codes. Start points map_Path at a
 * text file named after the current scene, and a reader coroutine parses that file into the static
 * mapField. SetStage then turns each listed code into a prefab instance parented under this
 * object. The standalone, editor and Android readers parse the same way but differ in source and
 * follow-up: the editor one never calls SetStage, and the Android one fetches the file through WWW
 * and logs parse errors. WEBPLAYER_CSVRead takes its grid from MapData instead of a file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class MapLoader : MonoBehaviour
{

    public string map_Path;

    /// <summary>
    /// Tile codes indexed [line, column]; each reader replaces the whole array, and being static it
    /// is shared by every MapLoader.
    /// </summary>
    public static int[,] mapField;

    /// <summary>
    /// Bounds that SetStage loops over; each reader overwrites them with fixed sizes rather than
    /// keeping measured ones.
    /// </summary>
    public static int line_max;
    public static int column_max;

    /// <summary>
    /// Holds only the most recently spawned stage object.
    /// </summary>
    private GameObject _stageObj;

    /// <summary>
    /// Each prefab below is spawned only for its own tile code in SetStage.
    /// </summary>
    [SerializeField]
    public GameObject Obstacle;
    [SerializeField]
    public GameObject GOAL;
    [SerializeField]
    public GameObject Crate;
    [SerializeField]
    public GameObject Gun;
    [SerializeField]
    public GameObject Gun_Bach;
    [SerializeField]
    public GameObject FireBraster;
    [SerializeField]
    public GameObject LaserBeam;
    [SerializeField]
    public GameObject SpeedUpper;
    [SerializeField]
    public GameObject Snowfall;
    [SerializeField]
    public GameObject Rain;
    [SerializeField]
    public GameObject RainStorm;
    [SerializeField]
    public GameObject FogFlow;
    [SerializeField]
    public GameObject Mud;
    [SerializeField]
    public GameObject Spurt;
    [SerializeField]
    public GameObject EternalFlame;
    [SerializeField]
    public GameObject Landmine;
    [SerializeField]
    public GameObject MeteorStorm;
    [SerializeField]
    public GameObject Lava;
    [SerializeField]
    public GameObject MagmaBurst;
    [SerializeField]
    public GameObject FireMist;
    [SerializeField]
    public GameObject FireStream;

    public void Start()
    {
        // Assets are unloaded before and after the load so the new stage starts from a trimmed
        // memory state.
        Resources.UnloadUnusedAssets();

        CheckMapPath_for_NowScene();
        // Started by name; STANDALONE_CSVRead has no yield before its end, so the whole read and
        // SetStage finish inside this call, before the GC.Collect below.
        StartCoroutine("STANDALONE_CSVRead");

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void CheckMapPath_for_NowScene()
    {
        // Example: scene "map_01" gives <dataPath>/StreamingAssets/map_01.txt; the Android reader
        // builds its own jar: URL instead.
        map_Path = Application.dataPath + "/StreamingAssets/" + Application.loadedLevelName + ".txt";
    }

    public void SetStage()//mapFieldに格納された情報よりステージを作る/////
    {
        Vector3 _stageObjPos = new Vector3(0f, 0f, 0f);

        for (int _line = 0; _line < line_max; _line++)//行方向のループをかける
        {
            for (int _column = 0; _column < column_max; _column++)//列方向のループをかける
            {
                // Columns are spaced 10 units along x while lines step 1 unit along y; e.g.
                // mapField[3,5] = 2 puts an Obstacle at (50, 3, 0).
                _stageObjPos.x = _column * 10;
                _stageObjPos.y = _line;

                switch (mapField[_line, _column])
                {
                    // Empty cells only log; code 1 and any code not listed spawn nothing.
                    case 0://Enpty
                        Debug.Log("0");
                        break;
                    case 1:
                        break;
                    case 2://Obstacle
                        InstantiateStageObject(Obstacle, _stageObjPos, Quaternion.identity);
                        break;
                    case 3://GOAL
                        InstantiateStageObject(GOAL, _stageObjPos, Quaternion.identity);
                        break;
                    case 4://Crate
                        InstantiateStageObject(Crate, _stageObjPos, Quaternion.identity);
                        break;

                    case 11://MachineGun 床
                        InstantiateStageObject(Gun, _stageObjPos, Quaternion.Euler(0, 180, 148));
                        break;
                    case 12://MachineGun 

                        InstantiateStageObject(Gun_Bach, _stageObjPos, Quaternion.Euler(0, 180, 148));
                        break;
                    case 13://MachineGun 天井
                        // Ceiling variants spawn at z = 10, and z is reset to 0 right after
                        // because _stageObjPos is reused for every later cell.
                        _stageObjPos.z = 10f;
                        InstantiateStageObject(Gun, _stageObjPos, Quaternion.Euler(90, 100, 148));
                        _stageObjPos.z = 0f;
                        break;
                    case 14://FireBraster 

                        InstantiateStageObject(FireBraster, _stageObjPos, Quaternion.identity);
                        break;
                    case 15://FireBraster 
                        _stageObjPos.z = 10f;
                        InstantiateStageObject(FireBraster, _stageObjPos, Quaternion.Euler(90, 100, 148));
                        _stageObjPos.z = 0f;
                        break;
                    case 16://LaserBeam 
                        
                        // Int Random.Range excludes 360, so each laser gets an x rotation from 0
                        // to 359 degrees, different on each load.
                        InstantiateStageObject(LaserBeam, _stageObjPos, Quaternion.Euler(Random.Range(0, 360), 90, 0));
                        break;
                    case 21://Speed UPer 
                        

                        InstantiateStageObject(SpeedUpper, _stageObjPos, Quaternion.Euler(0, 0, -90));
                        break;
                    case 22://Snowfall 
                        

                        InstantiateStageObject(Snowfall, _stageObjPos, Quaternion.identity);
                        break;

                    case 31://Rain 
                        

                        InstantiateStageObject(Rain, _stageObjPos, Quaternion.identity);
                        break;
                    case 32://RainStorm 
                        

                        InstantiateStageObject(RainStorm, _stageObjPos, Quaternion.identity);
                        break;
                    case 33://FogFlow 
                        

                        InstantiateStageObject(FogFlow, _stageObjPos, Quaternion.identity);
                        break;
                    case 34://Mud  
                        InstantiateStageObject(Mud, _stageObjPos, Quaternion.identity);
                        break;

                    case 39://Spurt Rock
                        InstantiateStageObject(Spurt, _stageObjPos, Quaternion.identity);
                        break;
                    case 41://EternalFlame  
                        InstantiateStageObject(EternalFlame, _stageObjPos, Quaternion.identity);
                        break;
                    case 42://42 Landmine 
                        InstantiateStageObject(Landmine, _stageObjPos, Quaternion.identity);
                        break;

                    case 43://MeteorStorm 
                        InstantiateStageObject(MeteorStorm, _stageObjPos, Quaternion.identity);
                        break;

                    case 44://Lava 
                        InstantiateStageObject(Lava, _stageObjPos, Quaternion.identity);
                        break;
                    case 45://MagmaBurst  
                        _stageObjPos.z = 10f;
                        InstantiateStageObject(MagmaBurst, _stageObjPos, Quaternion.Euler(270, 0, 0));
                        _stageObjPos.z = 0f;
                        break;
                    case 46://FireMist 
                        InstantiateStageObject(FireMist, _stageObjPos, Quaternion.identity);
                        break;

                    case 47://FireStream  
                        InstantiateStageObject(FireStream, _stageObjPos, Quaternion.identity);
                        break;


                    default:
                        break;
                }
            }
        }
    }

    public void InstantiateStageObject(GameObject Obj, Vector3 stageObjPos, Quaternion euler)
    {
        _stageObj = Instantiate(Obj, stageObjPos, euler) as GameObject;
        // Parenting under the loader keeps the whole stage in one hierarchy, so destroying this
        // object also removes the stage.
        _stageObj.transform.parent = gameObject.transform;
    }

    public IEnumerator STANDALONE_CSVRead()
    {
        StreamReader objReader = new StreamReader(map_Path, Encoding.GetEncoding("utf-8"));

        List<string> rawMapField = new List<string>();

        string sLine = string.Empty;

        // Reads until ReadLine returns null at end of file; every line, blank ones included,
        // becomes one grid row.
        while (sLine != null)
        {
            sLine = objReader.ReadLine();
            if (sLine != null)
            {
                rawMapField.Add(sLine);
            }
        }

        objReader.Close();

        // Fills line_max and column_max from the file, but this throws on a file with no lines
        // because it reads row 0.
        LineColumnCount(ref line_max, ref column_max, rawMapField);

        // The grid is sized 20 by 149 whatever was counted; a 21st line or a 150th field throws
        // IndexOutOfRangeException, which this catch does not handle.
        line_max = 20;
        column_max = 149;

        int[,] InData = new int[line_max, column_max];


        int line = 0;
        int column = 0;
        foreach (string sOutput in rawMapField)
        {
            string[] temp_line = sOutput.Split(',');

            foreach (string value in temp_line)
            {
                // A field that isn't an integer (blank, or a trailing comma) throws
                // FormatException and leaves that cell 0, i.e. empty; column still advances, so
                // "2,,3" gives cells 2, 0, 3.
                try{ InData[line, column] = System.Convert.ToInt32(value);}
                catch (System.FormatException){
                }
                column++;
            }
            column = 0;
                
            line++;
        }

        // mapField must be assigned before SetStage, which reads only from it.
        mapField = InData;
        SetStage();
        yield break;
    }

    /// <summary>
    /// Same parse as STANDALONE_CSVRead, but it stops after filling mapField, so nothing is spawned
    /// until SetStage is called.
    /// </summary>
    public IEnumerator EDITOR_CSVRead()
    {
        StreamReader objReader = new StreamReader(map_Path, Encoding.GetEncoding("utf-8"));

        List<string> rawMapField = new List<string>();

        string sLine = string.Empty;

        while (sLine != null)
        {
            sLine = objReader.ReadLine();
            if (sLine != null)
            {
                rawMapField.Add(sLine);
            }
        }

        objReader.Close();

        LineColumnCount(ref line_max, ref column_max, rawMapField);

        line_max = 20;
        column_max = 149;

        int[,] InData = new int[line_max, column_max];


        int line = 0;
        int column = 0;
        foreach (string sOutput in rawMapField)
        {
            string[] temp_line = sOutput.Split(',');

            foreach (string value in temp_line)
            {
                try
                {
                    InData[line, column] = System.Convert.ToInt32(value);
                }
                catch (System.FormatException)
                {
                }
                column++;
            }
            column = 0;

            line++;
        }

        mapField = InData;
        yield break;
    }

    public IEnumerator ANDROID_CSVRead_New()
    {
        string mapFileName = "jar:file://" + Application.dataPath + "!/assets/" + Application.loadedLevelName + ".txt";
        WWW www = new WWW(mapFileName);
        // Waits for the WWW load to finish before its text is read.
        yield return www;
        StringReader objReader = new StringReader(www.text);
        
        List<string> rawMapField = new List<string>();

        string sLine = string.Empty;
        
        while (sLine != null)
        {
            sLine = objReader.ReadLine();
            if (sLine != null)
            {
                rawMapField.Add(sLine);
            }
        }

        objReader.Close();

        // No LineColumnCount here, so an empty file simply yields an all-zero grid.
        line_max = 20;
        column_max = 149;

        int[,] InData = new int[line_max, column_max];


        int line = 0;
        int column = 0;
        foreach (string sOutput in rawMapField)
        {
            string[] temp_line = sOutput.Split(',');

            foreach (string value in temp_line)
            {
                try
                {
                    InData[line, column] = System.Convert.ToInt32(value);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                }
                column++;
            }
            column = 0;

            line++;
        }
        mapField = InData;
        SetStage();
        yield break;
    }

    /// <summary>
    /// Only fills mapField from MapData for the current scene; it spawns nothing and sets
    /// column_max to 148.
    /// </summary>
    public void WEBPLAYER_CSVRead()
    {

        line_max = 20;
        column_max = 148;
        MapData Map = new MapData(Application.loadedLevelName);
        mapField = Map.CurrentMap;
    }



    public void LineColumnCount(ref int line, ref int col, List<string> _rawMap)
    {
        line = _rawMap.Count;
        string _row = _rawMap[0];
        string[] column = _row.Split(',');

        col = column.Length;
    }

}
