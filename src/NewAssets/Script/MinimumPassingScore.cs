/*
 * Reads slash-separated heights from config.txt in persistentDataPath, writing a default line
 * first if the file is absent. It sorts the heights from highest to lowest and places one marker
 * prefab at each height. ChangeConfigtxt rewrites the file with ten heights spaced 150 apart, but
 * only when IsSetHeight is set. It changes the file only; markers already placed stay where they
 * are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class MinimumPassingScore : MonoBehaviour {

    public List<GameObject> MinimumPassingScorePrefabs;
    private string path;
    private string[] ScoresHeight;
    private StreamWriter txtWriter;
    private FileInfo txt;
    public GameObject Efc;
    public bool IsSetHeight = false;

    private void Start() {
        path = Application.persistentDataPath + "/config.txt";
        Efc = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.ScoreLineEfc);
        InitConfigFile();
        InitMinimumPassingScore();
    }

    private void InitConfigFile() {
        txt = new FileInfo(path);
        if (!txt.Exists) {
            txtWriter = txt.CreateText();
            txtWriter.WriteLine("1600/1450/1300/1150/1000/850/700/550/400/250");
            txtWriter.Close();
        }

        StreamReader reader = new StreamReader(path);
        // Only the first line of the file is read.
        ScoresHeight = reader.ReadLine().Split('/');
        reader.Close();
    }

    private void InitMinimumPassingScore() { 

        //冒泡排序
         
        for (int i = 1;i < ScoresHeight.Length;i ++) {
            for (int j = 0; j < ScoresHeight.Length - 1; j++) {
                if(int.Parse(ScoresHeight[j]) < int.Parse(ScoresHeight[j + 1])) {
                    string temp = ScoresHeight[j];
                    ScoresHeight[j] = ScoresHeight[j + 1];
                    ScoresHeight[j + 1] = temp;
                }
            }
        }

        

        for (int i = 0; i < ScoresHeight.Length; i++) {
            // Prefab i goes to the i-th highest height, so there must be at least as many prefabs
            // as heights; each keeps its prefab's own rotation.
            Instantiate(MinimumPassingScorePrefabs[i], new Vector3(0.0f, int.Parse(ScoresHeight[i]), 0.0f), 
            MinimumPassingScorePrefabs[i].transform.rotation);
        }
    }

    public void ChangeConfigtxt(int height) {
        if (!IsSetHeight) {
            return;
        }
        // Height 100 gives 100, 250 … 1450, written back reversed so index 0 holds 1450 and index
        // 9 holds 100, keeping the descending order the loader produces. This writes ten entries,
        // so ScoresHeight needs at least ten.
        int[] tempArr = new int[10];
        int temp1 = height;
        for (int i = 0; i < tempArr.Length; i++) {
            tempArr[i] = temp1;
            temp1 += 150;
        }
        for (int i = 0;i < tempArr.Length;i ++) {
            ScoresHeight[(tempArr.Length - 1) - i] = tempArr[i].ToString();
        }
        string writeStr = string.Empty;
        // Joins the entries with "/" into the same format as the default line.
        foreach(string str in ScoresHeight) {
            if (str != ScoresHeight[ScoresHeight.Length - 1])
                writeStr += str + "/";
            else
                writeStr += str;
        }
        // Deletes and recreates the file so the new line replaces the old contents.
        txt.Delete();
        txtWriter = txt.CreateText();
        txtWriter.WriteLine(writeStr);
        txtWriter.Close();
    }

}
