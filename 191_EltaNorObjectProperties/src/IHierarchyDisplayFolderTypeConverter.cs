/*
 * Turns a hierarchy display folder into an expandable property-grid node with three read-only
 * entries: its display name, the number of subfolders it holds and the number of hierarchies it
 * holds. GetProperties takes the folder from the grid's selected object and hands it to each
 * descriptor, which keeps its own reference. Every GetValue reads through that reference and
 * ignores the component argument. Names, descriptions and categories come from resource keys, so
 * the text shown depends on the resource set loaded.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public class IHierarchyDisplayFolderTypeConverter : TypeConverter
	{
		private IHierarchyFolder _type;

		//	Initial section:

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The cast throws unless the selected object is an
			// IHierarchyDisplayFolderPropertiesBase, and a null context also throws.
			_type = ((IHierarchyDisplayFolderPropertiesBase)(context.Instance)).IHierarchyFolder;
			PropertyDescriptor[] propertyListValues = (PropertyDescriptor[])new ArrayList() {
				// The list order is the order of the returned collection. Each call builds fresh
				// descriptors bound to the folder read just above.
				new NamePropertyDescriptor(this, _type),
				new FoldersCountPropertyDescriptor(this, _type),
				new HierarchiesCountPropertyDescriptor(this, _type),
			}.ToArray(typeof(PropertyDescriptor));

			return new PropertyDescriptorCollection(propertyListValues);
		}

		//	Single property descriptor
		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			IHierarchyDisplayFolderTypeConverter _parent;
			IHierarchyFolder _type;

			public NamePropertyDescriptor(IHierarchyDisplayFolderTypeConverter _parent, IHierarchyFolder _type)
				: base(typeof(IHierarchyDisplayFolderPropertiesBase),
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
					return true;
				}
			}

			/// <summary>
			/// Ignores component. The value comes from the folder captured when GetProperties ran.
			/// </summary>
			public override object GetValue(object component)
			{
				return _type.DisplayName;
			}

			/// <summary>
			/// Empty: IsReadOnly is true, so nothing written through this descriptor reaches the
			/// folder.
			/// </summary>
			public override void SetValue(object component, object value)
			{
			}
		}

		private class FoldersCountPropertyDescriptor : SimplePropertyDescriptor
		{
			IHierarchyDisplayFolderTypeConverter _parent;
			IHierarchyFolder _type;

			public FoldersCountPropertyDescriptor(IHierarchyDisplayFolderTypeConverter _parent, IHierarchyFolder _type)
				: base(typeof(IHierarchyDisplayFolderPropertiesBase),
					TheResources.GetString("Name_FoldersCount"), typeof(int))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_FoldersCount"); }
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
					return true;
				}
			}

			public override object GetValue(object component)
			{
				// Counts are read at call time through Folders and Hierarchies. A folder with 2
				// subfolders and 5 hierarchies shows 2 here and 5 in the next descriptor.
				return this._type.Folders.Count;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class HierarchiesCountPropertyDescriptor : SimplePropertyDescriptor
		{
			IHierarchyDisplayFolderTypeConverter _parent;
			IHierarchyFolder _type;

			public HierarchiesCountPropertyDescriptor(IHierarchyDisplayFolderTypeConverter _parent, IHierarchyFolder _type)
				: base(typeof(IHierarchyDisplayFolderPropertiesBase),
					TheResources.GetString("Name_HierarchiesCount"), typeof(int))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_HierarchiesCount"); }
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
					return true;
				}
			}

			public override object GetValue(object component)
			{
				return this._type.Hierarchies.Count;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
	}
}
