using UnityEngine;
/// <summary>
/// 有效停放点
/// </summary>
public class TrueParkingPoint : ParkingPointBase
{
    // Use this for initialization
    void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        base.Start();
    }
    // Update is called once per frame
    void Update()
    {
        if (this.isActive)
        {
            // Both detector cubes must each have been occupied longer than stopTime before the
            // position checks run.
            if (cube01.time > this.stopTime && cube02.time > this.stopTime)
            {
                if (Mathf.Abs(CarParkGameRule.instanse.userCar.transform.InverseTransformPoint(mTransform.position).x) < offset_x)
                {
                    // Euler angles wrap at 360, so a difference below 20 or above 340 means the
                    // headings are within 20 degrees either way.
                    float temp = Mathf.Abs(mTransform.eulerAngles.y - cube02.hitObject.transform.eulerAngles.y);
                    if (temp < 20 || temp > 340)
                    {
                        // Cleared first so the belt can be started only once from this point.
                        isActive = false;
                        TransmissionControl.GetInstance().StartTransmit();
                    }
                }
            }
        }
    }
}
