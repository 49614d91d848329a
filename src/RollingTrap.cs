/*
 * Adds a rolling trap to the component menu, with all behaviour inherited from OrganTrapBase.
 */
using UnityEngine;

/// <summary>
/// 滚动陷阱
/// </summary>
[AddComponentMenu("[灵兽]/障碍/滚动障碍")]
public class RollingTrap : OrganTrapBase
{
	public RollingTrap ()
		: base()
	{
	}
}
