/*
 * Monster logic that uses the base action choice but never moves.
 */
using UnityEngine;

public class DLML_Stand : DLMonsterLogic
{

}
