using EvroLix.WebServices.Application.Classes.Document;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    /// <summary>
    /// The action finished: the region the result names is rendered again, and there is nothing else to show.
    /// </summary>
    class ActionResultSuccess : ActionResult
    {
        internal ActionResultSuccess()
            : base()
        {
        }
    }
}
