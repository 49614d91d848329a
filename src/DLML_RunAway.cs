/*
 * Monster logic that takes all movement and action choice from DLML_Move.
 */
using UnityEngine;

public class DLML_RunAway : DLML_Move 
{

}
