using System.Collections.Generic;
using Store;

/// <summary>
/// Hands orders to the billing store and tells every registered IPurchase how each one ended.
/// </summary>
public class PurchaseManager
{
    private List<IPurchase> mNotifyList = new List<IPurchase>();

    private static System.Object mLock = new System.Object();
    private static PurchaseManager mInstance = null;
    public static PurchaseManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new PurchaseManager();
                }

                return mInstance;
            }
        }
    }

    /// <summary>
    /// A listener registered again (a shop card on every show) is still told once.
    /// </summary>
    public void RegisterNotify(IPurchase purchase)
    {
        if (!mNotifyList.Contains(purchase))
        {
            mNotifyList.Add(purchase);
        }
    }

    public void UnRegisterNotify(IPurchase purchase)
    {
        mNotifyList.Remove(purchase);
    }

    /// <summary>
    /// Listeners may unregister while told (a page hiding), so a copy of the list is walked.
    /// </summary>
    public void OrderItem(int payAction)
    {
        bool paid = BillingStore.Order(payAction);
        foreach (IPurchase purchase in mNotifyList.ToArray())
        {
            if (paid)
            {
                purchase.onPurchaseSuccessed(payAction);
            }
            else
            {
                purchase.onPurchaseFailed();
            }
        }
    }
}
