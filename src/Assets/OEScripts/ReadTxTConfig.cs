/*
 * Loads the level layout from Map.CSV in streaming assets when the component wakes, and builds one
 * AreaNumber per '#'-separated area in areaNumberCreate. The coroutine first reduces each area to
 * cleaned rows of '*'-joined cells. It then turns each of 30 rows per area into a CreateConfig: a
 * list of PosConfig plus a final enemy flag. Readers should wait for IsLoadOK before using the
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReadTxTConfig : MonoBehaviour
{
    /// <summary>
    /// Set only after every area has been parsed; if any parse throws, the coroutine ends and this
    /// stays false.
    /// </summary>
    public bool IsLoadOK;
    public List<AreaNumber> areaNumberCreate = new List<AreaNumber>();
	// Use this for initialization
	void Awake()
    {
        StartCoroutine(ReadAndInitData());
    }
	
    string GetStreamingAssetsPlatFormPath()
    {
        // Builds a jar URL into the assets folder of the Android application package, the form WWW
        // needs to read streaming assets there.
        return "jar:file://" + Application.dataPath + "!/assets/";
    }

    IEnumerator ReadAndInitData()
    {
        WWW www = new WWW(GetStreamingAssetsPlatFormPath() + "Map.CSV");
        yield return www;

        string[] areas = www.text.Split('#');
        Dictionary<int, List<string>> areasData = new Dictionary<int, List<string>>();
        for (int i = 0; i < areas.Length; i++)
        {
            List<string> temp = new List<string>();
            List<string> temp2 = new List<string>();
            string[] map = areas[i].Split('\r');
            for (int j = 0; j < map.Length; j++)
            {
                // Rows of 10 characters or fewer, such as the empty pieces left by splitting on
                // '\r', are dropped.
                if (map[j].Length > 10)
                {
                    temp.Add(map[j]);
                }
            }
            for (int z = 0; z < temp.Count; z++)
            {
                System.Text.StringBuilder temp3 = new System.Text.StringBuilder();
                foreach (string ty in temp[z].Split(','))
                {
                    // Cells of one or two characters are dropped. For example, the row
                    // '1.5_0_0,,true' becomes '1.5_0_0*true' once the trailing '*' is removed.
                    if (ty.Length > 2)
                    {
                        temp3.Append(ty);
                        temp3.Append("*");
                    }
                }
                temp2.Add(temp3.ToString().Remove(temp3.ToString().LastIndexOf('*')));
            }
            areasData.Add(i, temp2);
        }

        int areaNumber = areas.Length;
        for (int i = 0; i < areaNumber; i++)
        {
            areaNumberCreate.Add(new AreaNumber());
            areaNumberCreate[i].createConfig = new List<CreateConfig>();
            // Exactly 30 rows are read per area, so each area needs at least 30 kept rows or
            // areasData[i][j] throws.
            for (int j = 0; j < 30; j++)
            {
                areaNumberCreate[i].createConfig.Add(new CreateConfig());
            }
        }

        for (int i = 0; i < areaNumber; i++)
        {
            for (int j = 0; j < 30; j++)
            {
                string[] data = areasData[i][j].Split('*');
                areaNumberCreate[i].createConfig[j].posConfig = new List<PosConfig>();
                // Every cell but the last is a position; the last is IsCreateEnemy. For
                // '1.5_0_0*true', one PosConfig gets PosX 1.5 and the enemy flag is true.
                for (int a = 0; a < data.Length - 1; a++)
                {
                    areaNumberCreate[i].createConfig[j].posConfig.Add(new PosConfig());
                }
                for (int z = 0; z < data.Length - 1; z++)
                {
                    string[] data2 = data[z].Split('_');
                    // Invariant culture keeps '.' as the decimal separator whatever the device
                    // locale.
                    areaNumberCreate[i].createConfig[j].posConfig[z].PosX = float.Parse(data2[0], System.Globalization.CultureInfo.InvariantCulture);
                    areaNumberCreate[i].createConfig[j].posConfig[z].Pedal = (PedalType)System.Enum.Parse(typeof(PedalType), data2[1]);
                    areaNumberCreate[i].createConfig[j].posConfig[z].Prop = (PropType)System.Enum.Parse(typeof(PropType), data2[2]);
                }
                areaNumberCreate[i].createConfig[j].IsCreateEnemy = bool.Parse(data[data.Length - 1]);
            }
        }
        IsLoadOK = true;
    }
}
[System.Serializable]
public class AreaNumber
{
    public List<CreateConfig> createConfig;
}
[System.Serializable]
public class CreateConfig
{
    public List<PosConfig> posConfig;
    public bool IsCreateEnemy;
}
[System.Serializable]
public class PosConfig
{//平台x轴位置,类型，道具
    /// <summary>
    /// Range only shapes the Inspector slider; values parsed from the file are not clamped.
    /// </summary>
    [Range(-5f,5f)]
    public float PosX;
    public PedalType Pedal;
    public PropType Prop;
}
