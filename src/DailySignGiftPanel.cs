/*
 * Declares an empty UIBoxBase subclass with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;



public class DailySignGiftPanel : UIBoxBase
{
}
