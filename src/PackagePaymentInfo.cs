using System;

/// <summary>
/// The data an offer page is opened with.
/// </summary>
public class PackagePaymentInfo
{
    /// <summary>
    /// Row of ConfigDataT&lt;Shopdata&gt; the offer shows and grants.
    /// </summary>
    public int ShopID { get; set; }
    /// <summary>
    /// The order the sure button hands to PurchaseManager.OrderItem.
    /// </summary>
    public int payAction { get; set; }
    /// <summary>
    /// 1: cancelling the role offer shows the failure page.
    /// </summary>
    public int JumpFlag { get; set; }
    /// <summary>
    /// Run when the max level-up gift's page hides.
    /// </summary>
    public Action MaxUpGiftCallBack { get; set; }
}
