/*
 * Six tab values; the default value is AOnlineDayTab, not None.
 */
using UnityEngine;

public enum ActivityGameTab
{
	AOnlineDayTab,

	ASecondTab,

	ACubeZhuanPanTab,

	AExchangeTab,

	AOnlineTimeTab, // 在线时长
	
	None,
}
