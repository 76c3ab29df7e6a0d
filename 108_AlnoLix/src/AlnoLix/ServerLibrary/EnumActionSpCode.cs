/*
 * Internal codes for action procedures, from 1 to 13. No member is 0, so default(EnumActionSpCode)
 * matches none of them.
 */
namespace AlnoLix.ServerLibrary
{
    enum EnumActionSpCode
    {
        Checkout = 1,
        CheckoutAll = 2,
        Checkin = 3, 
        CheckinAll = 4, 
        UndoCheckout = 5, 
        UndoCheckoutAll = 6,
        Insert = 7, 
        Update = 8, 
        UpdateProperty = 9, 
        Delete = 10,
        DeleteAll = 11,
        UnDelete = 12,
        UnDeleteAll = 13

    }

}
