/*
 * Runs a loading-screen slideshow: two pooled Images take the first two sprites, then each round
 * fades and slides the front image down while the next fades and slides into place. The outgoing
 * image is reset to the top, given the next queued sprite and put back at the pool's end.
 * needShowBGList is consumed and needs at least two sprites, and pool needs at least two Images.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LoadingBGShow : MonoBehaviour
{
    /// <summary>
    /// 需要显示的背景列表
    /// </summary>
    public List<Sprite> needShowBGList;
    /// <summary>
    /// 池子，用来存放背景
    /// </summary>
    public List<Image> pool;

    Vector2 defaultPos = new Vector2(0, 1073);
    float LoadingOneTime = 0.75f;
    /// <summary>
    /// 缓冲动画
    /// </summary>
    /// <returns>The bg show ie.</returns>
    public IEnumerator LoadingBGShowIE()
    {
        //在遍历之前先把需要显示的两张先放到池子中 为了遍历好过渡
        pool[0].sprite = needShowBGList[0];
        needShowBGList.RemoveAt(0);
        pool[1].sprite = needShowBGList[0];
        needShowBGList.RemoveAt(0);
        //初始背景总数量
        int bgNum = needShowBGList.Count + 1;
        while (bgNum > 0)
        {
            //等待全部显示完毕
            yield return new WaitForSeconds(LoadingOneTime);
            Image show = pool[0];
            pool.RemoveAt(0);
            show.DOFade(0, 1f);
            show.rectTransform.DOAnchorPosY(-1073, 1).OnComplete(() =>
            {
                show.rectTransform.anchoredPosition = defaultPos;
                if (needShowBGList.Count > 0)
                {
                    show.sprite = needShowBGList[0];
                    needShowBGList.RemoveAt(0);
                }
                // Added back once its 1 s slide finishes, which is before the next round reads the
                // pool, since rounds start 1.85 s apart.
                pool.Add(show);
            });

            Image show2 = pool[0];
            show2.DOFade(1, 1);
            show2.rectTransform.DOAnchorPosY(0, 1);
            bgNum--;
            yield return new WaitForSeconds(LoadingOneTime+0.1f+0.25f);
        }
    }

}
