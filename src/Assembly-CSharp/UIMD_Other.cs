/*
 * Finds the score, star, prop and die elements under the canvas during Init. It slides the left
 * module away and then moves the die panel into place when the player dies. It also swaps the
 * sweet icon and its grey copy by a prop id.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class UIMD_Other : UIBase
{
    [HideInInspector]
    public Transform ScoreParent;
    [HideInInspector]
    public Transform StarParent;
    [HideInInspector]
    public GameObject PropParent;
    [HideInInspector]
    public UnityEngine.UI.Image SweetUI;
    [HideInInspector]
    public UnityEngine.UI.Image SweetGrayUI;
    [HideInInspector]
    public Transform LollipopMultiple;
    [HideInInspector]
    public GameObject Die;

    public List<Sprite> SweetsUI;
    public List<Sprite> SweetGreysUI;

    public override void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        base.Init(UpdateFrame, IsRunning);
        ScoreParent = my_Transform.FindChild("Canvas/RightModule/Height/Score");
        StarParent = my_Transform.FindChild("Canvas/RightModule/Star/StarScore");
        PropParent = my_Transform.FindChild("Canvas/LeftModule/Live/LiveProp").gameObject;
        Die = my_Transform.FindChild("Canvas/LeftModule/Die").gameObject;
        LollipopMultiple = Die.transform.FindChild("LollipopMultiple");
        SweetUI = PropParent.transform.FindChild("Sweet").GetComponent<UnityEngine.UI.Image>();
        // The grey sweet image must be the first child of the sweet image.
        SweetGrayUI = SweetUI.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();

    }

    public void PlayerDieLeftUIPosMove()
    {
        // Moves the live module to world x −100 over half a second, and only afterwards brings the
        // die panel to its parent's local origin.
        PropParent.transform.parent.DOMoveX(-100, 0.5f).OnComplete(() =>
        {
            Die.transform.DOLocalMove(Vector3.zero, 0.5f);
        });
    }

    public void SetSweetUIShow(int id)
    {
        // The id is 1-based, so id 1 uses element 0. Both lists need matching order and at least
        // id entries, or the indexer throws.
        SweetUI.sprite = SweetsUI[id - 1];
        SweetGrayUI.sprite = SweetGreysUI[id-1];
    }
}
