// Stand-in for the car physics package's controller (not rebuilt): whether the player may drive.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
}
