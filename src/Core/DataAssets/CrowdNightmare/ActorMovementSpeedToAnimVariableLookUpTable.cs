using UnityEngine;

[CreateAssetMenuAttribute]
public class ActorMovementSpeedToAnimVariableLookUpTable : ScriptableObject
{
    /// <summary>
    /// zero mps = 0
    /// one mps = 1
    /// two mps = 2
    /// </summary>
    public AnimationCurve metersPerSecondToForwardMovementVarCurve;

    public int debugWasGeneratedWith_char_0yu_1th_2sait_3stud_var;



    public float humanoidHumanScaleRecordedAt = 1;
}
