/*
 * Serializable value struct that carries a mouse button index plus pointer and wheel sensitivity
 * factors, all set together by its constructor.
 */
using UnityEngine;

[System.Serializable]
public struct MouseSettings
{
    public int mouseButtonID;
    public float pointerSensitivity;
    public float wheelSensitivity;
    public MouseSettings(int mouseButtonID, float pointerSensitivity, float wheelSensitivity)
    {
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity;
        this.wheelSensitivity = wheelSensitivity;
    }
}
