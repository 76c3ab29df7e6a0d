/*
 * Shows a string hierarchy in a property grid with five entries, two of which can be edited when
 * the rules allow. GetProperties takes the hierarchy from the grid's selected object, clears the
 * cached permission if the hierarchy changed, and binds name, description, content state, version
 * and caption descriptors to it. Name and description are read-only for a built-in hierarchy or
 * when the cached permission lacks Modify. Otherwise their SetValue writes to the hierarchy and
 * calls Update. The content descriptors are always read-only and read the hierarchy's content
 * state and package.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using DWO = AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public class IStringHierarchyTypeConverter : TypeConverter
	{
		/// <summary>
		/// Set only by GetProperties. CachedPermission dereferences it, so it must not be read
		/// before GetProperties has run.
		/// </summary>
		private IStringHierarchy _type;

		/// <summary>
		/// Boxed so that null can mean "not yet fetched". The value read is kept until GetProperties
		/// switches _type to another hierarchy.
		/// </summary>
		object _cachedPermission = null;
		internal virtual DWO.ObjectPermissionAccess CachedPermission
		{
			get
			{
				// The first read fetches Permission and every later read reuses it, so a
				// permission change on the hierarchy is not seen until the cache is cleared.
				if (null == _cachedPermission)
				{
					// First time, so get permission from parent object
					_cachedPermission = _type.Permission;
				}
				return (DWO.ObjectPermissionAccess)_cachedPermission;
			}
		}

		//	Initial section:

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			IStringHierarchy newType = ((IStringHierarchyPropertiesBase)(context.Instance)).IStringHierarchy;
			// Reference comparison: asking again for the same hierarchy keeps the cached
			// permission, while a different hierarchy clears it so the next read fetches again.
			if (!object.ReferenceEquals(newType, _type))
				_cachedPermission = null;
			_type = newType;
			PropertyDescriptor[] propertyListValues = (PropertyDescriptor[])new ArrayList() {
				new NamePropertyDescriptor(this, _type),
				new DescriptionPropertyDescriptor(this, _type),
				new ContentStatePropertyDescriptor(this, _type),
				new VersionPropertyDescriptor(this, _type),
				new CaptionPropertyDescriptor(this, _type),
			}.ToArray(typeof(PropertyDescriptor));

			return new PropertyDescriptorCollection(propertyListValues);
		}

		private class ContentStatePropertyDescriptor : SimplePropertyDescriptor
		{
			IStringHierarchyTypeConverter _parent;
			protected IStringHierarchy _type;

			public ContentStatePropertyDescriptor(IStringHierarchyTypeConverter _parent, IStringHierarchy _type)
				: base(typeof(ReportVariableProperties),
				Resources.Strings.Name_ContentState, typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return Resources.Strings.Description_ContentState; }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_Advanced"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				// Wraps the raw state in a new TContentObjectState on each read so the converter
				// below can display it.
				return new TContentObjectState(_type.ContentState);
			}

			public override void SetValue(object component, object value)
			{
			}

			/// <summary>
			/// Returns a fresh ContentObjectStateTypeConverter on each access, in place of the
			/// default converter for the string property type.
			/// </summary>
			public override TypeConverter Converter
			{
				get
				{
					return new ContentObjectStateTypeConverter();
				}
			}
		}

		private class VersionPropertyDescriptor : SimplePropertyDescriptor
		{
			IStringHierarchyTypeConverter _parent;
			protected IStringHierarchy _type;

			public VersionPropertyDescriptor(IStringHierarchyTypeConverter _parent, IStringHierarchy _type)
				: base(typeof(ReportVariableProperties),
				Resources.Strings.Name_ContentVersion, typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return Resources.Strings.Descritpion_ContentVersion; }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_Advanced"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				// A hierarchy without a package shows an empty string instead of dereferencing
				// Package for Version.
				if (_type.Package == null)
					return string.Empty;

				return _type.Package.Version;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class CaptionPropertyDescriptor : SimplePropertyDescriptor
		{
			IStringHierarchyTypeConverter _parent;
			protected IStringHierarchy _type;

			public CaptionPropertyDescriptor(IStringHierarchyTypeConverter _parent, IStringHierarchy _type)
				: base(typeof(ReportVariableProperties),
				Resources.Strings.Name_ContentName, typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return Resources.Strings.Descritpion_ContentCaption; }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_Advanced"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				// Same guard as the version entry: no package means an empty caption.
				if (_type.Package == null)
					return string.Empty;

				return _type.Package.Caption;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			IStringHierarchyTypeConverter _parent;
			IStringHierarchy _type;

			public NamePropertyDescriptor(IStringHierarchyTypeConverter _parent, IStringHierarchy _type)
				: base(typeof(IStringHierarchyPropertiesBase),
					TheResources.GetString("Name_Name"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_Name"); }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					// Editable only when the hierarchy is not built in and all bits of Modify are
					// set in the cached permission. For example, a permission lacking Modify masks
					// to a value other than Modify, so the name stays read-only.
					return _type.IsBuiltIn() || (_parent.CachedPermission & DWO.ObjectPermissionAccess.Modify) != DWO.ObjectPermissionAccess.Modify;
				}
			}

			public override object GetValue(object component)
			{
				return _type.DisplayName;
			}

			public override void SetValue(object component, object value)
			{
				string newval = (string)value;
				// The new name must pass UniqueNameValidator with a length limit of 50 for the
				// string hierarchy name kind. If it fails, neither DisplayName nor Update is
				// touched.
				if (UniqueNameValidator.IsValid(ObjectProperties.ApplicationConnection.Parent.Messages, newval, 50, UniqueNameType.StringHierarchyName))
				{
					// DisplayName is assigned before Update so that the update carries the new
					// name.
					_type.DisplayName = newval;
					_type.Update();
				}
			}
		}

		private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
		{
			IStringHierarchyTypeConverter _parent;
			IStringHierarchy _type;

			public DescriptionPropertyDescriptor(IStringHierarchyTypeConverter _parent, IStringHierarchy _type)
				: base(typeof(IStringHierarchyPropertiesBase),
					TheResources.GetString("Name_Description"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_Description"); }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}

			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					// Same rule as the name entry, so both entries become editable or read-only
					// together.
					return _type.IsBuiltIn() || (_parent.CachedPermission & DWO.ObjectPermissionAccess.Modify) != DWO.ObjectPermissionAccess.Modify;
				}
			}

			public override object GetValue(object component)
			{
				return _type.Description;
			}

			public override void SetValue(object component, object value)
			{
				// No validation here, unlike the name. A non-string value throws
				// InvalidCastException before anything is assigned.
				_type.Description = (string)value;
				_type.Update();
			}
		}
	}
}
