/*
 * Plays the end-of-game results screen as one timed coroutine. Panels pop in with bounce tweens,
 * then the total score rolls up in stages: height, stars, then each enemy kind that has a kill
 * count above zero. The final sum is stored, a grade sprite and sound are chosen by threshold, and
 * the rank may be shown before the interface stage moves on and the game-end callback runs. Init
 * must run before the coroutine, because the coroutine searches CloseAnAccount for its child
 * objects. SetAccountScore drives two linear tweens at once, one for the running total and one for
 * the stage's own counter, and redraws both through the type manager on every update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class UIMD_CloseAnAccount : UIBase
{

    //结算界面所有部分的同意父物体
    [HideInInspector]
    public Transform CloseAnAccount;
    /// <summary>
    /// Searched by sprite name "S", "A", "B" or "C" when the grade is shown; if no sprite has that
    /// name, Find returns null and the grade image gets no sprite.
    /// </summary>
    public List<Sprite> GradeType;

    [HideInInspector]
    public Transform FlyEnemyKillNum;
    [HideInInspector]
    public Transform BirdEnemyKillNum;
    [HideInInspector]
    public Transform UFOEnemyKillNum;
    /// <summary>
    /// The base call comes first so my_Transform is set before the child lookups below; if a path
    /// is missing, FindChild returns null and reading .transform throws.
    /// </summary>
    public override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);
        this.CloseAnAccount = my_Transform;
        FlyEnemyKillNum = this.my_Transform.FindChild("KillerEnemyBG/FlyEnemy/KillerNumber").transform;
        BirdEnemyKillNum = this.my_Transform.FindChild("KillerEnemyBG/BirdEnemy/KillerNumber").transform;
        UFOEnemyKillNum = this.my_Transform.FindChild("KillerEnemyBG/UFOEnemy/KillerNumber").transform;
    }
    /// <summary>
    /// 结算界面分数动态增加到最后显示界面
    /// </summary>
    public IEnumerator SetCloseAnAccountTotalScoreShow()
    {


        // This tween is not awaited, so the Die object slides to x -550 over one second while the
        // panels below start appearing.
        DOTween.To(() => { return StaticManager.Instance.UIManager_Instance._UIMD_Other.Die.transform.localPosition; }
        , p => { StaticManager.Instance.UIManager_Instance._UIMD_Other.Die.transform.localPosition = p; },
        new Vector3(-550, 0, 0), 1);

        //默认开始结算函数
        Transform typeBestNumber = CloseAnAccount.FindChild("TypeBestNumber");
        Transform KillerEnemyBestNumber = CloseAnAccount.FindChild("KillerEnemyBestNumber");
        //结算界面结算类型父子控件
        Transform KillerEnemyBG = CloseAnAccount.FindChild("KillerEnemyBG");

        Transform flyNumTrans = KillerEnemyBG.FindChild("FlyEnemy/KillerNumber");
        Transform birdNumTrans = KillerEnemyBG.FindChild("BirdEnemy/KillerNumber");
        Transform ufoNumTrans = KillerEnemyBG.FindChild("UFOEnemy/KillerNumber");

        Transform totalScore = CloseAnAccount.FindChild("TotalScore");
        RectTransform typeBestNumberRect = typeBestNumber.GetComponent<RectTransform>();
        RectTransform totalScoreRect = totalScore.GetComponent<RectTransform>();

        // score is the running total, and total holds the value the current stage starts counting
        // from.
        int score = 0;
        int total = 0;

        StaticManager.Instance.UIManager_Instance.SetUICameraRenderMode(RenderMode.ScreenSpaceCamera);
        //取得结算界面BGM
        StartCoroutine(StaticManager.Instance.SoundManager_Instance.StopAppointSoundAndPlaySound(SoundName.gameover, SoundName.CloseAccountBG));
        //播放结算界面弹出声音
        AudioSource.PlayClipAtPoint(StaticManager.Instance.SoundManager_Instance.GetSound(SoundName.AccountInterfaceDuang), Camera.main.transform.position);
        // Each wait is shorter than the tween before it (1s, then 0.4, 0.3 and 0.2 against 0.5s
        // tweens), so the later panels start while earlier ones are still bouncing.
        CloseAnAccount.FindChild("AccountBG").DOScale(Vector3.one, 1).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(1f);
        typeBestNumber.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.4f);
        totalScore.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.3f);
        KillerEnemyBestNumber.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.2f);

        //设置分数对象基础影响数值
        StaticManager.Instance.TypeManager_Instance.SetTypeface(
            TypefaceName.EnemyKillNum,
            flyNumTrans,
            StaticManager.Instance.GameMainData_Instance.KillFlyEnemyNum
            );

        StaticManager.Instance.TypeManager_Instance.SetTypeface(
            TypefaceName.EnemyKillNum,
            birdNumTrans,
            StaticManager.Instance.GameMainData_Instance.KillBirdEnemyNum
            );
        StaticManager.Instance.TypeManager_Instance.SetTypeface(
            TypefaceName.EnemyKillNum,
            ufoNumTrans,
            StaticManager.Instance.GameMainData_Instance.KillUFOEnemyNum
            );
        // The kill texts already show their full counts here; each enemy stage below then counts
        // its number down to 0 while the total counts up.
        KillerEnemyBG.DOScale(Vector3.one * 0.8f, 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.5f);
        // Worked example: a height of 120 gives 1200; this stage counts the total from 0 to 1200
        // while the ScoreParent counter runs from 120 down to 0 over 2 seconds.
        score = StaticManager.Instance.GameMainData_Instance.CurrentPlayerMoveHeight * 10;
        SetAccountScore(totalScore,
            StaticManager.Instance.UIManager_Instance._UIMD_Other.ScoreParent,
            total,
            score,
            StaticManager.Instance.GameMainData_Instance.CurrentPlayerMoveHeight,
            0,
            TypefaceName.Score,
            2);

        // Each 2.5 second wait outlasts the 2 second tweens, so one stage finishes before the next
        // starts from the updated total.
        yield return new WaitForSeconds(2.5f);
        total = score;
        // Each star is worth 5 points; continuing the example, 30 stars raise 1200 to 1350.
        score = score + (StaticManager.Instance.GameMainData_Instance.EatStarNumber * 5);
        SetAccountScore(totalScore,
            StaticManager.Instance.UIManager_Instance._UIMD_Other.StarParent,
            total,
            score,
            StaticManager.Instance.GameMainData_Instance.EatStarNumber,
            0,
            TypefaceName.Star,
            2);

        yield return new WaitForSeconds(2.5f);
        GameObject enemyEfc = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.AccountEnemyShowEfc);
        // Each enemy stage runs only when its count is above zero, so a skipped kind adds no
        // points, no effect and no delay. Per kill, fly is worth 1000, bird 1500 and UFO 2000; two
        // fly kills would raise 1350 to 3350.
        if (StaticManager.Instance.GameMainData_Instance.KillFlyEnemyNum > 0)
        {
            total = score;
            score = score + StaticManager.Instance.GameMainData_Instance.KillFlyEnemyNum * 1000;
            // An effect copy is spawned at x -1.5, 0 or 1.5 for fly, bird or UFO, keeping the
            // prefab's rotation.
            GameObject.Instantiate(enemyEfc, new Vector3(-1.5f, -1.5f, 6), enemyEfc.transform.rotation);
            SetAccountScore(totalScore,
                flyNumTrans,
              total,
                score,
                StaticManager.Instance.GameMainData_Instance.KillFlyEnemyNum,
            0,
            TypefaceName.EnemyKillNum,
            1.5F);

            yield return new WaitForSeconds(1.5f);
        }
        if (StaticManager.Instance.GameMainData_Instance.KillBirdEnemyNum > 0)
        {
            total = score;
            score = score + StaticManager.Instance.GameMainData_Instance.KillBirdEnemyNum * 1500;
            GameObject.Instantiate(enemyEfc, new Vector3(0, -1.5f, 6), enemyEfc.transform.rotation);
            SetAccountScore(totalScore,
                birdNumTrans,
              total,
                score,
                StaticManager.Instance.GameMainData_Instance.KillBirdEnemyNum,
            0,
            TypefaceName.EnemyKillNum,
            1.5F);

            yield return new WaitForSeconds(1.5f);
        }
        if (StaticManager.Instance.GameMainData_Instance.KillUFOEnemyNum > 0)
        {
            total = score;
            score = score + StaticManager.Instance.GameMainData_Instance.KillUFOEnemyNum * 2000;
            GameObject.Instantiate(enemyEfc, new Vector3(1.5f, -1.5f, 6), enemyEfc.transform.rotation);
            SetAccountScore(totalScore,
                ufoNumTrans,
              total,
                score,
                StaticManager.Instance.GameMainData_Instance.KillUFOEnemyNum,
            0,
            TypefaceName.EnemyKillNum,
            1.5F);
            yield return new WaitForSeconds(1.5f);
        }
        // The final sum is written back to game data, where other code can read it after this
        // screen.
        StaticManager.Instance.GameMainData_Instance.TotalScore = score;
        KillerEnemyBG.DOScale(Vector3.zero, 0.5f);
        KillerEnemyBestNumber.DOScale(Vector3.zero, 0.5f);
        yield return new WaitForSeconds(0.5f);
        // Both rects move over the same half second; the total keeps its x and only drops to y
        // -250.
        DOTween.To(
              () => { return typeBestNumberRect.anchoredPosition; },
              p => { typeBestNumberRect.anchoredPosition = p; },
              new Vector2(-20, -100), 0.5f).SetEase(Ease.OutBounce);

        DOTween.To(
              () => { return totalScoreRect.anchoredPosition; },
              p => { totalScoreRect.anchoredPosition = p; },
              new Vector2(totalScoreRect.anchoredPosition.x, -250), 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(0.5f);
        int drawNum = 1;

        Image grade = CloseAnAccount.transform.FindChild("Grade").GetComponent<Image>();
        // The thresholds use strict greater-than, so exactly 150000 gets grade A and exactly 50000
        // gets C. A reuses the S sound at 0.8 volume.
        if (score > 150000)
        {
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.ScoreA, true);
            grade.sprite = GradeType.Find(p => p.name == "S");
            drawNum = 3;
        }
        else if (score > 100000)
        {
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.ScoreA, 0.8f, true);
            grade.sprite = GradeType.Find(p => p.name == "A");
            drawNum = 3;
        }
        else if (score > 50000)
        {
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.ScoreB, true);
            grade.sprite = GradeType.Find(p => p.name == "B");
            drawNum = 2;
        }
        else
        {
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.ScoreC, true);
            grade.sprite = GradeType.Find(p => p.name == "C");
            drawNum = 1;
        }
        // Resizes the image to the newly chosen sprite, since the four grade sprites may differ in
        // size.
        grade.SetNativeSize();

        grade.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(2);
        // With a nonzero Rank, the grade shrinks away and the rank panel shows that number
        // instead; with Rank 0 the grade stays on screen.
        if (StaticManager.Instance.GameMainData_Instance.Rank != 0)
        {
            grade.transform.DOScale(Vector3.zero, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Transform rank = my_Transform.FindChild("Rank");
            Transform ranking = rank.FindChild("Ranking");
            StaticManager.Instance.TypeManager_Instance.SetTypeface(
                TypefaceName.Rank,
                ranking,
                StaticManager.Instance.GameMainData_Instance.Rank);

            // Every rank except 10 has its text moved to x -25; rank 10 keeps the position set in
            // the scene.
            if (StaticManager.Instance.GameMainData_Instance.Rank != 10)
            {
                ranking.GetComponent<RectTransform>().anchoredPosition = new Vector2(-25, 0);
            }

            rank.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }
        yield return new WaitForSeconds(2f);
        // The End stage is set 2 seconds after the grade or rank appears, and the game-end
        // callback runs 6 seconds after that.
        StaticManager.Instance.UIManager_Instance.SetCurrentInterfaceStage(InterfaceStage.End);
        yield return new WaitForSeconds(6f);
        StaticManager.Instance.Player_Status_Instance.GameEndCallBack();

    }
    /// <summary>
    /// 分数和击杀数滚动增加，并播放计分声音
    /// </summary>
    /// <param name="parent">总分显示对象</param>

    void SetAccountScore(Transform parent, Transform killParent, int fromScore, int toScore, int killFromScore, int killToScore, TypefaceName killTypefaceName, float time)
    {

        RectTransform _RectTransform = parent.GetComponent<RectTransform>();
        // The getter and setter lambdas capture the method's own parameters, so each call counts
        // on its own copies and leaves the caller's values unchanged. On every step the total text
        // is redrawn, and GradeCount is restarted whenever it has stopped, so it keeps sounding
        // for as long as the count runs.
        DOTween.To(
            () => { return fromScore; },
            p => { fromScore = p; },
            toScore, time).SetEase(Ease.Linear).OnUpdate(() =>
            {

                StaticManager.Instance.TypeManager_Instance.SetTypeface(
                            TypefaceName.Score,
                            parent,
                             fromScore);

                if (!StaticManager.Instance.SoundManager_Instance.IsPlaying(SoundName.GradeCount))
                {
                    StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.GradeCount, false);
                }
            });

        // This tween runs alongside the total for the same time, using the stage's own typeface;
        // the callers pass 0 as the target, so the counter runs down.
        DOTween.To(
              () => { return killFromScore; },
              p => { killFromScore = p; },
              killToScore,
              time).SetEase(Ease.Linear).OnUpdate(() =>
              {

                  StaticManager.Instance.TypeManager_Instance.SetTypeface(
                              killTypefaceName,
                              killParent,
                               killFromScore);

              });
    }
}
