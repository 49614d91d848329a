using UnityEngine;

/// <summary>
/// 开始刷子弹
/// </summary>
public class StartSpawner : SpawnerBase
{
	/// <summary>
	/// Adds no behaviour of its own to SpawnerBase.
	/// </summary>
	public StartSpawner() 
	{ }
}
