/// <summary>
/// Told by PurchaseManager how an order ended, while registered with RegisterNotify.
/// </summary>
public interface IPurchase
{
    /// <summary>
    /// The order was paid; type is the order's payAction.
    /// </summary>
    void onPurchaseSuccessed(int type);

    void onPurchaseFailed();
}
