/*
 * Event arguments that carry one added folder, passed straight to the AddedEventArgs base.
 */
namespace EltaNor.ObjectModel.bridaLor
{
  #region Usings

  using AlnoLix.ObjectModel;

  #endregion

  public class FolderEventArgs : AddedEventArgs<IFolder>
  {
    #region Constructor

    internal FolderEventArgs(IFolder folder)
      : base(folder)
    {
    }

    #endregion
  }
}
