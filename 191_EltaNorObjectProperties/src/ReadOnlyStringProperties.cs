/*
 * Shows a plain string in a property grid as one read-only Name row. ReadOnlyStringProperties
 * holds the string and implements IObjectProperties. Its attribute points the grid at
 * ReadOnlyStringTypeConverter, which reads the string from the instance when GetProperties runs
 * and hands it to a descriptor that returns it as is. Unlike the model wrappers, nothing here
 * subscribes to an event, so Detach only clears the flag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace EltaNor.ObjectProperties
{
	// class ReadOnlyStringTypeConverter -----------------------------------
	//
	public class ReadOnlyStringTypeConverter : TypeConverter
	{
		/// <summary>
		/// Overwritten on each GetProperties call with the current instance's string.
		/// </summary>
		private string _type;
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	   
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The instance must be a ReadOnlyStringProperties, or the cast throws.
			_type = ((ReadOnlyStringProperties) context.Instance).String;

			PropertyDescriptor[] specs = (PropertyDescriptor[]) new ArrayList
				{
					new NamePropertyDescriptor(this, _type),
				}.ToArray(typeof(PropertyDescriptor));
  
			return new PropertyDescriptorCollection(specs);
		}

		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			private ReadOnlyStringTypeConverter _parent;
			private string _type;

			public NamePropertyDescriptor(ReadOnlyStringTypeConverter _parent, string _type)
				: base(typeof(ReadOnlyStringProperties), TheResources.GetString("Name_Name"), typeof(string))
			{
				this._parent = _parent;
				// The value is copied when GetProperties runs, so a later change to the String
				// field is not seen by this descriptor.
				this._type = _type;
			}

			public override string Description
			{
				get { return TheResources.GetString("Description_Name"); }
			}

			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override object GetValue(object component)
			{
				return _type;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
	}


	// class ReadOnlyStringProperties -------------------------------------------
	//
	[TypeConverter(typeof(ReadOnlyStringTypeConverter))]
	class ReadOnlyStringProperties : IObjectProperties
	{
		private bool _attached;

		public string String;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			// The string also serves as the object name, so a null string gives a null name.
			get { return String; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public ReadOnlyStringProperties(string @string)
		{
			String = @string;

			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				_attached = false;
			}
		}

		private void OnEventVariableRefreshed(object sender, System.EventArgs e)
		{
		}

		protected virtual void OnRefresh(System.EventArgs e)
		{
			if (Refresh != null)
			{
				Refresh(this, e);
			}
		}
	}

}
