/*
 * Action result kinds; Error is the only negative value, and NoActionDefined is zero.
 */
namespace EvroLix.WebServices.Application.Classes.ActionResult
{
  internal enum ActionResultType
  {
    Error = -1,
    NoActionDefined = 0,
    Finished = 1,
    MultipleAvailable = 2,
    SelectMember = 3,
    BookPrint = 4,
    ExportReport = 5,
    OpenDialog = 6,
    CloseDialog = 7
  }
}
