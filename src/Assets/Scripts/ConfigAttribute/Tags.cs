/// <summary>
/// Defines tag string constants so that tag comparisons share one spelling. Each value must match a
/// tag defined in the Unity project for those comparisons to succeed.
/// </summary>
public class Tags
{
    public const string Player = "Player";
    public const string Pedal = "Pedal";
    public const string Enemy = "Enemy";
    public const string PlanBar = "PlanBar";
    public const string StagePedal = "StagePedal";
    public const string DiePedal = "DiePedal";
    public const string PedalTrigger = "PedalTrigger";
    public const string Prop = "Prop";
    public const string EnemyBullet = "EnemyBullet";
    public const string PlayerBullet = "PlayerBullet";
}
