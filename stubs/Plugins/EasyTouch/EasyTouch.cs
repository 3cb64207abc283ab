// Stands in for the EasyTouch plug-in: the touch events (raised by a test, nothing reads a screen) and the gesture they carry
using UnityEngine;

public class Gesture
{
    public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchHandler(Gesture gesture);

    public static TouchHandler On_TouchStart, On_TouchDown, On_TouchUp;
}
