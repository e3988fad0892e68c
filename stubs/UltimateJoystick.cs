// Stand-in for the Ultimate Joystick package: an on-screen joystick found by its name, whose axis
// the host sets as a touch would; 0 when there is none or it is hidden.
using System;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
    public string joystickName;
    public Vector2 axis;

    private static Vector2 Axis(string joystickName)
    {
        var joystick = Array.Find(FindObjectsOfType<UltimateJoystick>(), j => j.joystickName == joystickName);
        return joystick ? joystick.axis : Vector2.zero;
    }

    public static float GetHorizontalAxis(string joystickName)
    {
        return Axis(joystickName).x;
    }

    public static float GetVerticalAxis(string joystickName)
    {
        return Axis(joystickName).y;
    }
}
