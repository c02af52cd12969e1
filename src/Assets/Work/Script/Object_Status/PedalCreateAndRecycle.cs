/*
 * Spawns rows of pedals above the player from layout tables and returns pedals far below to a
 * shared object pool. Start waits for the text config to load and for the UI to reach the Loading
 * stage, then InitPedal builds the first rows. After that, Update turns the player's height into a
 * multiple of PedalIntervalHeight, and MainPool advances one row whenever that value rises. Each
 * row is read from MapCreateBox.createConfig at index CurrentMapUseNumber, placed at
 * CurrentPedalBestHeight, and may carry a prop or an enemy. Stage pedals live in a two-entry
 * queue, and ReviveCreatePedal rebuilds rows from the base of the current stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class PedalCreateAndRecycle : F_Resource_Status
{
    [HideInInspector]
    public List<GameObject> PedalObj = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> Pedal = new List<GameObject>();
    [HideInInspector]
    public GameObject StagePedal;
    /// <summary>
    /// Holds at most two stage pedals, oldest first: CreateStagePedal recycles the head once a
    /// third is added, and ClearStagePedal reorders the survivors by height.
    /// </summary>
    public Queue<GameObject> queStagePedal = new Queue<GameObject>();
    public int InitPedalNumber;
    public int PedalIntervalHeight;
    /// <summary>
    /// Y of the most recently spawned row. CreatePedal raises it by PedalIntervalHeight before
    /// placing anything, and SetMapBox reads it to choose the next layout table.
    /// </summary>
    public int CurrentPedalBestHeight;
    [Range(-10, 10)]
    public float PedalCreateLeftX;
    [Range(-10, 10)]
    public float PedalCreateRightX;
    [HideInInspector]
    public GameObject pool;
    /// <summary>
    /// Highest row height the player has reached; MainPool compares against it so each row is
    /// counted once.
    /// </summary>
    public int CurrentTreadPedalHeight;
    /// <summary>
    /// Rows climbed since the last reset; CreatePedal spawns a stage pedal when this equals
    /// EveryStageNeedPedalNumber minus 7.
    /// </summary>
    public int CurrentAlreadyTreadPedalNumber;
    public int EveryStageHeight;
    public int EveryStageNeedPedalNumber;
    public AreaNumber MapCreateBox;
    /// <summary>
    /// Index of the next row within MapCreateBox.createConfig; at 29 a new table is chosen, so each
    /// table supplies rows 0 through 28.
    /// </summary>
    public int CurrentMapUseNumber;
    /// <summary>
    /// Index into areaNumberCreate of the table in use, set to -1 in Start before any table is
    /// chosen.
    /// </summary>
    public int CurrentMapNumber;
    /// <summary>
    /// Last pedal placed by CreatePedal's loop; the enemy spawn position is taken from it.
    /// </summary>
    GameObject tmpPedal;
    GameObject tmpProp;
    GameObject tempObj;
    /// <summary>
    /// The order matters here: the pool parent and the pedal prefabs are fetched first, SetMapBox
    /// needs the loaded config, and rows are built only once the UI reports the Loading stage.
    /// </summary>
    IEnumerator Start()
    {
        pool = GameObject.FindGameObjectWithTag("Pool");
        SetEveryStageHeight();
        LoadPedals();
        while (StaticManager.Instance.ReadTxTConfig_Instance.IsLoadOK==false)
        {
            yield return null;
        }
        CurrentMapNumber = -1;
        // When StaticManager.CurrentGame is CGIdleScene, no table is chosen here.
        if (StaticManager.CurrentGame!=CurrentGameInterface.CGIdleScene)
        {
            SetMapBox();
        }

        while (StaticManager.Instance.UIManager_Instance.CurrentInterfaceStage!=InterfaceStage.Loading)
        {
            yield return null;
        }
        StartCoroutine(InitPedal());
    }

    private void Update()
    {
        // The height is cut down to a row boundary. For example, with an interval of 3, a player
        // at y 10.7 gives (int)3.56 = 3, and 3 times 3 is 9.
        MainPool((int)(StaticManager.Instance.PlayerSystem.transform.position.y / PedalIntervalHeight) * PedalIntervalHeight);
    }
    /// <summary>
    /// Picks a table index from bands of CurrentPedalBestHeight. The integer Random.Range excludes
    /// its upper bound, so a best height of 300 yields 2, 3 or 4, and 1200 or more yields 10 to 19.
    /// areaNumberCreate therefore needs at least 20 entries.
    /// </summary>
    public void SetMapBox()
    {
        int currentNumber = 0;
        if (CurrentPedalBestHeight < 120)
        {
            currentNumber = 0;
        }
        else if (CurrentPedalBestHeight < 240)
        {
            currentNumber = 1;
        }
        else if (CurrentPedalBestHeight < 600)
        {
            currentNumber = Random.Range(2, 5);
        }
        else if (CurrentPedalBestHeight < 720)
        {
            currentNumber = 5;
        }
        else if (CurrentPedalBestHeight < 1200)
        {
            currentNumber = Random.Range(6, 10);
        }
        else
        {
            currentNumber = Random.Range(10, 20);
        }
        MapCreateBox = StaticManager.Instance.ReadTxTConfig_Instance.areaNumberCreate[currentNumber];
        CurrentMapNumber = currentNumber;
    }

    public void SetEveryStageHeight()
    {
        // Stage height in world units; for example, 30 pedals per stage at an interval of 4 gives
        // 120. CreateStagePedal and ReviveCreatePedal read the result.
        EveryStageHeight = EveryStageNeedPedalNumber * PedalIntervalHeight;
    }
    /// <summary>
    /// CreatePedal later finds these prefabs by name, using the pedal type plus "_Pedal", so the
    /// loaded objects must carry those names.
    /// </summary>
    void LoadPedals()
    {
        Pedal.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Fixed_Pedal));
        Pedal.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Broken_Pedal));
        Pedal.Add(StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Move_Pedal));

        StagePedal = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Stage_Pedal);
    }
    /// <summary>
    /// Does nothing while the player is injured. Only one row is counted per call: a rise from 9 to
    /// 18 with an interval of 3 in one frame sets CurrentTreadPedalHeight to 18 and adds a single
    /// row.
    /// </summary>
    public void MainPool(int currentHeight)
    {
        if (StaticManager.Instance.Player_Status_Instance.IsBeInJured)
        {
            return;
        }
        if (currentHeight > CurrentTreadPedalHeight)
        {
            CurrentTreadPedalHeight = Mathf.CeilToInt(currentHeight);
            CurrentAlreadyTreadPedalNumber += 1;
            AddPedal();
            // Each new row moves the death pedal and reports one interval of height gained.
            StaticManager.Instance.DeathPedalMove_Instance.DeathPedalMovePlayer();
            StartCoroutine(StaticManager.Instance.GameMainData_Instance.SetPlayerCurrentHeight(PedalIntervalHeight));
        }
    }
    /// <summary>
    /// Builds the opening rows one every 0.1 s instead of all in one frame.
    /// </summary>
    public IEnumerator InitPedal()
    {
        for (var i = 0; i < InitPedalNumber; i++)
        {
            CreatePedal();
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Enemies and pedals far below the player are recycled before the new row is spawned above.
    /// </summary>
    public void AddPedal()
    {
        StaticManager.Instance.EnemyCreateAndRecycle_Instance.Recycle();
        Recycle();
        CreatePedal();
    }

    /// <summary>
    /// Raises the spawn height before anything else. When the table is used up, a new one is chosen
    /// and nothing is placed on this call, and a config with no positions also places nothing.
    /// Otherwise each position spawns its pedal, plus an optional prop 1.5 units above it.
    /// </summary>
    public void CreatePedal()
    {
        CurrentPedalBestHeight += PedalIntervalHeight;
        if (CurrentMapUseNumber >= 29)
        {
            SetMapBox();
            CurrentMapUseNumber = 0;
            return;
        }
        CreateConfig cof = MapCreateBox.createConfig[CurrentMapUseNumber];
        if (cof.posConfig == null)
        {
            return;
        }
        for (int i = 0; i < cof.posConfig.Count; i++)
        {
            var info = cof.posConfig[i];
            // The prefab is matched by name; for example, a Pedal value of Move selects
            // Move_Pedal.
            tmpPedal=Create(Pedal.Find(p => p.name == info.Pedal.ToString() + "_Pedal"), info.PosX);
            if (info.Prop != PropType.None)
            {
                tmpProp = StaticManager.Instance.PropCreateRecycle_Instance.Create(info.Prop.ToString() + "_Prop", (tmpPedal.transform.position + Vector3.up * 1.5f));
                // Parenting makes the prop move with a sliding pedal and lets Recycle(GameObject)
                // find it through GetComponentInChildren.
                tmpProp.transform.parent = tmpPedal.transform;
            }
        }
        if (cof.IsCreateEnemy)
        {

            // The enemy appears 2 units above the last pedal placed.
            StaticManager.Instance.EnemyCreateAndRecycle_Instance.RandomCreate(tmpPedal.transform.position + Vector3.up * 2f);
        }
        // An equality test: with EveryStageNeedPedalNumber at 30, it fires while the climbed-row
        // counter is 23.
        if (CurrentAlreadyTreadPedalNumber == EveryStageNeedPedalNumber - 7)
        {
            CreateStagePedal();
        }
        CurrentMapUseNumber += 1;

    }
    /// <summary>
    /// Places a stage pedal at x 0, z -1.5 and y equal to the best stage times EveryStageHeight;
    /// for example, stage 3 at 120 per stage gives y 360.
    /// </summary>
    public void CreateStagePedal()
    {
        int currentHeight = StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage();

        int tmpHeight = currentHeight == 1 ? EveryStageHeight : currentHeight * EveryStageHeight;
        GameObject pedal = StaticManager.Instance.GameObjectPool_Instance.Create(StagePedal.name,StagePedal, new Vector3(0, tmpHeight, -1.5f), StagePedal.transform.rotation);
        pedal.transform.parent = pool.transform;
        // Contains keeps the same object from being queued twice; beyond two entries the oldest is
        // returned to the pool.
        if (!queStagePedal.Contains(pedal))
        {
            queStagePedal.Enqueue(pedal);
        }
        if (queStagePedal.Count > 2)
        {
            StaticManager.Instance.GameObjectPool_Instance.recycle(queStagePedal.Dequeue());
        }
    }
    /// <summary>
    /// Spawns from the pool at the given x and at CurrentPedalBestHeight. It passes a callback that
    /// sets the collider back to non-trigger, undoing what Recycle does. The object is added to
    /// PedalObj only once and parented under pool.
    /// </summary>
    public override GameObject Create(GameObject createObj, float posX)
    {
        tempObj=StaticManager.Instance.GameObjectPool_Instance.Create
           (createObj.name,createObj, new Vector3(posX, CurrentPedalBestHeight, 0), Quaternion.identity,
           
           p=> p.GetComponent<Collider>().isTrigger = false
           );
        if (!PedalObj.Contains(tempObj))
        {
            PedalObj.Add(tempObj);
        }

        tempObj.transform.parent = pool.transform;
        return tempObj;
    }
    /// <summary>
    /// Makes the pedal a trigger so it no longer blocks, returns any child prop through the prop
    /// manager, and removes the pedal from PedalObj before pooling it. Loops over PedalObj must
    /// step their index back after calling this.
    /// </summary>
    public override void Recycle(GameObject obj)
    {
        obj.GetComponent<Collider>().isTrigger = true;
        if (obj.GetComponentInChildren<F_Prop_Status>() != null)
        {
            var pro = obj.GetComponentInChildren<F_Prop_Status>().gameObject;
            StaticManager.Instance.PropCreateRecycle_Instance.PropObj.Remove(pro);
            StaticManager.Instance.PropCreateRecycle_Instance.Recycle(pro);
            

        }
        PedalObj.Remove(obj);
        StaticManager.Instance.GameObjectPool_Instance.recycle(obj);
    }
    /// <summary>
    /// Recycles pedals lying more than three intervals below the player; for example, with an
    /// interval of 3 and the player at y 20, pedals below y 11 are removed. i-- is needed because
    /// the removal shifts the list down.
    /// </summary>
    public override void Recycle()
    {
        for (int i = 0; i < PedalObj.Count; i++)
        {
            if (PedalObj[i].transform.position.y + PedalIntervalHeight * (3) <
                StaticManager.Instance.PlayerSystem.transform.position.y)
            {
                Recycle(PedalObj[i]);
                i--;
            }
        }
    }
    /// <summary>
    /// Restarts rows at the base of the current stage: stage 1 starts at 0 and stage n at (n-1)
    /// times EveryStageHeight, so stage 3 at 120 per stage gives 240. SetMapBox runs after the
    /// heights are reset, so the new table matches that base. InitPedalNumber rows are then built
    /// at once, without InitPedal's delay.
    /// </summary>
    public void ReviveCreatePedal()
    {
        int currentHeight = StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage();
        
        CurrentPedalBestHeight = CurrentTreadPedalHeight = currentHeight == 1 ? 0:((currentHeight-1) * EveryStageHeight);
        CurrentAlreadyTreadPedalNumber = 0;
        

        StaticManager.Instance.PlayerSystem.CurrentMoveDownSpeed = StaticManager.Instance.PlayerSystem.DefaultMoveDownAndUpSpeed / 3;
        ClearStagePedal();
        SetMapBox();
        CurrentMapUseNumber = 0;
        for (var i = 0; i < InitPedalNumber; i++)
        {
            CreatePedal();
        }

        StaticManager.Instance.Player_Controller_Instance.PlayerPosX = 0;
        StaticManager.Instance.DeathPedalMove_Instance.DeathPedalMovePlayer();
        // Flags every active Stage_Pedal in the scene, not only the ones in queStagePedal.
        foreach (var stagePedal in FindObjectsOfType<Stage_Pedal>())
        {
            stagePedal.IsCreateSoul = true;
        }
    }
    /// <summary>
    /// Turns each tracked pedal into a trigger, recycles its prop and shrinks it over one second.
    /// It then pools each pedal, restores the 1, 1, 0.3 scale used for reuse, and empties both
    /// PedalObj and the prop list.
    /// </summary>
    public IEnumerator ClearPedal()
    {
        for (int i = 0; i < PedalObj.Count; i++)
        {

            PedalObj[i].GetComponent<Collider>().isTrigger = true;
            if (PedalObj[i].GetComponentInChildren<F_Prop_Status>() != null)
            {
                var recycleProp = PedalObj[i].GetComponentInChildren<F_Prop_Status>().gameObject;
                StaticManager.Instance.PropCreateRecycle_Instance.PropObj.Remove(recycleProp);
                StaticManager.Instance.PropCreateRecycle_Instance.Recycle(recycleProp);
            }
            PedalObj[i].transform.DOScale(Vector3.zero, 1f);
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < PedalObj.Count; i++)
        {
            StaticManager.Instance.GameObjectPool_Instance.recycle(PedalObj[i]);
            PedalObj[i].transform.localScale = new Vector3(1, 1, 0.3f);
        }

        PedalObj.Clear();
        StaticManager.Instance.PropCreateRecycle_Instance.PropObj.Clear();
        yield return null;
    }
    /// <summary>
    /// Keeps up to two queued stage pedals whose IsAddStagePedalHeight is false and pools the rest.
    /// It then refills the queue with the lower pedal first, so CreateStagePedal recycles that one
    /// first.
    /// </summary>
    public void ClearStagePedal()
    {
        GameObject stagePedalObj1 = null;
        GameObject stagePedalObj2 = null;
        foreach (GameObject p in queStagePedal)
        {
            if (p.GetComponent<Stage_Pedal>().IsAddStagePedalHeight == false)
            {
           
                if (stagePedalObj1 == null)
                {
                    stagePedalObj1 = p.gameObject;
                }
                else
                {
                    stagePedalObj2 = p.gameObject;
                }
            }
            else
            {
                StaticManager.Instance.GameObjectPool_Instance.recycle(p);
            }
        }

        queStagePedal.Clear();
        if (stagePedalObj1 != null && stagePedalObj2 != null)
        {
            if (stagePedalObj1.transform.position.y > stagePedalObj2.transform.position.y)
            {
                queStagePedal.Enqueue(stagePedalObj2);
                queStagePedal.Enqueue(stagePedalObj1);
            }
            else
            {
                queStagePedal.Enqueue(stagePedalObj1);
                queStagePedal.Enqueue(stagePedalObj2);
            }

            return;
        }
        if (stagePedalObj1!=null)
        {
            queStagePedal.Enqueue(stagePedalObj1);
        }
        return;
    
    }

    /// <summary>
    /// The pool names come from nameof, so they match the class names of the three regular pedal
    /// types; stage pedals are not cleared here.
    /// </summary>
    public override void Destroy()
    {
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool(nameof(Fixed_Pedal)));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool(nameof(Move_Pedal)));
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool(nameof(Broken_Pedal)));
    }
}
