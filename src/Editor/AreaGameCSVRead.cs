/*
 * Loads a CSV text from the Android streaming-assets folder and sorts its cells into MapData by
 * area and row. WWWLoad must run as a coroutine. IsLoadSucceed becomes true only when the load
 * ends with no download error, so MapData should not be read before that.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ReadCSV
{
    /// <summary>
    /// CSV文件路径
    /// </summary>
    public string path;
    public bool IsLoadSucceed;
    /// <summary>
    /// 地图资源难度
    /// </summary>
    public Dictionary<int, Dictionary<int, List<string>>> MapData = new Dictionary<int, Dictionary<int, List<string>>>();

    public ReadCSV(string url)
    {
        path = url;
    }

    /// <summary>
    /// CSV文件只能使用WWW异步读取
    /// </summary>
    /// <returns></returns>
    public IEnumerator WWWLoad()
    {
        WWW www = new WWW(GetStreamingAssetsPlatFormPath() + path);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }


        // '#' separates areas and '\r' separates lines; i is the area index, and z counts only the
        // lines that pass the length filter.
        string[] areas = www.text.Split('#');
        for (int i = 0; i < areas.Length; i++)
        {
            List<string> temp = new List<string>();
            string[] map = areas[i].Split('\r');
            for (int j = 0; j < map.Length; j++)
            {
                // Lines of 10 characters or fewer are dropped, as are cells of 2 or fewer, e.g. a
                // kept line "Tree,Rock,,X" stores only Tree and Rock; an area or row with no
                // stored cell gets no key.
                if (map[j].Length > 10)
                {
                    temp.Add(map[j]);
                }
            }
            for (int z = 0; z < temp.Count; z++)
            {
                foreach (var t in temp[z].Split(','))
                {
                    if (t.Length > 2)
                    {
                        if (!MapData.ContainsKey(i))
                        {
                            MapData.Add(i, new Dictionary<int, List<string>>());
                        }
                        if (!MapData[i].ContainsKey(z))
                        {
                            MapData[i].Add(z, new List<string>());
                        }
                        MapData[i][z].Add(t);
                    }
                }
            }
        }
        IsLoadSucceed = true;
    }

    private string GetStreamingAssetsPlatFormPath()
    {
        // Builds a path inside the assets folder of the Android APK.
        return "jar:file://" + Application.dataPath + "!/assets/";
    }
}
