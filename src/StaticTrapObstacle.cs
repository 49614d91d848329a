using UnityEngine;

/// <summary>
/// 静态陷阱障碍
/// </summary>
public abstract class StaticTrapObstacle : TrapStabObsBase
{
	/// <summary>
	/// Abstract trap base with no movement of its own.
	/// </summary>
	protected StaticTrapObstacle() 
	{ }
}
