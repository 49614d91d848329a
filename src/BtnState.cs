using UnityEngine;

public enum BtnState
{
	/// <summary>
	/// As the first member, BtnGoFinish is what default(BtnState) and unset fields hold.
	/// </summary>
	BtnGoFinish,

	BtnCanGet,
	
	BtnHadGet,

	BtnGameIn, // 进入

	BtnGameCanGet, // 游戏获取

	BtnGameHadGet, // 游戏已领取
}
