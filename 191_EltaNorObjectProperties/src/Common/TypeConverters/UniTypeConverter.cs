/*
 * Exposes the attributed properties of a wrapped properties-pane item to a property grid.
 * GetProperties reads the wrapped item from the value's Inner property through reflection, keeps
 * each public property that carries exactly one PropertyAttribute and that the item's resolver
 * reports as visible, and builds a SimpleDescriptor with localized texts and a read-only check.
 * Each descriptor reads and writes the real property on that wrapped item rather than on the
 * component passed by the grid. It shows VirtualString properties as plain strings and chooses a
 * custom UI editor from the attribute's editor type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using EltaNor.Common;
using EltaNor.ObjectProperties.Resources;
using ZalneZa.Common.Utils;

namespace EltaNor.ObjectProperties.Common.TypeConverters
{
  class UniTypeConverter : TypeConverter
  {
    /// <summary>
    /// Overwritten by every GetProperties call; each descriptor keeps its own parent reference
    /// instead of reading this field.
    /// </summary>
    private PropertiesPaneItem mInner;

    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
      // The value must expose an Inner property holding a PropertiesPaneItem, otherwise no
      // properties can be built and the call throws.
      mInner = new Reflector<object>(value).GetPropertyValue<object>("Inner") as PropertiesPaneItem;
      if (mInner == null)
      {
        throw new InvalidOperationException();
      }

      var result = new List<PropertyDescriptor>();

      var properties = mInner.GetType().GetProperties();
      foreach (var property in properties)
      {
        var attributesArray = property.GetCustomAttributes(typeof(PropertyAttribute), true) as PropertyAttribute[];
        // Properties with no PropertyAttribute, or with more than one, are left out of the grid.
        if (attributesArray != null && attributesArray.Length == 1)
        {
          var attribute = attributesArray[0];

          var visibilityResolver = mInner as IPropertyStateResolver;
          // A property is shown if the item has no resolver, if the attribute does not ask about
          // visibility, or if the resolver reports it visible.
          if (visibilityResolver == null ||
              !attribute.AskForVisible ||
              visibilityResolver.IsVisible(attribute.PropertyType))
          {
            ReadOnlyDelegate readOnly;
            // The resolver-based check runs on every IsReadOnly read, so the enabled state can
            // change later; otherwise read-only depends only on whether the property has a setter,
            // captured once here.
            if (visibilityResolver != null && attribute.AskForEnabled)
            {
              readOnly = () => !visibilityResolver.IsEnabled(attribute.PropertyType);
            }
            else
            {
              var writable = property.CanWrite;
              readOnly = () => !writable;
            }

            var descriptorInitialzer =
              new SimpleDescriptorInitializer()
              {
                Category = Strings.ResourceManager.GetString(attribute.Category) ?? attribute.Category,
                Name = Strings.ResourceManager.GetString(attribute.Name) ?? attribute.Name,
                Description = Strings.ResourceManager.GetString(attribute.Description) ?? attribute.Description,
                ComponentType = typeof(UniTypeConverter),
                ConverterType = attribute.TypeConverter,
                EditorType = attribute.EditorType,
                Parent = mInner,
                PropertyType = property.PropertyType == typeof(VirtualString) ? typeof(String) : property.PropertyType,
                RealPropertyType = property.PropertyType,
                PropertyInfo = property,
                ReadOnly = readOnly,
                EditedStringProperty = attribute.EditedStringProperty
              };
            result.Add(new SimpleDescriptor(descriptorInitialzer));
          }
        }
      }

      return new PropertyDescriptorCollection(result.ToArray());
    }

    /// <summary>
    /// Property descriptor that forwards reads, writes, converter and editor lookups to one
    /// property of the wrapped item.
    /// </summary>
    protected class SimpleDescriptor : SimplePropertyDescriptor
    {
      private readonly String _description;
      private readonly String _category;
      private readonly EditorType _editorType;
      private readonly EditedStringProperty _editedStringProperty;
      private readonly Type _converterType;
      private readonly PropertiesPaneItem _parent;
      private readonly System.Reflection.PropertyInfo _propertyInfo;
      private readonly ReadOnlyDelegate _readOnly;

      public SimpleDescriptor(SimpleDescriptorInitializer initializer)
        : base(initializer.ComponentType, initializer.Name, initializer.PropertyType)
      {
        _description = initializer.Description;
        _category = initializer.Category;
        _editorType = initializer.EditorType;
        _converterType = initializer.ConverterType;
        _parent = initializer.Parent;
        _propertyInfo = initializer.PropertyInfo;
        _readOnly = initializer.ReadOnly;
        _editedStringProperty = initializer.EditedStringProperty;
      }

      public override TypeConverter Converter
      {
        get
        {
          if (_converterType == null)
          {
            return base.Converter;
          }

          // A new converter instance is created on every access to this property.
          return CreateInstance(_converterType) as TypeConverter;
        }
      }

      public override string Description
      {
        get { return _description; }
      }

      public override string Category
      {
        get { return _category; }
      }

      public override bool IsReadOnly
      {
        // Read-only if the property itself is disabled or not writable, or if the whole wrapped
        // item is read-only.
        get { return _readOnly() || _parent.IsReadOnly;}
      }

      public override object GetValue(object component)
      {
        if (_propertyInfo.PropertyType == typeof(VirtualString))
        {
          // Unwraps a VirtualString to its SimpleValue so the grid sees a plain string.
          return ((VirtualString)_propertyInfo.GetValue(_parent, null)).SimpleValue;
        }
        return _propertyInfo.GetValue(_parent, null);
      }

      public override void SetValue(object component, object value)
      {
        // Null or a value already of the property's exact type is written directly without
        // conversion.
        if (value == null || value.GetType() == _propertyInfo.PropertyType)
        {
          _propertyInfo.SetValue(_parent, value, null);
        }
        else
        {
          if (_propertyInfo.PropertyType == typeof(VirtualString))
          {
            var virtualString = ((VirtualString)_propertyInfo.GetValue(_parent, null));
            // A string that is blank after trimming, for example "  ", is rejected unless the
            // VirtualString allows an empty value.
            if (!virtualString.ValueCanBeEmpty && string.IsNullOrEmpty(((string)value).Trim()))
            {
              throw new ArgumentNullException();
            }
            // Only a changed text is written: it goes into the localizable value, created first if
            // needed, and the same VirtualString is assigned back so the property setter runs.
            if (string.Compare(virtualString.SimpleValue, (string)value) != 0)
            {
              virtualString.EnsureLocalizableValue();
              virtualString.LocalizableValue.LocalizedText = (string)value;
              _propertyInfo.SetValue(_parent, virtualString, null);
            }
          }
          else
          {
            // Any other mismatched value goes through Converter, which is the attribute's
            // converter when one is set.
            _propertyInfo.SetValue(_parent, Converter.ConvertFrom(value), null);
          }
        }
      }

      public override object GetEditor(Type editorBaseType)
      {
        switch (_editorType)
        {
          case EditorType.SapVariables:
            return new SapVariablesEditor(_editorType, _parent.ApplicationConnection);
          case EditorType.StyleSheetBrowser:
          case EditorType.ReportBrowser:
            return new ReportBrowserEditor(_editorType, _parent.ApplicationConnection);
          case EditorType.TextsEditor:
            // The text editor is offered only while the property is editable; a read-only property
            // falls back to the default editor.
            if (!IsReadOnly)
            {
              return new TextsEditor(_parent.ApplicationConnection, (VirtualString)_propertyInfo.GetValue(_parent, null) , _editedStringProperty);
            }
            return base.GetEditor(editorBaseType);
          case EditorType.Default:
            return base.GetEditor(editorBaseType);
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }
  }
}
