/*
 * Creates the background-music object only when none exists, and destroys its own object in that
 * case.
 */
using UnityEngine;

public class CreateCGBGScripts : MonoBehaviour {

    private void Start() {
        if(FindObjectOfType<PlayCGBackGround>() == null) {
            new GameObject("CGBG", typeof(PlayCGBackGround));
            Destroy(this.gameObject);
        }
    }

}
