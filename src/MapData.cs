using UnityEngine;
using System.IO;

/// <summary>
/// A level's grid, 20 lines of 148 columns, read with the file readers' rules: a field that is not
/// an integer leaves its cell 0.
/// </summary>
public class MapData
{
    public int[,] CurrentMap = new int[20, 148];

    public MapData(string levelName)
    {
        string[] lines = File.ReadAllLines(Application.dataPath + "/StreamingAssets/" + levelName + ".txt");

        for (int line = 0; line < lines.Length; line++)
        {
            string[] values = lines[line].Split(',');

            for (int column = 0; column < values.Length; column++)
            {
                try
                {
                    CurrentMap[line, column] = System.Convert.ToInt32(values[column]);
                }
                catch (System.FormatException)
                {
                }
            }
        }
    }
}
