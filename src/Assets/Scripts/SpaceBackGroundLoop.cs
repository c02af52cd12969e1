/*
 * Extends a stacked space backdrop upward as the player climbs: a coroutine checks once per second
 * and adds a tile under a child parent whenever the player nears the top of the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceBackGroundLoop : MonoBehaviour {

    [HideInInspector]
    public Transform SpaceParent;
    [HideInInspector]
    public GameObject Space;

    public float CurrentHeight = 0.0f;


	// Use this for initialization
	void Start () {

        SpaceParent = transform.FindChild("SceneBG/SpaceBackGround");
        Space = Resources.Load<GameObject>("Prefabs/Other/SpaceBackGround");
        CurrentHeight = 0.0f;
        StartCoroutine(SpaceBGExp());
    }

    private IEnumerator SpaceBGExp() {
        while (true) {

            if (StaticManager.Instance.PlayerSystem != null) {
                // At a stacked height of 0 this fires once player y passes 2180; the tile goes at
                // 2049 and the next threshold becomes 4229. No more than one tile is added per
                // check.
                if (StaticManager.Instance.PlayerSystem.transform.position.y + 120.0f > 2300.0f + CurrentHeight) {
                    GameObject go = Instantiate(Space);
                    go.transform.SetParent(SpaceParent);
                    CurrentHeight += 2049.0f;
                    go.transform.localPosition = new Vector3(0, CurrentHeight, 0);
                    go.transform.localEulerAngles = Vector3.zero;
                }
            }

            yield return new WaitForSeconds(1.0f);

        }
    }

}
