/*
 * Payment contexts: regular shop, raid or tlo; IAppStoreService.Source holds one.
 */
using UnityEngine;

namespace PocketShooter
{
    public enum PaymentSource
    {
        regular_shop,
        raid,
        tlo
    }
}
