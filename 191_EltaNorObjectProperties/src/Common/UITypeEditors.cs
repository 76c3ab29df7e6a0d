/*
 * Defines event arguments that carry a property name and value, and a modal editor for the
 * localizable text behind a VirtualString. TextsEditor.EditValue makes sure the string has a
 * localizable value, opens a form set up for either the name or the description, and on OK saves
 * the text only if the form reports a change. After saving, it notifies the grid's selected object
 * through HandleModifiedProperty with "Name" or "Description". It returns the string's SimpleValue
 * whether the dialog was accepted or cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using EltaNor.Common;

namespace EltaNor.ObjectProperties.Common
{
  public class PropertyChangedEventArgs : EventArgs
  {
    public PropertyChangedEventArgs(string propertyName, object value)
    {
      Property = propertyName;
      Value = value;
    }

    public string Property { get; private set; }
    public object Value { get; private set; }
  }

  public class TextsEditor : UITypeEditor
  {
    private readonly IApplicationConnection _connection;
    private readonly VirtualString _virtualString;
    private readonly EditedStringProperty _editedProperty;

    public TextsEditor(IApplicationConnection connection, VirtualString virtualString, EditedStringProperty editedProperty)
    {
      _connection = connection;
      _virtualString = virtualString;
      _editedProperty = editedProperty;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // A direct cast, so the edit throws if the selected object does not implement
      // IEnhancedObjectProperties.
      var propertiesPaneItem = (IEnhancedObjectProperties) context.Instance;

      using (var form = new TextsEditorForm(ObjectProperties.ApplicationConnection, _editedProperty))
      {
        // Must run before the form is initialized, which reads LocalizableValue.
        _virtualString.EnsureLocalizableValue();

        switch (_editedProperty)
        {
          case EditedStringProperty.Name:
            form.InitializeName(_virtualString.LocalizableValue);
            break;
          case EditedStringProperty.Description:
            form.InitializeDescription(_virtualString.LocalizableValue);
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }

        if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          switch (_editedProperty)
          {
            case EditedStringProperty.Name:
              // Unmodified text is neither saved nor reported, so accepting an unchanged dialog
              // has no side effects.
              if (form.NameModified)
              {
                form.SaveName(_virtualString.LocalizableValue);
                propertiesPaneItem.HandleModifiedProperty("Name");
              }
              break;
            case EditedStringProperty.Description:
              if (form.DescriptionModified)
              {
                form.SaveDescription(_virtualString.LocalizableValue);
                propertiesPaneItem.HandleModifiedProperty("Description");
              }
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
        }
      }

      // The current simple value becomes the property value in either outcome of the dialog.
      return _virtualString.SimpleValue;
    }
  }
}
