/// <summary>
/// Declares callback delegates with no parameters (one returns bool, two return nothing), a prop
/// spawn record, and enums for prop kinds and game screens.
/// </summary>
public delegate bool IsInvokeEvent();

public delegate void StartEvent();

public delegate void UpdateEvent();


public struct DeadCreatePropProperty
{
    public DeadCreatePropType prop;
    public float posX;
}

public enum DeadCreatePropType
{
    None = 0,
    Star,
    AttractMagnet,
    ExcludeMagnet,
    Lollipop,
    Ran,
}

public enum CurrentGameInterface
{
    MainIdleScene,
    CGIdleScene,
    CGIdleIngMainGameScene,
    MainGameScene,
    TheEnd,
    None,
    InitCG
}
