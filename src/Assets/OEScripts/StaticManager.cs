/*
 * Holds static game state and caches references to the main scene components behind a lazily
 * created singleton that survives scene loads. Instance creates a new StaticManager object on
 * first access, and Awake marks it as persistent. Init must be called once the target components
 * exist in the scene, because it fills every reference by a type search. Update forces a full
 * garbage collection on a fixed frame interval, and ReleaseStatic puts the static scene state back
 * to its idle values.
 */
using UnityEngine;

public class StaticManager : MonoBehaviour
{
    //CG场序列
    public static int CurrentCGLoopNum;
    //当前场景
    public static CurrentGameInterface CurrentGame;
    /// <summary>
    /// 用户是否从主界面进来
    /// </summary>
    public static bool IsUserEnterGame=true;

    public SoundManager SoundManager_Instance;
    public EventManager EventManager_Instance;
    public GameObjectPool GameObjectPool_Instance;
    public ResourcesManager ResourcesManager_Instance;
    public ReadTxTConfig ReadTxTConfig_Instance;
    public UIManager UIManager_Instance;
    public EnemyCreateAndRecycle EnemyCreateAndRecycle_Instance;
    public DeadCreateStar DeadCreateStar_Instance;
    public DeathPedalMove DeathPedalMove_Instance;
    public MinimumPassingScore MinimumPassingScore_Instance;
    public PedalCreateAndRecycle PedalCreateAndRecycle_Instance;
    public PropCreateRecycle PropCreateRecycle_Instance;
    public Player_Controller Player_Controller_Instance;
    public PlayerSystem PlayerSystem;
    public Player_Status Player_Status_Instance;
    public Player_PropCloth Player_PropCloth_Instance;
    public GameMainData GameMainData_Instance;
    public TypeManager TypeManager_Instance;
    public CameraMove CameraMove_Instance;

    /// <summary>
    /// Unity's overloaded null check also treats a destroyed instance as null, so Instance would
    /// build a replacement in that case.
    /// </summary>
    static StaticManager instance;
    public static StaticManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Creating the GameObject with the component type attaches StaticManager at once,
                // so its Awake runs and marks it persistent before the reference is taken.
                GameObject obj = new GameObject("StaticManager", typeof(StaticManager));
                instance = obj.GetComponent<StaticManager>();
            }
            return instance;
        }
    }
    void Awake()
    {
        // Without this, a scene change would destroy the manager, and the next Instance access
        // would create a fresh one whose references are all empty.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// FindObjectOfType returns null when no active object of that type exists, so any missing
    /// component leaves its field null. References to objects destroyed by a scene load also read
    /// as null until Init is called again.
    /// </summary>
    public void Init()
    {
        SoundManager_Instance = FindObjectOfType<SoundManager>();
        EventManager_Instance = FindObjectOfType<EventManager>();
        GameObjectPool_Instance = FindObjectOfType<GameObjectPool>();
        ResourcesManager_Instance = FindObjectOfType<ResourcesManager>();
        ReadTxTConfig_Instance = FindObjectOfType<ReadTxTConfig>();
        UIManager_Instance = FindObjectOfType<UIManager>();
        EnemyCreateAndRecycle_Instance = FindObjectOfType<EnemyCreateAndRecycle>();
        DeadCreateStar_Instance = FindObjectOfType<DeadCreateStar>();
        DeathPedalMove_Instance = FindObjectOfType<DeathPedalMove>();
        MinimumPassingScore_Instance = FindObjectOfType<MinimumPassingScore>();
        PedalCreateAndRecycle_Instance = FindObjectOfType<PedalCreateAndRecycle>();
        PropCreateRecycle_Instance = FindObjectOfType<PropCreateRecycle>();
        Player_Controller_Instance = FindObjectOfType<Player_Controller>();
        PlayerSystem = FindObjectOfType<PlayerSystem>();
        Player_Status_Instance = FindObjectOfType<Player_Status>();
        Player_PropCloth_Instance = FindObjectOfType<Player_PropCloth>();
        GameMainData_Instance = FindObjectOfType<GameMainData>();
        TypeManager_Instance = FindObjectOfType<TypeManager>();
        CameraMove_Instance = FindObjectOfType<CameraMove>();
    }

    void Update()
    {
        // The modulo fires once every 300 frames, which is about every five seconds at 60 frames
        // per second.
        if (Time.frameCount % 300 == 0)
        {
            System.GC.Collect();
        }
    }

    /// <summary>
    /// 释放静态数据
    /// </summary>
    public void ReleaseStatic()
    {
        // Only these two statics are reset here; IsUserEnterGame keeps its current value.
        CurrentGame = CurrentGameInterface.MainIdleScene;
        CurrentCGLoopNum = 0;
    }
}
