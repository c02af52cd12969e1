/*
 * Plays editor games to their end and checks what the last death brings: the star shower, the
 * score and grade on the settlement screen, the saved rank lines, and the return to standby with
 * the score reset. Each of these games forces the death through Game.LoseTheLastLife. One test
 * instead boots under a comma-decimal culture with a written star map, to check that star and
 * pedal coordinates read the same there.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests
{
    [Fact]
    public void J12_TheLastLifeEndsInAStarShowerASettlementAndTheStandbyScreen()
    {
        Game.PlayInEditor();
        Game.Climb(15);
        Assert.True(Game.Player.position.y > 20);
        GameMainData data = Game.Data;
        Game.Run(0, "0 key Space 0.5");
        Spawn.Enemy(Game.Player.position + Vector3.up * 8);
        Game.Run(0.4f);
        // Read after shooting at the enemy above and before the death, so the score check below
        // counts exactly these kills.
        int kills = data.KillFlyEnemyNum;
        Game.LoseTheLastLife();
        Game.RunUntil(() => Game.FindAll<StarFun>().Length > 0, 3);
        Assert.NotEmpty(Game.FindAll<StarFun>());
        Assert.True(Game.Playing(SoundName.gameover));
        Game.M.Player_Controller_Instance.PlayerPosX = 0;
        Game.RunUntil(() => Game.M.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.End, 60);

        Assert.True(data.EatStarNumber > 0, "stars caught in the fall");
        // The total is height times 10, plus 5 per star, plus 1000 per kill; height 30, 4 stars
        // and one kill give 300 + 20 + 1000 = 1320.
        Assert.Equal(data.CurrentPlayerMoveHeight * 10 + data.EatStarNumber * 5 + kills * 1000, data.TotalScore);
        Assert.Equal("C", Game.M.UIManager_Instance._UIMD_CloseAnAccount.transform.Find("Grade").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Game.RunUntil(() => StaticManager.CurrentGame == CurrentGameInterface.MainIdleScene, 15);
        Game.Run(1);
        Assert.Equal(CurrentGameInterface.MainIdleScene, StaticManager.CurrentGame);
        Assert.Equal(InterfaceStage.UserDistinguish, Game.M.UIManager_Instance.CurrentInterfaceStage);
        Assert.Equal(0, Game.Data.TotalScore);
        Assert.True(Game.Playing(SoundName.StandbyInterfaceBG));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TheStarMapAndThePedalMapAreReadAlikeWhereTheDecimalSeparatorIsAComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so parsing by the current culture would not
        // read "-1.5" as minus one and a half; the finally block restores the culture for later
        // tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Game.Boot();
            string assets = Directory.CreateDirectory(Path.Combine(Game.Folder, "StreamingAssets")).FullName;
            File.Copy(Path.Combine(Application.streamingAssetsPath, "Map.CSV"), Path.Combine(assets, "Map.CSV"));
            File.WriteAllText(Path.Combine(assets, "StarMap.csv"), "-1.5_Star,2.5_Star,0_None\r");
            Application.streamingAssetsPath = assets;
            Game.Run(1);
            DeadCreateStar shower = Game.M.DeadCreateStar_Instance;
            shower.StartCoroutine(shower.CreateStar(6));
            Game.Run(0.5f);
            // Six calls are expected to place four stars, cycling through the map's two star
            // columns in order.
            Assert.Equal(new[] { -1.5f, 2.5f, -1.5f, 2.5f }, shower.starObj.Select(s => s.transform.position.x));
            // The pedal map from Map.CSV must also read under this culture, with every x within
            // ±4.5.
            Assert.All(Game.M.ReadTxTConfig_Instance.areaNumberCreate.SelectMany(a => a.createConfig).SelectMany(r => r.posConfig),
                p => Assert.InRange(p.PosX, -4.5f, 4.5f));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void AHighScoreIsGradedS()
    {
        Game.PlayInEditor();
        Game.Data.CurrentPlayerMoveHeight = 15001;
        Game.LoseTheLastLife();
        Game.RunUntil(() => Game.M.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.End, 60);
        // 15001 × 10 = 150010 with no stars or kills, and this score must earn grade S where the
        // earlier game earned C.
        Assert.Equal(150010, Game.Data.TotalScore);
        Assert.Equal("S", Game.M.UIManager_Instance._UIMD_CloseAnAccount.transform.Find("Grade").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void J13_CrossingARankLineRanksTheGameAndMovesTheLinesFromTheDeathHeight()
    {
        Game.PlayInEditor();
        for (int i = 0; i < 4; i++)
        {
            Spawn.At(ResourceName.Rocket_Prop, Game.Player.position);
            Game.Run(2.5f);
        }
        Assert.True(Game.Player.position.y > 250, "rocket to " + Game.Player.position.y);
        // Four rocket rides carry the jelly above 250 and past the rank lines, for rank 10 with
        // nine line markers still present.
        Assert.Equal(10, Game.Data.Rank);
        Assert.NotEmpty(Game.M.GameObjectPool_Instance.dic["ScoreLineEfc"]);
        Assert.Equal(9, Game.FindAll<MinimumPassingScoreRam>().Length);
        Game.RunUntil(() => Game.Data.usePropStatus == PlayerUserPropStatus.None, 5);
        float death = Game.LoseTheLastLife();
        Game.RunUntil(() => Game.M.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.End, 90);
        // config.txt holds the rank lines as integers separated by slashes.
        int[] lines = File.ReadAllText(Path.Combine(Game.Folder, "config.txt")).Trim().Split('/').Select(int.Parse).ToArray();
        Assert.Equal(10, lines.Length);
        // Lines are saved 150 apart, the last at the death height and the first 1350 above it; a
        // death at 300 gives 1650, 1500, …, 300.
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(death + 150 * (9 - i), lines[i], 1f));
        Assert.Equal(Vector3.one, Game.M.UIManager_Instance._UIMD_CloseAnAccount.transform.Find("Rank").localScale);

        // the next game's lines stand where the last one saved them
        Game.RunUntil(() => StaticManager.CurrentGame == CurrentGameInterface.MainIdleScene, 15);
        Game.Run(1);
        // The file lists the highest line first, so reversed it must match the next game's line
        // heights in ascending order.
        Assert.Equal(lines.Reverse(), Game.FindAll<MinimumPassingScoreRam>().Select(r => (int)r.transform.position.y).OrderBy(y => y));
    }
}
