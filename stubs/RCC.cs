// Stand-in for the car-controller asset: its settings' steering flags and a camera with a height
// and a mode that ChangeCamera steps through.
using UnityEngine;

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    const int ModeCount = 3;
    public float height = 8;
    public int cameraMode;

    public void ChangeCamera()
    {
        cameraMode = (cameraMode + 1) % ModeCount;
    }
}
