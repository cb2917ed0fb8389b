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
        if (this.isActive && IsParked())
        {
            // Cleared first so the belt can be started only once from this point.
            isActive = false;
            TransmissionControl.GetInstance().StartTransmit();
        }
    }
}
