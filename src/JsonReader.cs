/*
 * String helpers for sudden-event data: one loads a text asset from Resources, and the others
 * split delimited fields into arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
static public class JsonReader
{
    static public string LoadResourceTextfile(string path)
    {
        // Resources.Load takes a path without a file extension, so ".json" is removed first.
        string resourcePath = path.Replace(".json", string.Empty);
        TextAsset target_file = Resources.Load<TextAsset>(resourcePath);
        return target_file.text;
    }
    /// <summary>
    /// Splits entries on '|' and each entry on ','; for example "a,1|b,2" gives {"a","1"} and
    /// {"b","2"}. Returns null for an empty string.
    /// </summary>
    static public List<string[]> ResultReward(string result)
    {
        if (result == string.Empty)
        {
            return null;
        }
        List<string[]> entries = new List<string[]>();
        string[] parts = result.Split('|');
        for(int i=0;i< parts.Length;i++)
        {
            string[] fields = parts[i].Split(',');
            entries.Add(fields);
        }
        return entries;
    }
    /// <summary>
    /// Keeps a null slot for each missing or empty entry so list positions stay aligned with the
    /// input array.
    /// </summary>
    static public List<string[]> SetanswerRequired(string[] result)
    {
       
        List<string[]> keyword = new List<string[]>();
        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] == null || result[i].Equals(string.Empty))
            {

                keyword.Add(null);
                continue;
            }
            string[] split_result = result[i].Split(',');
            keyword.Add(split_result);
        }
        return keyword;
    }

    /// <summary>
    /// Each input string becomes a list of pairs, the first number a reward and the second a
    /// percentage, which is the order SuddenButton reads them in. Example: "3,70|4,30" gives {3,70}
    /// and {4,30}. Entries are trimmed in place, which changes the caller's array, and int.Parse
    /// throws on non-numeric text.
    /// </summary>
    static public List<List<int[]>> SetResultArray(string[] result)
    {
        List<List<int[]>> choiceValue = new List<List<int[]>>(); // choiceValue[번호][실패성공확률,보상수치] [0][][]

        for (int i = 0; i < result.Length; i++)
        {
            result[i] = result[i].Trim();
            string[] value = result[i].Split('|');
            List<int[]> multiChoice = new List<int[]>();
            for (int j = 0; j < value.Length; j++)
            {
                string[] splitValue = value[j].Split(',');
                int reward = int.Parse(splitValue[0]);
                int per = int.Parse(splitValue[1]);
                int[] pair = { reward, per };
                multiChoice.Add(pair);

            }
            choiceValue.Add(multiChoice);
        }
        return choiceValue;
    }

}
