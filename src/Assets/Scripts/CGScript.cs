/*
 * Loads the scene at build index 1 when CGEnd is called.
 */
using UnityEngine;

public class CGScript : MonoBehaviour
{
    /// <summary>
    /// CG播放结束
    /// </summary>
    public void CGEnd()
    {
        Application.LoadLevel(1);
    }
}
