/*
 * Builds the property-grid entries for an axis panel group. GetProperties reads the axis from the
 * grid's current instance and returns a zero-suppression toggle. It adds a null-suppression toggle
 * as well unless the cube's provider is the one excluded alias type. Each nested descriptor reads
 * and writes its flag directly on that axis, wrapping it in TBoolean on the way out and unwrapping
 * it on the way in, so an edit takes effect on the live axis at once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;

namespace EltaNor.ObjectProperties
{
	internal sealed class AdhocAxisPanelTypeConverter : TypeConverter
	{
		#region typeconverter members

		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
		{
			// Precondition: context.Instance must be an AdhocAxisPanelGroup, because the result of
			// this cast is dereferenced on the next line without a null check.
			AdhocAxisPanelGroup panelGroup = context.Instance as AdhocAxisPanelGroup;
			var axis = panelGroup.axis;

			ArrayList props = new ArrayList();

			props.Add( new ZeroSuppressionPropertyDescriptor() );

			// The provider type is reached by walking axis, cube, parent and provider. For the one
			// alias type tested here the null-suppression entry is left out, so the grid offers
			// only zero suppression.
			if ( axis.Cube.Parent.Provider.Type != Torvodex.Olap.ObjectModel.DatabaseAliasType.Hyperion )
			{
				props.Add( new NullSuppressionPropertyDescriptor() );
			}

			// The typed ToArray is needed because the PropertyDescriptorCollection constructor
			// takes a PropertyDescriptor[] rather than an object[].
			PropertyDescriptor[] descriptors = ( PropertyDescriptor[] )props.ToArray( typeof( PropertyDescriptor ) );

			return new PropertyDescriptorCollection( descriptors );
		}

		#endregion

		#region ZeroSuppression property

		class ZeroSuppressionPropertyDescriptor : SimplePropertyDescriptor
		{
			public ZeroSuppressionPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_ZeroSuppression" ), typeof( bool ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_ZeroSuppression" );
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
					return false;
				}
			}

			public override TypeConverter Converter
			{
				get
				{
					return new BooleanTypeConverter();
				}
			}

			public override object GetValue( object component )
			{
				AdhocAxisPanelGroup panelGroup = ( AdhocAxisPanelGroup )component;
				// The grid sees the flag as a TBoolean, and SetValue relies on getting that same
				// type back.
				return new TBoolean( panelGroup.axis.ZeroSuppression );
			}

			public override void SetValue( object component, object value )
			{
				AdhocAxisPanelGroup panelGroup = ( AdhocAxisPanelGroup )component;
				// Casts to TBoolean first and only then converts to bool, so a value of any other
				// type, a plain bool included, raises InvalidCastException here.
				panelGroup.axis.ZeroSuppression = ( bool )( TBoolean )value;
			}
		}

		#endregion

		#region NullSuppression property

		class NullSuppressionPropertyDescriptor : SimplePropertyDescriptor
		{
			public NullSuppressionPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_NullSuppression" ), typeof( bool ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_NullSuppression" );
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
					return false;
				}
			}

			public override TypeConverter Converter
			{
				get
				{
					return new BooleanTypeConverter();
				}
			}

			public override object GetValue( object component )
			{
				AdhocAxisPanelGroup panelGroup = ( AdhocAxisPanelGroup )component;
				return new TBoolean( panelGroup.axis.NullSuppression );
			}

			public override void SetValue( object component, object value )
			{
				AdhocAxisPanelGroup panelGroup = ( AdhocAxisPanelGroup )component;
				// Uses the same TBoolean round trip as zero suppression, but writes the axis's
				// NullSuppression flag.
				panelGroup.axis.NullSuppression = ( bool )( TBoolean )value;
			}
		}

		#endregion
	}
}
