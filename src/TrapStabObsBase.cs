using UnityEngine;

/// <summary>
/// 陷阱和尖刺的基类
/// </summary>
public abstract class TrapStabObsBase : ObstacleBase
{
	/// <summary>
	/// Common abstract base for traps and spikes; adds nothing to ObstacleBase.
	/// </summary>
	protected TrapStabObsBase() { }
}
