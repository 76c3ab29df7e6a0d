/*
 * Supplies a modal property-grid editor for a cube's SAP variable definitions. When the grid
 * invokes it, it unwraps the cube from the grid's selected item. It opens the variable definitions
 * dialog only when the cube belongs to an SAP database alias. The edited property value is always
 * handed back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.ObjectProperties.Common
{
    public class SapVariablesEditor : UITypeEditor
    {
        private readonly IApplicationConnection _connection;

        private readonly EditorType _editorType;

        public SapVariablesEditor(EditorType editorType,IApplicationConnection connection)
        {
            _editorType = editorType;
            _connection = connection;
        }
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
           // Modal makes the grid show an ellipsis button that calls EditValue when clicked.
           return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The grid's selected object must be an ItemProperties wrapping a DatabasePane.Cube,
            // or this cast throws.
            DatabasePane.Cube xCube = ((Common.ItemProperties<DatabasePane.Cube>)(context.Instance)).Inner;
            // Cubes from any other alias type get no dialog; the value goes back untouched.
            if (xCube.Inner.Parent.Type != DatabaseAliasType.Sap)
                return value;

            if (xCube != null)
            {
                using (Common.SapVariablesDefinitions  ed = new SapVariablesDefinitions(ObjectProperties.ApplicationConnection, xCube.Inner))
                {
                    ed.ShowDialog();
                }
            }

            // The same object that came in is returned, so the grid sees no replacement value.
            return value;
        }

    }
}
