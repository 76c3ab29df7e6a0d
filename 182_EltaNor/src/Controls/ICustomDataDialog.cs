using System;
using System.Windows.Forms;

using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.Controls
{
    /// <summary>
    /// This is an interface for a dialog used to define custom data.
    /// </summary>
    public interface ICustomDataDialog : IDisposable
    {

        /// <summary>
        /// Event for validating custom data.
        /// </summary>
        event EventHandler<CustomDataValidationEventArgs> OnValidateCustomData;

        /// <summary>
        /// Determines if the members tab should be enabled or not.
        /// </summary>
        bool EnabledTabMembers
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the mdx function tab should be enabled or not.
        /// </summary>
        bool EnabledTabMDXFunction
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the variables tab should be enabled or not.
        /// </summary>
        bool EnabledTabVariables
        {
            get;
            set;
        }

        /// <summary>
        /// Determines the dialog title.
        /// </summary>
        string Text
        {
            // This matches Form.Text by name and type, so a Form implementing the interface
            // satisfies it with its inherited property.
            get;
            set;
        }

        /// <summary>
        /// Determines wether an mdx function of the variable tab should be selectable or not.
        /// </summary>
        bool ResultMustBeVariable
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the edited collection of custom data.
        /// </summary>
        ICustomDataCollection CustomDataCollection
        {
            // Read this after ShowDialog returns to get the edited items. Setting it beforehand
            // supplies the items the dialog starts with.
            get;
            set;
        }

        /// <summary>
        /// Holds the specific hierarchy to restrict the dialog data to.
        /// </summary>
        IHierarchyBase Hierarchy
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the context field of the dialog.
        /// </summary>
        IContextObject Context
        {
            get;
            set;
        }

        /// <summary>
        /// Determines wether the internal validation should be used or not.
        /// If set to false the internal validation will not check the passed expression.
        /// </summary>
        bool SkipInternalValidation
        {
            // When true, the passed expression is not checked internally, so OnValidateCustomData
            // handlers are the only check left.
            get;
            set;
        }


        /// <summary>
        /// Invokes the dialog to show the listbox tab using a bool parameter.
        /// </summary>
        void ShowListBox(bool value);

        /// <summary>
        /// Invokes the dialog to show the free editor tab.
        /// </summary>
        void ShowEditor();

        /// <summary>
        /// This has the same signature as Form.ShowDialog, so a Form gets it for free. The dialog
        /// is also IDisposable, so the caller disposes it after reading the result.
        /// </summary>
        DialogResult ShowDialog(IWin32Window parent);

    }

}
