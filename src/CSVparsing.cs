using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads a comma-separated table from Resources. The first line gives the keys in order; every
/// non-empty line after it becomes one row. A cell is kept as an int where it parses as one, else
/// a float, else its trimmed text, so "3" unboxes as int, "0.5" as float and "TRUE" stays text.
/// The tables write decimals with a dot, so numbers are read the same whatever the device language.
/// </summary>
public class CSVparsing
{
    public static List<Dictionary<string, object>> Read(string path)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        TextAsset data = Resources.Load<TextAsset>(path);

        string[] lines = data.text.Split('\n');
        string[] keys = lines[0].Split(',');

        for (int i = 1; i < lines.Length; i++)
        {
            // Blank lines, such as the one after the last line break, give no row.
            if (lines[i].Trim() == string.Empty)
                continue;

            string[] values = lines[i].Split(',');
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < keys.Length && j < values.Length; j++)
            {
                string value = values[j].Trim();
                object cell = value;
                int n;
                float f;
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                {
                    cell = n;
                }
                else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                {
                    cell = f;
                }
                entry[keys[j].Trim()] = cell;
            }
            list.Add(entry);
        }
        return list;
    }
}
