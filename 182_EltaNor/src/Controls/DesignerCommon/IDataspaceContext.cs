using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.Controls.DesignerCommon
{
    /// <summary>
    /// This is an interface for the context a data space is edited in.
    /// </summary>
    public interface IDataspaceContext
    {

        IDatabaseAlias Alias
        {
            get;
        }

        ICube Cube
        {
            get;
        }

        IDimension Dimension
        {
            get;
        }

        IHierarchy OlapHierarchy
        {
            get;
        }

        IApplicationConnection ApplicationConnection
        {
            get;
        }

        /// <summary>
        /// Only Dirty and SuspendListChanged are writable here. Callers mark the context changed
        /// and switch list-change suppression on and back off themselves.
        /// </summary>
        bool Dirty
        {
            get;
            set;
        }

        bool SuspendListChanged
        {
            get;
            set;
        }

        IApplicationContext ApplicationContext
        {
            get;
        }

        /// <summary>
        /// Creates a dialog used to define custom data.
        /// </summary>
        ICustomDataDialog CreateCustomDataDialog();

        /// <summary>
        /// This is the same IContextObject type as ICustomDataDialog.Context, so it can be handed
        /// straight to a dialog from CreateCustomDataDialog.
        /// </summary>
        IContextObject Context
        {
            get;
        }

        bool AllowVariables
        {
            get;
        }

        bool IsLocal
        {
            get;
        }

        /// <summary>
        /// Determines wether the passed formula is valid.
        /// </summary>
        bool IsValidFormula(string formula);

    }

}
