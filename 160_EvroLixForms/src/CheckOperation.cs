/*
 * Lists the three check operations: check in, check out, undo checkout.
 */
namespace EvroLix.Forms
{
    public enum CheckOperation
    {
        CheckIn,
        CheckOut,
        UndoCheckOut,
    }
}
