// Stand-ins for the car-controller asset (RCC_Settings, RCC_CarControllerV3, RCC_Camera) and the
// minimap asset (bl_MiniMapItem): plain holders of what src/ sets; nothing drives or draws here.
using UnityEngine;

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useSteeringWheelForSteering, useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public static class bl_MiniMapItem
{
    public static Transform MyTarget;
}
