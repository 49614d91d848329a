using UnityEngine;

/// <summary>
/// A piece of road.
/// </summary>
public class RoadBase : MonoBehaviour
{
}
