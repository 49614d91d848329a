/*
 * Empty component flagged to run in edit mode; it defines no fields or methods.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddRoadPrefabToPool : MonoBehaviour
{
}
