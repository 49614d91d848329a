using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the places of a row of spawned items.
/// </summary>
public static class ItemSpawnerHelper
{
    /// <summary>
    /// Linear: a straight row along the road. Arc: the same row raised to the path of a jump made
    /// at the role's speed and gravity, landing at the row's end.
    /// </summary>
    public enum AlignMode
    {
        Linear,
        Arc,
    }

    /// <summary>
    /// Offsets from origin of count items spaced evenly over length (the first at 0, the last at
    /// length), starting with slot startIndex. The row runs along +z turned by rotateAngle degrees
    /// about y.
    /// </summary>
    public static List<Vector3> GenerateGoldPositions(AlignMode mode, Vector3 origin, int count, float length, float rotateAngle, float velocity, float gravity, int startIndex)
    {
        List<Vector3> list = new List<Vector3>();
        Vector3 dir = Quaternion.Euler(0f, rotateAngle, 0f) * Vector3.forward;
        float step = count > 1 ? length / (count - 1) : 0f;
        // The jump that covers length: flight time length / velocity, rising speed g * time / 2.
        float upSpeed = gravity * (length / velocity) / 2f;
        for (int i = startIndex; i < startIndex + count; i++)
        {
            Vector3 pos = dir * (i * step);
            if (mode == AlignMode.Arc)
            {
                float t = i * step / velocity;
                pos.y = upSpeed * t - gravity * t * t / 2f;
            }
            list.Add(pos);
        }
        return list;
    }
}
