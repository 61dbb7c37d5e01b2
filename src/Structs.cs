/*
 * Two serializable data structs with positional constructors. PlaneArea holds a center Transform
 * with a width and length. AlignTarget pairs a center Transform with a Vector2 of angles, a
 * distance, and Range limits for angle and distance.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct PlaneArea
{

    public Transform center;
    public float width;
    public float length;

    public PlaneArea(Transform center, float width, float length)
    {
        this.center = center;
        this.width = width;
        this.length = length;
    }

}

[System.Serializable]
public struct AlignTarget
{

    public Transform center;
    public Vector2 angles;
    public float distance;
    /// <summary>
    /// Neither the struct nor its constructor clamps angles or distance into these ranges.
    /// </summary>
    public Range angleRange;
    public Range distanceRange;

    public AlignTarget(Transform center, Vector2 angles, float distance, Range angleRange, Range distanceRange)
    {
        this.center = center;
        this.angles = angles;
        this.distance = distance;
        this.angleRange = angleRange;
        this.distanceRange = distanceRange;
    }
}
