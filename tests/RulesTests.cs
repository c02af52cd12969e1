/*
 * Unit tests for the game rules, run against a simulated engine. Each test either resets the
 * engine or boots the whole game, then advances frames by hand and checks the result. Engine.Reset
 * gives a bare scene for testing single components. Game.Boot followed by Game.Run loads the full
 * game, so its managers can be reached through Game.M.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Advances the engine by the given number of frames; a count of zero or less does nothing.
    /// </summary>
    static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

    [Fact]
    public void ThePoolReusesAnInactiveInstanceAndClearsAfterItsWait()
    {
        Engine.Reset();
        var pool = new GameObject("Pool").AddComponent<GameObjectPool>();
        GameObject prefab = Engine.Prefab("Prefabs/Other/Star", go => go.AddComponent<BoxCollider>());
        GameObject first = pool.Create("Star", prefab, Vector3.one, Quaternion.identity);
        GameObject second = pool.Create("Star", prefab, Vector3.zero, Quaternion.identity);
        Assert.NotSame(first, second);
        pool.recycle(first);
        // The recycled instance is handed back instead of a new one being made, and Create moves
        // it to the requested position.
        Assert.Same(first, pool.Create("Star", prefab, Vector3.up, Quaternion.identity));
        Assert.Equal(Vector3.up, first.transform.position);

        // The checks bracket when each instance is destroyed: first is destroyed after frame 178
        // and by frame 181, second after frame 181 and by frame 185. The pool's list for the key
        // is empty by frame 189. The comparisons use Unity's null equality, which treats a
        // destroyed object as null.
        pool.StartCoroutine(pool.ClearPool("Star"));
        Frames(178);
        Assert.True(first != null && second != null);
        Frames(3);
        Assert.True(first == null && second != null);
        Frames(4);
        Assert.True(second == null);
        Frames(4);
        Assert.Empty(pool.dic["Star"]);
    }

    [Fact]
    public void TheSpringsTransformMoveGoesDownAtTheDownwardSpeed()
    {
        Engine.Reset();
        var spring = new GameObject("Jelly").AddComponent<PhysicsSpring>();
        spring.SetDefaultMoveSpeed(30);
        Engine.Frame();
        spring.TransMove(false);
        // Expects a drop of 10 units times the frame's deltaTime, compared to four decimal places.
        Assert.Equal(-10 * Time.deltaTime, spring.transform.position.y, 4);
    }

    class CountingPanel : UIBase
    {
        public int Count;
        public override void Init(int UpdateFrame = 1, bool IsRunning = true)
        {
            base.Init(UpdateFrame, IsRunning);
            // Each call of UpdateFunction increments Count, which makes the update rate visible to
            // the test.
            UpdateFunction += () => Count++;
        }
    }

    [Fact]
    public void APanelUpdatesEveryUpdateFrameFramesWhileRunning()
    {
        Engine.Reset();
        var panel = new GameObject("Panel").AddComponent<CountingPanel>();
        // With an update interval of 5, twenty frames give four updates. Once IsRunning is false,
        // twenty more frames give none.
        panel.Init(5);
        for (int i = 0; i < 20; i++) { Engine.Frame(); panel.UpdateInvokeing(); }
        Assert.Equal(4, panel.Count);
        panel.IsRunning = false;
        for (int i = 0; i < 20; i++) { Engine.Frame(); panel.UpdateInvokeing(); }
        Assert.Equal(4, panel.Count);
    }

    [Fact]
    public void TheMapAreaComesFromTheHeightAndEveryRowHoldsTheJelly()
    {
        Game.Boot();
        Game.Run(1);
        PedalCreateAndRecycle pedals = Game.M.PedalCreateAndRecycle_Instance;
        // Each tuple is a best height and the inclusive range that CurrentMapNumber must fall in
        // after SetMapBox. For example, height 300 must give a map number from 2 to 4.
        foreach (var (height, least, most) in new[] { (0, 0, 0), (130, 1, 1), (300, 2, 4), (650, 5, 5), (1000, 6, 9), (2000, 10, 19) })
        {
            pedals.CurrentPedalBestHeight = height;
            pedals.SetMapBox();
            Assert.InRange(pedals.CurrentMapNumber, least, most);
        }
        // Every row of every area config must hold at least one pedal that is not Broken.
        Assert.All(Game.M.ReadTxTConfig_Instance.areaNumberCreate.SelectMany(a => a.createConfig),
            row => Assert.Contains(row.posConfig, p => p.Pedal != PedalType.Broken));
    }

    [Fact]
    public void NumbersAreDrawnUnitsFirstWithTheirFont()
    {
        Game.Boot();
        Game.Run(1);
        Transform score = Game.M.UIManager_Instance._UIMD_Other.ScoreParent;
        Game.M.TypeManager_Instance.SetTypeface(TypefaceName.Score, score, 305);
        Image[] digits = Enumerable.Range(0, score.childCount).Select(i => score.GetChild(i).GetComponent<Image>()).ToArray();
        // The number 305 is drawn units digit first, so the first three children show 5, 0 and 3,
        // and any further digit images are hidden.
        Assert.Equal(new[] { "Score_5", "Score_0", "Score_3" }, digits.Take(3).Select(d => d.sprite.name));
        Assert.All(digits.Take(3), d => Assert.True(d.gameObject.activeSelf));
        Assert.All(digits.Skip(3), d => Assert.False(d.gameObject.activeSelf));
    }
}
