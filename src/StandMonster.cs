/*
 * Adds no behaviour of its own beyond MonsterBase.
 */
using UnityEngine;

public class StandMonster : MonsterBase
{
	public StandMonster()
		: base()
	{
	}
}
