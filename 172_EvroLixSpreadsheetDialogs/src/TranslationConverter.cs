using System;
using System.Text;
using EvroLix.SpreadsheetDialogs.Resources;
using System.ComponentModel;

namespace EvroLix.SpreadsheetDialogs
{
  /// <summary>
  /// Type converter that re-exposes every property of the value through a TranslationDescriptor, so
  /// the property grid shows translated names while reads and writes still go to the real
  /// properties.
  /// </summary>
  public class TranslationConverter : TypeConverter
  {
    public override PropertyDescriptorCollection GetProperties(
      ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
      PropertyDescriptorCollection originalCollection = 
        TypeDescriptor.GetProperties(value, attributes);

      // ...set up an array of PropertyDescriptors to hold our interpreted values...
      PropertyDescriptor[] properties = 
        new PropertyDescriptor[originalCollection.Count];

      // Each wrapped descriptor fills exactly one slot, so the array size equals the source
      // collection's count.
      int i = 0;        // ...and a way to track which array element we're setting...

      // ...go through each property we were passed in...
      foreach ( PropertyDescriptor oProperty in originalCollection )
      {
        // ...and wrap it in an instance of our TranslationDescriptor class...
        properties[i++] = new TranslationDescriptor(oProperty);
      }

      // ...and return the collection of wrapped descriptors
      return new PropertyDescriptorCollection(properties);
    }


    /// <summary>
    /// Returning true makes the property grid call GetProperties above instead of using the plain
    /// descriptors.
    /// </summary>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    /// <summary>
    /// Forwards everything to the wrapped descriptor except DisplayName.
    /// </summary>
    public class TranslationDescriptor : PropertyDescriptor
    {
      PropertyDescriptor innerDescriptor;


      public TranslationDescriptor(PropertyDescriptor descriptor)
        : base(descriptor)
      {
        innerDescriptor = descriptor;
      }

      /// <summary>
      /// This method is queried by the Properties dialog to display the property's name; 
      /// we return our translated type name here instead of the .NET type name
      /// </summary>
      public override string DisplayName
      {
        get
        {
          // The resource key is "AxObjectProperties_" plus the original name, upper-cased, e.g.
          // "Font" becomes "AXOBJECTPROPERTIES_FONT". A property with no matching resource entry
          // keeps its original name.
          string sResourceString = "AxObjectProperties_" + innerDescriptor.DisplayName;
          sResourceString = sResourceString.ToUpperInvariant();
          return Strings.ResourceManager.GetString(sResourceString) ?? innerDescriptor.DisplayName;
        }
      }


      // Implementation of the abstract methods


      public override bool CanResetValue(object component)
      {
        return innerDescriptor.CanResetValue(component);
      }

      public override Type ComponentType
      {
        get { return innerDescriptor.ComponentType; }
      }

      public override object GetValue(object component)
      {
        return innerDescriptor.GetValue(component);
      }

      public override bool IsReadOnly
      {
        get { return innerDescriptor.IsReadOnly; }
      }

      public override Type PropertyType
      {
        get { return innerDescriptor.PropertyType; }
      }

      public override void ResetValue(object component)
      {
        innerDescriptor.ResetValue(component);
      }

      public override void SetValue(object component, object value)
      {
        innerDescriptor.SetValue(component, value);
      }

      public override bool ShouldSerializeValue(object component)
      {
        return innerDescriptor.ShouldSerializeValue(component);
      }

    }
  }
}
