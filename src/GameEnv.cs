using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// The master data, read from tab-separated text assets: a header line, then one row a line,
/// keyed by its first column. An empty cell is left out of its row.
/// </summary>
public static class GameEnv
{
    public static Hash masterUnits = Load("master/units");
    public static Hash masterAchievement = Load("master/achievements");

    private static Hash Load(string path)
    {
        Hash table = new Hash();
        string[] lines = ((TextAsset)Resources.Load(path)).text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string[] columns = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split('\t');
            Hash row = new Hash();
            for (int c = 0; c < cells.Length && c < columns.Length; c++)
            {
                int number;
                if (cells[c] != "")
                {
                    row[columns[c]] = int.TryParse(cells[c], out number) ? (object)number : cells[c];
                }
            }
            table[cells[0]] = row;
        }
        return table;
    }
}
