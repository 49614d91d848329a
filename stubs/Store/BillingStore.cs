/*
 * Stands in for the billing service behind PurchaseManager: there is no payment here, so every
 * order is answered unpaid (failed). Only the tests may make it answer paid.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Store
{
    public static class BillingStore
    {
        /// <summary>
        /// Answer orders paid. Internal: only the test assembly can set it.
        /// </summary>
        internal static bool Paid;

        /// <summary>
        /// Places the order and answers whether it was paid.
        /// </summary>
        public static bool Order(int payAction)
        {
            return Paid;
        }
    }
}
