/*
 * Swings an object's local rotation around its starting angles, using a sine wave on each axis.
 */
using UnityEngine;

public class TrignometricRotation : MonoBehaviour
{

    public Vector3 AngleLimit;
    public Vector3 RotationFrequency;
    Vector3 FinalRotation;
    Vector3 StartRotation;

    void Start()
    {
        StartRotation = transform.localEulerAngles;
    }

    void Update()
    {
        // The offset is sin(time × frequency) × limit. With limit 30 and frequency 2, the angle
        // moves between start−30 and start+30 over a cycle of pi seconds.
        FinalRotation.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.x) * AngleLimit.x;
        FinalRotation.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.y) * AngleLimit.y;
        FinalRotation.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.z) * AngleLimit.z;

        transform.localEulerAngles = FinalRotation;
    }
}
