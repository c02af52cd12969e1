/*
 * Plays editor games and checks one mechanic per test: climbing and passing a stage, moving and
 * breaking pedals, music by height, shooting, props, springs and magnets, enemies, souls, injury
 * and revival, and the space background. Where a test needs a height quickly it turns off
 * IsInvokeJumpFun and places the jelly by hand. Several tests end by requiring no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void J6_TheJellyClimbsThePedalsOfTheMapAndPassesAStage()
    {
        Game.PlayInEditor();
        PedalCreateAndRecycle pedals = Game.M.PedalCreateAndRecycle_Instance;
        // The map's first pedal stands at (-2, 4).
        Assert.Equal(new Vector3(-2, 4, 0), pedals.PedalObj[0].transform.position);
        // Climbing stops as soon as the second height stage is reached, or after 80 seconds.
        Game.Climb(80, () => Game.Data.CurrentBestHeightStage == 2);

        Assert.Equal(2, Game.Data.CurrentBestHeightStage);
        Assert.True(Game.Data.CurrentPlayerMoveHeight >= 100, "height " + Game.Data.CurrentPlayerMoveHeight);
        // A stage pedal at height 120 must exist that has not yet added its height.
        Assert.Contains(Game.FindAll<Stage_Pedal>(), s => s.transform.position.y == 120 && !s.IsAddStagePedalHeight);
        // Passing the stage must leave two souls and a happy face texture.
        Assert.Equal(2, Game.FindAll<Soul_Enemy>().Length);
        Assert.Equal("Happy", Game.M.Player_Status_Instance.NeedSetFaceObj.GetComponent<Renderer>().material.mainTexture.name);
        // No pedal is left more than 16 below the jelly, and the death pedal trails at least 12
        // below it.
        Assert.All(pedals.PedalObj, p => Assert.True(p.transform.position.y + 16 >= Game.Player.position.y));
        Assert.True(Game.M.DeathPedalMove_Instance.transform.position.y <= Game.Player.position.y - 12);
        Game.Run(1);
        // The camera stands 4 above the jelly but no lower than 126; a jelly at 130 gives 134, and
        // one at 110 gives 126.
        Assert.Equal(System.Math.Max(Game.Player.position.y + 4, 126), Camera.main.transform.position.y, 0.3f);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void PedalsMoveTurnAndBreak()
    {
        Game.PlayInEditor();
        PedalCreateAndRecycle pedals = Game.M.PedalCreateAndRecycle_Instance;
        // Made at x 4.9 with the flag set, the pedal must clear the flag and come back below 5
        // within 0.2 seconds.
        GameObject move = pedals.Create(pedals.Pedal.Find(p => p.name == "Move_Pedal"), 4.9f);
        move.GetComponent<Move_Pedal>().IsLeftOrRightMove = true;
        Game.Run(0.2f);
        Assert.False(move.GetComponent<Move_Pedal>().IsLeftOrRightMove);
        Assert.True(move.transform.position.x < 5);

        // A fixed pedal 2.2 to the left stands in its path; the loop counts frames in which the
        // moving pedal stays still before it turns, and 15 to 20 such frames are expected.
        pedals.Create(pedals.Pedal.Find(p => p.name == "Fixed_Pedal"), move.transform.position.x - 2.2f);
        int still = 0;
        for (int i = 0; i < 60 && !move.GetComponent<Move_Pedal>().IsLeftOrRightMove; i++)
        {
            float x = move.transform.position.x;
            Game.Run(1f / 60);
            still += x == move.transform.position.x ? 1 : 0;
        }
        Assert.True(move.GetComponent<Move_Pedal>().IsLeftOrRightMove, "turned at the other pedal");
        Assert.InRange(still, 15, 20);

        GameObject broken = pedals.Create(pedals.Pedal.Find(p => p.name == "Broken_Pedal"), Game.Player.position.x);
        // Placed 2 below the jelly, the broken pedal must vanish within 3 seconds, leave the pedal
        // list and put a break effect in the pool.
        broken.transform.position = Game.Player.position + Vector3.down * 2;
        Game.RunUntil(() => !broken.activeSelf, 3);
        Assert.False(broken.activeSelf);
        Assert.DoesNotContain(broken, pedals.PedalObj);
        Assert.NotEmpty(Game.M.GameObjectPool_Instance.dic["BrokenEfc"]);
    }

    [Fact]
    public void TheMusicFollowsTheHeight()
    {
        Game.PlayInEditor();
        Game.Run(1);
        Assert.True(Game.Playing(SoundName.background_1));
        // With jumping off, the jelly stays where it is put: 300 must count as sky with
        // background_2, and 900 as space with background_3.
        Game.M.PlayerSystem.IsInvokeJumpFun = false;
        Game.Player.position = new Vector3(0, 300, 0);
        Game.Run(1.5f);
        Assert.Equal(Stage.sky, Game.M.PlayerSystem.currentStage);
        Assert.True(Game.Playing(SoundName.background_2));
        Game.Player.position = new Vector3(0, 900, 0);
        Game.Run(1.5f);
        Assert.Equal(Stage.space, Game.M.PlayerSystem.currentStage);
        Assert.True(Game.Playing(SoundName.background_3));
    }

    [Fact]
    public void J7_ShootingKillsTheNearestEnemyAtMostOnceA0_3Seconds()
    {
        Game.PlayInEditor();
        GameObject fly = Spawn.Enemy(new Vector3(0, 9.5f, 0));
        // Space is held for 1 second. Each newly seen bullet object counts as a shot, and objects
        // leave the set once inactive, so a reused pooled bullet counts again.
        Game.Run(0, "0 key Space 1");
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        int shots = 0;
        for (int i = 0; i < 60; i++)
        {
            Game.Run(1f / 60);
            foreach (Player_Bullet_Move bullet in Game.FindAll<Player_Bullet_Move>())
                if (seen.Add(bullet.gameObject)) shots++;
            seen.RemoveWhere(b => !b.activeSelf);
        }
        // Over 60 frames, one shot per 0.3 seconds gives 3 or 4 shots, and exactly one enemy dies.
        Assert.InRange(shots, 3, 4);
        Assert.Equal(1, Game.Data.KillFlyEnemyNum);
        Assert.False(fly.activeSelf);
        Game.Run(2);
        Assert.DoesNotContain(Game.FindAll<Player_Bullet_Move>(), b => b.gameObject.activeSelf);
    }

    [Fact]
    public void J8_TouchingPropsGivesTheirPowers()
    {
        Game.PlayInEditor();
        GameMainData data = Game.Data;
        // Spawns the prop on the jelly and requires it to be taken within 0.1 seconds.
        GameObject Eat(ResourceName prop)
        {
            GameObject made = Spawn.At(prop, Game.Player.position);
            Game.Run(0.1f);
            Assert.False(made.activeSelf);
            return made;
        }
        Eat(ResourceName.Sweet_Prop);
        // The multiple lies from 2 to 9 and picks sprite SweetsUI[multiple - 1]; a multiple of 3
        // shows SweetsUI[2].
        Assert.InRange(data.SweetMultiple, 2, 9);
        Assert.Equal(Game.M.UIManager_Instance._UIMD_Other.SweetsUI[data.SweetMultiple - 1], Game.M.UIManager_Instance._UIMD_Other.SweetUI.sprite);
        Assert.True(data.sweet.CurrentRemainingTime > 9);
        int height = data.CurrentPlayerMoveHeight;
        Game.Climb(4, () => data.CurrentPlayerMoveHeight > height);
        // The first height gain after the sweet must add exactly the multiple.
        Assert.Equal(height + data.SweetMultiple, data.CurrentPlayerMoveHeight);

        Eat(ResourceName.ProtectionCover_Prop);
        Assert.True(data.protectionCover.CurrentRemainingTime > 9);
        Assert.True(Game.Player.Find("ProtectionCover").gameObject.activeSelf);

        Eat(ResourceName.Lollipop_Prop);
        int lollipop = data.LollipopMultiple;
        Assert.InRange(lollipop, 2, 9);
        Eat(ResourceName.Magnet_Prop);
        // With the magnet on, a star 4.5 to the side is pulled in and counts as the lollipop
        // multiple.
        GameObject star = Spawn.At(ResourceName.Star, Game.Player.position + new Vector3(4.5f, 0, 0));
        Game.RunUntil(() => data.EatStarNumber > 0, 2);
        Assert.Equal(lollipop, data.EatStarNumber);

        Eat(ResourceName.Wing_Prop);
        Game.Run(0.6f);
        UIMD_WingProgressBar wing = Game.M.UIManager_Instance._UIMD_WingProgressBar;
        Assert.True(wing.IsOpenWingBarCountDown && wing.gameObject.activeSelf);
        Assert.InRange(wing.TimeRemaining, 9, 10);

        float before = Game.Player.position.y;
        Eat(ResourceName.Rocket_Prop);
        Game.Run(1.5f);
        Assert.True(Game.Player.position.y > before + 30, "rocket flight");
        Assert.True(Game.Player.Find("RocketEffect").gameObject.activeSelf);
        // The first prop-time image fills as the rocket's 3 seconds run out; 1.5 seconds left
        // gives 0.5.
        Assert.Equal(1 - data.rocket.CurrentRemainingTime / 3, Game.M.UIManager_Instance._UIMD_PropTimeBar.Prop_Image[0].fillAmount, 1);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ASpringDoublesTheJumpAndAnExcludeMagnetPushesStars()
    {
        Game.PlayInEditor();
        // Waiting for one jump to start and end leaves the jelly at rest before the spring is
        // placed under it at height 1.
        Game.RunUntil(() => Game.M.Player_Controller_Instance.IsUpOrDownMove, 3);
        Game.RunUntil(() => !Game.M.Player_Controller_Instance.IsUpOrDownMove, 3);
        GameObject spring = Spawn.At(ResourceName.Spring_Prop, new Vector3(Game.Player.position.x, 1, 0));
        float top = 0;
        for (int i = 0; i < 240; i++) { Game.Run(1f / 60); top = System.Math.Max(top, Game.Player.position.y); }
        // Across 240 frames the highest point must pass 12, and the spring must be used up.
        Assert.True(top > 12, "spring jump to " + top);
        Assert.False(spring.activeSelf);

        Spawn.At(ResourceName.ExcludeMagnet_Prop, Game.Player.position);
        Game.Run(0.1f);
        Assert.True(Game.Data.ExcludeMagnet.CurrentRemainingTime > 9);
        Game.M.PlayerSystem.IsInvokeJumpFun = false;
        GameObject star = Spawn.At(ResourceName.Star, Game.Player.position + new Vector3(3, 0, 0));
        Game.Run(0.5f);
        // With jumping off, a star 3 away must be pushed beyond 4 within half a second.
        Assert.True(Vector3.Distance(star.transform.position, Game.Player.position) > 4);
    }

    [Fact]
    public void J10_EnemiesComeByHeightPatrolAndInjureUnlessShielded()
    {
        Game.PlayInEditor();
        // The enemy type follows the spawn height: Fly at 200, Bird at 500 and UFO at 900.
        Assert.IsType<Fly_Enemy>(Spawn.Enemy(new Vector3(0, 200, 0)).GetComponent<F_Enemy_Status>());
        Assert.IsType<Bird_Enemy>(Spawn.Enemy(new Vector3(0, 500, 0)).GetComponent<F_Enemy_Status>());
        Assert.Equal(EnemyName.UFO, Spawn.Enemy(new Vector3(0, 900, 0)).GetComponent<F_Enemy_Status>().name);

        PedalCreateAndRecycle pedals = Game.M.PedalCreateAndRecycle_Instance;
        AreaNumber area = Game.M.ReadTxTConfig_Instance.areaNumberCreate.First(a => a.createConfig.Any(r => r.IsCreateEnemy));
        pedals.MapCreateBox = area;
        // Points the pedal maker at the first map row marked to create an enemy, so CreatePedal
        // makes that row; the enemy must sit 2 above its pedal.
        pedals.CurrentMapUseNumber = area.createConfig.FindIndex(r => r.IsCreateEnemy);
        pedals.CreatePedal();
        Vector3 row = pedals.PedalObj.Last().transform.position;
        Assert.Equal(row + Vector3.up * 2, Game.M.EnemyCreateAndRecycle_Instance.EnemyObj.Last().transform.position);

        GameObject fly = Spawn.Enemy(new Vector3(4.9f, 100, 0));
        float least = 5, most = -5;
        // For 10 seconds at 60 frames, an enemy spawned at 4.9 must patrol left past 0 yet stay
        // within ±5.2.
        for (int i = 0; i < 600; i++)
        {
            Game.Run(1f / 60);
            least = System.Math.Min(least, fly.transform.position.x);
            most = System.Math.Max(most, fly.transform.position.x);
        }
        Assert.True(least < 0 && least > -5.2f && most < 5.2f, least + ".." + most);

        // While the cover runs, touching an enemy injures nothing. Once it is at 0 and half a
        // second has passed, a second touch injures and health drops to 2.
        Game.Data.protectionCover.CurrentRemainingTime = 5;
        Spawn.Enemy(Game.Player.position);
        Game.Run(0.2f);
        Assert.False(Game.M.Player_Status_Instance.IsBeInJured);
        Game.Data.protectionCover.CurrentRemainingTime = 0;
        Game.Run(0.5f);
        Spawn.Enemy(Game.Player.position);
        Game.Run(0.2f);
        Assert.True(Game.M.Player_Status_Instance.IsBeInJured);
        Assert.Equal(2, Game.M.Player_Status_Instance.status.CurrentHealth);
    }

    [Fact]
    public void SoulsDriftOnceTheJellyIsAbove()
    {
        Game.PlayInEditor();
        // A soul at 30, above the jelly, stays at -14; one at -5, below it, moves from 14 to about
        // 13 in a second and plays its sound.
        Game.M.EnemyCreateAndRecycle_Instance.CreateSoul(new Vector3(-14, 30, 1));
        GameObject soul = Game.M.EnemyCreateAndRecycle_Instance.EnemyObj.Last();
        Game.Run(1);
        Assert.Equal(-14, soul.transform.position.x);
        Game.M.EnemyCreateAndRecycle_Instance.CreateSoul(new Vector3(14, -5, 1));
        GameObject low = Game.M.EnemyCreateAndRecycle_Instance.EnemyObj.Last();
        Game.Run(1);
        Assert.Equal(13, low.transform.position.x, 0.05f);
        Assert.True(Game.Playing(SoundName.SoulMove));
    }

    [Fact]
    public void J11_AnInjuryCostsALifeAndRevivesThePedalsAtTheStageBase()
    {
        Game.PlayInEditor();
        Game.Climb(8);
        Spawn.At(ResourceName.Sweet_Prop, Game.Player.position);
        Game.Run(0.1f);
        Spawn.Enemy(Game.Player.position);
        float black = 0, speech = 0;
        Game.Run(0.2f);
        Assert.True(Game.M.Player_Status_Instance.IsBeInJured);
        // The injury ends the sweet's time at once.
        Assert.Equal(0, Game.Data.sweet.CurrentRemainingTime);
        // Runs up to 15 seconds of frames while the injury lasts, keeping the peak black-screen
        // alpha and speech-bubble scale.
        for (int i = 0; i < 900 && Game.M.Player_Status_Instance.IsBeInJured; i++)
        {
            Game.Run(1f / 60);
            black = System.Math.Max(black, Game.M.UIManager_Instance.Blacking.color.a);
            speech = System.Math.Max(speech, Game.M.UIManager_Instance._UIMD_JellySpreak.transform.localScale.x);
        }
        Assert.False(Game.M.Player_Status_Instance.IsBeInJured);
        Assert.Equal(2, Game.M.Player_Status_Instance.status.CurrentHealth);
        Transform lives = Game.M.UIManager_Instance._UIMD_Health.transform.Find("TrueColorHealth");
        Assert.Equal(2, Enumerable.Range(0, lives.childCount).Count(i => lives.GetChild(i).gameObject.activeSelf));
        Assert.True(black > 0.99f && speech > 0.99f, black + " " + speech);
        // After revival the lowest pedal is back at 4, the map's first row, and the jelly moves
        // again and can climb past 8.
        Assert.Equal(4, Game.M.PedalCreateAndRecycle_Instance.PedalObj.Min(p => p.transform.position.y));
        Assert.True(Game.M.Player_Controller_Instance.IsMove);
        Game.Climb(10);
        Assert.True(Game.Player.position.y > 8);
    }

    [Fact]
    public void J18_SpaceTilesEvery2049UnitsAndTheFpsIsShown()
    {
        Game.PlayInEditor();
        // The frame counter label must read 60.
        Assert.Equal("60", Game.Find<FPS>().text.text);
        Game.M.PlayerSystem.IsInvokeJumpFun = false;
        Game.Player.position = new Vector3(0, 2200, 0);
        Game.Run(1.1f);
        Transform tiles = Game.Find<SpaceBackGroundLoop>().SpaceParent;
        Assert.Equal(1, tiles.childCount);
        // At 2200 the single space tile sits at 2049, and the camera sits 4 above the jelly at
        // 2204.
        Assert.Equal(2049, tiles.GetChild(0).localPosition.y);
        Assert.Equal(2204, Camera.main.transform.position.y, 0.1f);
    }
}
