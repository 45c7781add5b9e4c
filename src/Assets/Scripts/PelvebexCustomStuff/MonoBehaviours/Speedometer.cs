/*
 * Measures this transform's velocity every frame from its position change. It also keeps two
 * SmoothDamp-filtered versions, one lightly and one heavily smoothed, all exposed for inspection.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Speedometer : MonoBehaviour
{
    private Vector3 lastPos;
    public Vector3 instantVelocity;
    public float instantSpeed;
    
    [Space]
    public float smoothTime = 1f;
    public Vector3 smoothedVelocity;
    public float smoothedSpeed;
    
    public float superSmoothTime = 5f;
    public Vector3 superSmoothedVelocity;
    public float supersSmoothedSpeed;

    private Vector3 currSpeedChangeVel;
    private Vector3 superCurrSpeedChangeVel;
    
    public bool spamToLog;
    
    public bool execInEditor;
    private void Update()
    {
        // Edit mode is skipped unless execInEditor is set, even though the component runs under
        // ExecuteInEditMode.
        if (!execInEditor)
        {
            if (!Application.isPlaying) return;
        }
        
        Vector3 currentPos = transform.position;
        Vector3 deltaPos = currentPos - lastPos;
        // On the first frame lastPos is still zero, so the first reading is the whole position
        // divided by deltaTime.
        instantVelocity = deltaPos / Time.deltaTime;
        instantSpeed = instantVelocity.magnitude;
        // If a filter's state has become NaN, it is reset to zero so SmoothDamp can recover
        // instead of propagating NaN forever.
        if (float.IsNaN(smoothedVelocity.x) || float.IsNaN(currSpeedChangeVel.x))
        {
            smoothedVelocity = Vector3.zero;
            currSpeedChangeVel = Vector3.zero;
        }
        if (float.IsNaN(superCurrSpeedChangeVel.x) || float.IsNaN(superCurrSpeedChangeVel.x))
        {
            superSmoothedVelocity= Vector3.zero;
            superCurrSpeedChangeVel = Vector3.zero;
        }
        // smoothTime is roughly how long, in seconds, the filtered value takes to catch up with
        // the instant velocity, so a value of 1 lags far less than the 5-second super-smoothed
        // one.
        smoothedVelocity = Vector3.SmoothDamp(smoothedVelocity, instantVelocity, ref currSpeedChangeVel, smoothTime);
        smoothedSpeed = smoothedVelocity.magnitude;
        superSmoothedVelocity = Vector3.SmoothDamp(superSmoothedVelocity, instantVelocity, ref superCurrSpeedChangeVel, superSmoothTime);
        supersSmoothedSpeed = superSmoothedVelocity.magnitude;
        if (spamToLog)
        {
            Debug.Log(name + " speed:" + smoothedSpeed);
        }
        // This must be stored last so the next frame's delta is measured from this frame.
        lastPos = currentPos;
    }
    
}
