public enum PlayerUserPropStatus { None, UseRocket, UseWing }
public enum ResourceName
{
    /// <summary>
    /// 敌人
    /// </summary>
    Fly_Enemy,
    Bird_Enemy,
    UFO_Enemy,
    Soul_Enemy,

    /// <summary>
    /// 道具
    /// </summary>
    Rocket_Prop,
    Wing_Prop,
    Sweet_Prop,
    Spring_Prop,
    ProtectionCover_Prop,
    Magnet_Prop,
    Lollipop_Prop,

    /// <summary>
    /// 踏板
    /// </summary>
    Fixed_Pedal,
    Move_Pedal,
    Broken_Pedal,
    Stage_Pedal,

    //星星
    Star,

    // 磁铁(与Magnent_Prop区分开，这个代表的是不吸磁铁的星星)
    ExcludeMagnet_Prop,

    AccountEnemyShowEfc,

    BrokenEfc,

    ScoreLineEfc,

    Player_Bullet
}

public enum PedalType
{
    Fixed,
    Move,
    Broken
}

public enum EnemyName
{
    Fly,
    Bird,
    UFO,
}

public enum PropName
{
    Rocket,
    Wing,
    Sweet,
    ProtectionCover,
    Magnet,
    Lollipop,
    ExcludeMagnet,
}

public enum Stage
{
    house,
    sky,
    space
}

public enum InterfaceStage
{
    UserDistinguish,
    NewbieGuide,
    StoryBackGround,
    Loading,
    GameScene,
    BeInjured,
    EatStar,
    SettleAccount,
    CGJellyAI,
    End
}

public enum PropType
{
    Sweet,
    Wing,
    Spring,
    Rocket,
    ProtectionCover,
    None
}
public enum StarMoveStage { None, Magne, Exclude }

/// <summary>
/// 音效名称
/// </summary>
public enum SoundName
{
    CG,
    shoot,

    background_1,
    background_Loop1,
    background_2,
    background_Loop2,
    background_3,
    background_Loop3,
    gameover,
    None,

    fail,
    spring,
    triggerEnemy,
    jump,
    GamePrelude,
    ScoreA,
    ScoreB,
    ScoreC,

    fail1,
    fail2,
    EatProp,
    NewbieGuideBG,
    EatStar,

    DepthFull,
    CloseAccountBG,
    Magnet,

    BreakMinimum,
    AccountInterfaceDuang,
    Wing,
    Rocket1,
    Rocket2,
    StandbyInterfaceBG,
    GradeCount,
    SoulMove
}
public enum WaveStatus { None, Fail, InProgress, Success }

public enum EventEnum
{
    None = 0,

    /// <summary>
    /// 伸出左手时事件
    /// </summary>
    LiftLeftHands,

    /// <summary>
    /// 伸出右手时事件
    /// </summary>
    LiftRightHands,

    /// <summary>
    /// 用户识别了后的回调事件
    /// </summary>
    UserDistinguish,

    /// <summary>
    /// 用户识别后用户掉线后的回调事件
    /// </summary>
    UserLost,

    /// <summary>
    /// 用户距离Kinect过近时需要的事件
    /// </summary>
    ScreenDistance_Near,

    /// <summary>
    /// 用户距离Kinect过远时需要的事件
    /// </summary>
    ScrrenDistance_Far,

    /// <summary>
    /// 人物识别深度图需要执行的事件
    /// </summary>
    CharacterDistinguishDepthMap,

    /// <summary>
    /// 游戏主场景的深度图需要执行的事件
    /// </summary>
    MainGameDepthMap,

    /// <summary>
    /// 用户提伸出别用手进行移动
    /// </summary>
    Move,

    /// <summary>
    /// 吃到棒棒糖时的事件
    /// </summary>
    Sweet,

    /// <summary>
    /// 使用翅膀道具后的事件
    /// </summary>
    Wing,

    /// <summary>
    /// 使用弹簧道具后的事件
    /// </summary>
    Spring,

    /// <summary>
    /// 使用火箭筒后的事件
    /// </summary>
    Rocket,

    /// <summary>
    /// 使用护盾后的事件
    /// </summary>
    ProtectionCover,

    /// <summary>
    /// 加载的场景
    /// </summary>
    LoadScene,

    /// <summary>
    /// 游戏内翅膀计时及冷却的回调
    /// </summary>
    WingBar,

    /// <summary>
    /// 用户进行离开时的事件
    /// </summary>
    UserExit,

    /// <summary>
    /// 退出游戏
    /// </summary>
    QuitGame,

    /// <summary>
    /// 用户离开的二次确认
    /// </summary>
    UserLostCheckUp
}

public enum TypefaceName { EnemyKillNum, Score, Star, WingCountDown, Rank }

public enum HandMoveDerection
{
    Down,
    Up
}
