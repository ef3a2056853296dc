// Stand-in for the Realistic Car Controller package (not rebuilt, no driving): the camera's target car,
// the car's front-left wheel and the steering settings.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public RCC_WheelCollider FrontLeftWheelCollider;
}

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelCollider wheelCollider => GetComponent<WheelCollider>();
}

public class RCC_Settings
{
    static RCC_Settings instance;

    public static RCC_Settings Instance => instance ?? (instance = new RCC_Settings());

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}
