using DG.Tweening;
using UnityEngine;

public class Fixed_Pedal : F_Pedal_Status
{
    // Start is called before the first frame update
    void Start()
    {
        PedalName = "Fixed";
    }

    public override void SpecialFunction()
    {
        base.SpecialFunction();
    }

}
