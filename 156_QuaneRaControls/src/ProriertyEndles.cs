using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// Interface for accesing text for columns
    /// </summary>
    public interface ITreeItemColumnData
    {
        /// <summary>
        /// Returns this items text for the specified column ID. Column ID's are application defined.
        /// </summary>
        /// <param name="id">The application defined column ID</param>
        /// <returns>The text for the item at that column</returns>
        string this[int id] { get; }

        /// <summary>
        /// Request text of several columns in one call
        /// </summary>
        /// <param name="ids">An array of ID'd for columns (archived from DataManager.GetColumnIdentifier() function</param>
        /// <returns>Array of strings with text for each column</returns>
        string[] GetColumnsText(int[] ids);
    }

    /// <summary>
    /// provide additional column data
    /// </summary>
    public interface ITreeItemColumnDataExt : ITreeItemColumnData
    {
        /// <summary>
        /// Returns the type of the extended column
        /// </summary>
        ColumnType GetColumnType(int id);

        /// <summary>
        /// Returns an object of the extended control (for example <c>int</c> for <c>NumericUpDown</c> subcontrol)
        /// </summary>
        object GetSelection(int id);
    }

    /// <summary>
    /// Interface to override defaults in local menu modules
    /// </summary>
    public interface ITreeItemCopyPasteEvents
    {
        /// <summary>
        /// return the dataobject
        /// </summary>
        /// <returns></returns>
        IDataObject NodeCopying();

        /// <summary>
        /// receive the dataobject
        /// </summary>
        bool DataPasting(IDataObject data);

        /// <summary>
        /// asks for nodecutting/deleting but when the callback refuses to do so, the return val signals the calles node. 
        /// </summary>
        bool NodeCutting(ref bool recursive);
    }


}
