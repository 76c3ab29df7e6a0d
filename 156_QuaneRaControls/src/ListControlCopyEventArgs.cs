/*
 * Event arguments for one node that carry a writable IDataObject slot, NodeData. The slot starts
 * null and holds whatever a handler assigns.
 */
namespace QuaneRaControls
{
   public sealed class ListControlCopyEventArgs : ListControlEventArgs
   {
      #region ListControlCopyEventArgs Variables

      private System.Windows.Forms.IDataObject _data;
      #endregion // ListControlCopyEventArgs Variables

      #region ListControlCopyEventArgs Functions

      /// <summary>
      /// Internal, so only this assembly can create these arguments. Outside code can only read and
      /// set NodeData.
      /// </summary>
      internal ListControlCopyEventArgs( ITreeNodeExt2 node ) : base( node ) {}

      #endregion // ListControlCopyEventArgs Functions

      #region ListControlCopyEventArgs Properties

      public System.Windows.Forms.IDataObject NodeData
      {
         get { return _data; }
         set { _data = value; }
      }

      #endregion // ListControlCopyEventArgs Properties
   }
}
