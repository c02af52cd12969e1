/// <summary>
/// 道具使用时间
/// </summary>
[System.Serializable]
public class PropUseTime
{
    public PropName name;
    /// <summary>
    /// 默认持续时间
    /// </summary>
    public float DefaultDurationTime;
    /// <summary>
    /// 当前剩余时间
    /// </summary>
    public float CurrentRemainingTime;
}
