/*
 * Loads prop layouts from StarMap.csv, then spawns pooled stars and random power-ups row by row as
 * the player descends, and recycles them later. Start fetches the prefabs, fills the weighted pick
 * list and waits for the CSV before parsing it into dic. CreateStar relies on dic having been
 * filled by Start: it picks a random layout, walks its rows, and picks a new layout each time the
 * current one runs out. Every spawned object is tracked in starObj, which ClearStar empties
 * entirely and RemoveStar trims to objects near or below the player.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeadCreateStar : MonoBehaviour {

    private GameObject Star;
    private GameObject Lollipop;
    private GameObject AttractMagnet;
    private GameObject ExcludeMagnet;
    private ReadCSV Map;
    public List<GameObject> starObj = new List<GameObject>();

    /// <summary>
    /// Outer key is the first index of MapData (one layout), inner key is the row index within that
    /// layout, and the list holds that row's props in CSV order.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<DeadCreatePropProperty>>> dic = new Dictionary<int, Dictionary<int, List<DeadCreatePropProperty>>>();
    private Dictionary<int, List<DeadCreatePropProperty>> CurrentMap = new Dictionary<int, List<DeadCreatePropProperty>>();
    /// <summary>
    /// Weighted bag for Ran cells: each entry is one equal-chance ticket, so duplicates set the
    /// odds.
    /// </summary>
    private List<DeadCreatePropType> ran = new List<DeadCreatePropType>(); 

    private IEnumerator Start() {

        Star = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Star);
        AttractMagnet = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Magnet_Prop);
        Lollipop = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Lollipop_Prop);
        ExcludeMagnet = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.ExcludeMagnet_Prop);

        // 30 + 30 + 40 gives 100 tickets, so a Ran cell yields an attract magnet 30%, an exclude
        // magnet 30% and a lollipop 40% of the time.
        SetRan(30, 30, 40);

        Map = new ReadCSV("StarMap.csv");
        StartCoroutine(Map.WWWLoad());
        // Polls once per frame until the CSV reports it has loaded.
        while (!Map.IsLoadSucceed) {
            yield return null;
        }
        for (int i = 0; i < Map.MapData.Count; i++) {
            for (int j = 0; j < Map.MapData[i].Count; j++) {
                for (int z = 0; z < Map.MapData[i][j].Count; z++) {

                    if (!dic.ContainsKey(i)) {
                        dic.Add(i, new Dictionary<int, List<DeadCreatePropProperty>>());
                    }

                    if (!dic[i].ContainsKey(j)) {
                        dic[i].Add(j, new List<DeadCreatePropProperty>());
                    }

                    DeadCreatePropProperty propPerty = new DeadCreatePropProperty();

                    // Each cell is "posX_PropType", so "1.5_Star" gives posX 1.5 and prop Star.
                    // InvariantCulture keeps the decimal point fixed whatever the device locale,
                    // and Enum.Parse throws on a name that is not a DeadCreatePropType.
                    string[] strs = Map.MapData[i][j][z].Split('_');

                    propPerty.posX = float.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture);

                    propPerty.prop = (DeadCreatePropType)Enum.Parse(typeof(DeadCreatePropType), strs[1]);

                    dic[i][j].Add(propPerty);
                }
            }
        }
    }

    private void SetRan(int AttractMagnet,int ExcludeMagnet,int Lollipop) {

        for(int i = 0;i < AttractMagnet;i ++) {
            ran.Add(DeadCreatePropType.AttractMagnet);
        }
        for (int i = 0; i < ExcludeMagnet; i++) {
            ran.Add(DeadCreatePropType.ExcludeMagnet);
        }
        for (int i = 0; i < Lollipop; i++) {
            ran.Add(DeadCreatePropType.Lollipop);
        }
    }

    public IEnumerator CreateStar(float createNumber) {

        // curTimeFlag is checked before it is incremented, so the frame yield fires on the 12th
        // object, then every 12th after that, spreading large rows over several frames.
        int timeFlag = 10,curTimeFlag = 0;

        SetMap();

        int count = 0;

        // i is the world y of the row, counting down from createNumber truncated minus one to 4;
        // createNumber 20.9 gives rows at y 19 down to 4, 16 rows in all.
        for (int i = (int)createNumber - 1; i >= 4; i--) {

            // Holds this row back while the truncated player y is more than 15 above it, so rows
            // appear only once the player has come within 15 units.
            while ((i) + 15 < (int)StaticManager.Instance.PlayerSystem.transform.position.y) {

                yield return null;

            }

            for (int j = 0; j < CurrentMap[count].Count; j++) {

                DeadCreatePropProperty property = CurrentMap[count][j];

                DeadCreatePropType propType = property.prop;

                DeadCreatePropType ranProp = DeadCreatePropType.None;

                // A None entry ends the row, and any entries after it in the list are skipped.
                if(propType == DeadCreatePropType.None) {
                    break;
                }

                GameObject go = null;

                if (propType == DeadCreatePropType.Star) {

                    go = Star;

                } else if (propType == DeadCreatePropType.Ran) {

                    ranProp = ran[UnityEngine.Random.Range(0, ran.Count)];

                    if(ranProp == DeadCreatePropType.Lollipop) {

                        go = Lollipop;

                    } else if(ranProp == DeadCreatePropType.AttractMagnet) {

                        go = AttractMagnet;

                    } else if(ranProp == DeadCreatePropType.ExcludeMagnet) {

                        go = ExcludeMagnet;

                    }
                }

                // The callback given to the pool grows the object to full scale over 0.3 s and
                // re-enables its collider, which StarFun disables on pickup.
                GameObject createObj = StaticManager.Instance.GameObjectPool_Instance.Create(go.name, go, 
                    new Vector3(CurrentMap[count][j].posX, i, 0), Quaternion.identity, p => {
                        p.transform.DOScale(Vector3.one, 0.3f);
                        p.GetComponent<Collider>().enabled = true;
                    });

                createObj.transform.parent = StaticManager.Instance.PedalCreateAndRecycle_Instance.pool.transform;

                // The pool can return an object that is already tracked, so it is added only once.
                if (!starObj.Contains(createObj)) {
                    starObj.Add(createObj);
                }

                if(curTimeFlag++ > timeFlag) {
                    curTimeFlag = 0;
                    yield return null;
                }

            }

            count ++;

            // When the layout's rows are used up, a new random layout is chosen and reading
            // restarts at its first row.
            if(count >= CurrentMap.Count) {
                SetMap();
                count = 0;
            }

            // Yields one frame per row, even if the row was empty.
            yield return null;
        }
    }

    private void SetMap() {
        // Random.Range with ints excludes the upper bound, so keys 0 to dic.Count − 1 are chosen;
        // this matches dic only because Start adds its keys as 0, 1, 2….
        CurrentMap = dic[UnityEngine.Random.Range(0, dic.Count)];
    }

    /// <summary>
    /// Shrinks every tracked object over 0.2 s, waits that long, then recycles them all and empties
    /// the list.
    /// </summary>
    public IEnumerator ClearStar() {
        for (int i = starObj.Count - 1; i >= 0; i--) {

            starObj[i].transform.DOScale(Vector3.zero, 0.2f);
        }

        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < starObj.Count; i++) {

            StaticManager.Instance.GameObjectPool_Instance.recycle(starObj[i]);

        }

        starObj.Clear();

    }

    public void RemoveStar() {
        for (int i = 0; i < starObj.Count; i++) {
            // Recycles objects more than 10 units above the player and restores their scale. The
            // i-- keeps the loop from skipping the element that shifts into the removed slot.
            if (starObj[i].transform.position.y > StaticManager.Instance.PlayerSystem.transform.position.y + 10.0f) {

                StaticManager.Instance.GameObjectPool_Instance.recycle(starObj[i]);
                starObj[i].transform.localScale = Vector3.one;
                starObj.Remove(starObj[i]);
                i--;

            }
        }
    }

}
