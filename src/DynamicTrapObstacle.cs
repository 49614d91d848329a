/*
 * Holds an obstacle still until the running role comes within the trigger distance along z, then
 * slides it toward lower z every update at a fixed speed. OnItemUpdate picks between the distance
 * check and the movement using a flag that OnInit clears, and only OnInit resets that flag once
 * movement starts.
 */
using UnityEngine;
using System;

/// <summary>
/// 动态陷阱障碍
/// </summary>
public abstract class DynamicTrapObstacle : TrapStabObsBase
{
	#region Inspoctor
	/// <summary>
	/// 移动的速度
	/// </summary>
	[UnityEngine.SerializeField]
	[UnityEngine.TooltipAttribute("移动的速度")]
	public float mMoveSpeed;

	/// <summary>
	/// 开始滚动的距离
	/// </summary>
	[UnityEngine.TooltipAttribute("开始滚动的距离")]
	[UnityEngine.SerializeField]
	public float mTriggerDistance = 50.0f;
	#endregion

	#region Hide
	[HideInInspector]
	protected bool mStartMove;
	#endregion

	protected DynamicTrapObstacle() { }

	protected override void OnInit()
	{
		base.OnInit();
		mStartMove = false;
	}
	
	protected override void OnItemUpdate(float deltaTime)
	{
		base.OnItemUpdate(deltaTime);
		if(!mStartMove)
		{
			CheckObstacleMove(deltaTime);
		}
		else
		{
			MovingObstacle(deltaTime);
		}
	}

	protected void CheckObstacleMove(float deltaTime)
	{
		Role runRole = RoleService.Instance.GetRunningRole();
		if(null == runRole)
		{
			return;
		}
		
		// Only the z gap counts, so x and y are ignored; e.g. obstacle z 120 and role z 75 give
		// 45, which is within the default 50.
		float distance = Math.Abs(((transform.position - runRole.GetPos()).z));
		if(distance <= mTriggerDistance)
		{
			mStartMove = true;
		}
	}

	protected virtual void MovingObstacle(float deltaTime)
	{
		Vector3 pos = transform.position;
		// Moves by speed times frame time, e.g. speed 10 at 0.02 s moves 0.2 units.
		pos.z -= mMoveSpeed * deltaTime;
		transform.position = pos;
	}
}
