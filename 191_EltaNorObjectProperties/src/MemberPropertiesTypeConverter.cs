/*
 * Shows the identity of one tuple member in a property grid as six read-only entries. The entries
 * are dimension name, level unique name, level number, member caption, member unique name and
 * ordinal. Each descriptor casts the component to MemberPropertiesGroup and reads from that group
 * or its tupleDataReader. Four of the descriptors pick the reader lookup by the group's
 * dimensionIndex: they use the index when it is zero or more and the dimension name otherwise.
 * Every SetValue is empty and every IsReadOnly returns true, so the grid cannot change the member.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;

namespace EltaNor.ObjectProperties
{
	internal sealed class MemberPropertiesTypeConverter : TypeConverter
	{
		#region typeconverter members

		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
		{
			// The list depends on neither context nor value, so every member gets the same six
			// entries.
			ArrayList collection = new ArrayList();

			collection.Add( new DimensionNamePropertyDescriptor() );
			collection.Add( new LevelUniqueNamePropertyDescriptor() );
			collection.Add( new LevelNumberPropertyDescriptor() );
			collection.Add( new MemberCaptionPropertyDescriptor() );
			collection.Add( new UniqueNamePropertyDescriptor() );
			collection.Add( new OrdinalPropertyDescriptor() );

			PropertyDescriptor[] descriptors = ( PropertyDescriptor[] )collection.ToArray( typeof( PropertyDescriptor ) );

			return new PropertyDescriptorCollection( descriptors );
		}

		#endregion

		#region dimension name property

		class DimensionNamePropertyDescriptor : SimplePropertyDescriptor
		{
			public DimensionNamePropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_DimensionName" ), typeof( string ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_DimensionName" );
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString( "Category_General" );
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue( object component )
			{
				MemberPropertiesGroup theGroup = ( MemberPropertiesGroup )component;
				// Read from the group itself rather than through tupleDataReader, unlike the other
				// five entries.
				return theGroup.dimensionName;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
		#region level unique name

		class LevelUniqueNamePropertyDescriptor : SimplePropertyDescriptor
		{
			public LevelUniqueNamePropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_LevelUniqueName" ), typeof( string ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_LevelUniqueName" );
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString( "Category_General" );
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue( object component )
			{
				MemberPropertiesGroup theGroup = ( MemberPropertiesGroup )component;
				// A negative dimensionIndex means the dimension is located by name. Example:
				// dimensionIndex 2 calls GetLevelUniqueName(2), while dimensionIndex -1 calls
				// GetLevelUniqueName(dimensionName).
				int index = theGroup.dimensionIndex;

				if ( index >= 0 )
				{
					return theGroup.tupleDataReader.GetLevelUniqueName( index );
				}
				else
				{
					return theGroup.tupleDataReader.GetLevelUniqueName( theGroup.dimensionName );
				}
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
		#region level number

		class LevelNumberPropertyDescriptor : SimplePropertyDescriptor
		{
			public LevelNumberPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_LevelNumber" ), typeof( int ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_LevelNumber" );
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString( "Category_General" );
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue( object component )
			{
				MemberPropertiesGroup theGroup = ( MemberPropertiesGroup )component;
				// Follows the same index-or-name rule as the level unique name, returning a value
				// of the int type this entry declares.
				int index = theGroup.dimensionIndex;

				if ( index >= 0 )
				{
					return theGroup.tupleDataReader.GetLevelNumber( index );
				}
				else
				{
					return theGroup.tupleDataReader.GetLevelNumber( theGroup.dimensionName );
				}
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion

		#region member caption

		class MemberCaptionPropertyDescriptor : SimplePropertyDescriptor
		{
			public MemberCaptionPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_MemberCaption" ), typeof( string ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_MemberCaption" );
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString( "Category_General" );
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue( object component )
			{
				MemberPropertiesGroup theGroup = ( MemberPropertiesGroup )component;
				// Index 0 counts as a valid position and goes to the index overload; only negative
				// values fall back to the dimension name.
				int index = theGroup.dimensionIndex;

				if ( index >= 0 )
				{
					return theGroup.tupleDataReader.GetMemberCaption( index );
				}
				else
				{
					return theGroup.tupleDataReader.GetMemberCaption( theGroup.dimensionName );
				}
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
		#region member unique name

		class UniqueNamePropertyDescriptor : SimplePropertyDescriptor
		{
			public UniqueNamePropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_UniqueName" ), typeof( string ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_UniqueName" );
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString( "Category_General" );
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue( object component )
			{
				MemberPropertiesGroup theGroup = ( MemberPropertiesGroup )component;
				// Makes the same index-or-name choice as the entries above, this time for the
				// member's unique name.
				int index = theGroup.dimensionIndex;

				if ( index >= 0 )
				{
					return theGroup.tupleDataReader.GetMemberUniqueName( index );
				}
				else
				{
					return theGroup.tupleDataReader.GetMemberUniqueName( theGroup.dimensionName );
				}
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion

		#region ordinal

		class OrdinalPropertyDescriptor : SimplePropertyDescriptor
		{
			public OrdinalPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_Ordinal" ), typeof( int ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_Ordinal" );
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString( "Category_General" );
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue( object component )
			{
				MemberPropertiesGroup theGroup = ( MemberPropertiesGroup )component;
				// The ordinal comes from the reader as a whole with no dimension lookup, so
				// dimensionIndex and dimensionName have no effect on it.
				return theGroup.tupleDataReader.Ordinal;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
	}
}
