/*
 * Maps each ActionSpCode value to a two-letter code string through an extension method, and
 * returns an empty string for any value that has no case of its own.
 */
namespace ZalneZa.Repository.Core
{
    internal static class ActionSpCodeExtender
    {
        public static string SpCode(this ActionSpCode code)
        {
            switch (code)
            {
                case ActionSpCode.Checkin:
                    return "si";
                case ActionSpCode.CheckinAll:
                    return "sj";
                case ActionSpCode.Checkout:
                    return "so";
                case ActionSpCode.CheckoutAll:
                    return "sp";
                case ActionSpCode.UndoCheckout:
                    return "su";
                case ActionSpCode.UndoCheckoutAll:
                    return "st";
                case ActionSpCode.Insert:
                    return "sa";
                case ActionSpCode.Update:
                    return "sc";
                case ActionSpCode.UpdateProperty:
                    return "sx";
                case ActionSpCode.Delete:
                    return "sd";
                case ActionSpCode.DeleteAll:
                    return "sg";
                // UnDelete returns the same code as Delete, and UnDeleteAll the same as DeleteAll,
                // so a caller cannot tell these pairs apart from the returned string alone.
                case ActionSpCode.UnDelete:
                    return "sd";
                case ActionSpCode.UnDeleteAll:
                    return "sg";
                default:
                    return string.Empty;
            }
        }
    }
}
