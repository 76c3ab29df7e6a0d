/*
 * Shows one OLAP cell's details in a property grid as read-only entries. GetProperties always adds
 * the format string, value and cell evaluation list. It adds the foreground and background color
 * entries only when a cell reader exists and reports the matching color status as Show. Each
 * descriptor reads from the CellDataReaderGroup passed in as component, and the text descriptors
 * fall back to a string kept in the descriptor. Every SetValue is empty, so nothing typed into the
 * grid reaches the cell.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Web.UI.WebControls;

namespace EltaNor.ObjectProperties
{
	internal sealed class CellDataReaderTypeConverter : TypeConverter
	{
		#region typeconverter members

		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
		{
			ArrayList collection = new ArrayList();

			collection.Add( new FormatStringPropertyDescriptor() );
			collection.Add( new ValuePropertyDescriptor() );
			collection.Add( new CellEvaluationListPropertyDescriptor() );

			// The three text entries are added before the instance is inspected, because only the
			// color entries depend on the reader. Precondition: the instance must be a
			// CellDataReaderGroup, since cellGroup is dereferenced unchecked.
			CellDataReaderGroup cellGroup = context.Instance as CellDataReaderGroup;
			DatabaseObjectModel.Olap.ICellDataReader cellDataReader = cellGroup.cellDataReader;

			if ( cellDataReader != null )
			{
				// Any status other than Show leaves the color entry out. This is what lets the
				// color descriptors' GetValue assume a non-null reader.
				if ( cellDataReader.GetForeColorStatus == DatabaseObjectModel.Olap.DataSetCellStatus.Show )
				{
					collection.Add( new FColorPropertyDescriptor() );
				}

				if ( cellDataReader.GetBackColorStatus == DatabaseObjectModel.Olap.DataSetCellStatus.Show )
				{
					collection.Add( new BColorPropertyDescriptor() );
				}
			}

			PropertyDescriptor[] descriptors = ( PropertyDescriptor[] )collection.ToArray( typeof( PropertyDescriptor ) );

			return new PropertyDescriptorCollection( descriptors );
		}

		#endregion

		#region format string property

		class FormatStringPropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Holds the last format string read. It starts empty and is overwritten only when the
			/// reader supplies a non-null string, so a null reader or a null format returns the
			/// previous value, which is empty for a freshly built descriptor.
			/// </summary>
			string FormatString;

			public FormatStringPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_FormatString" ), typeof( string ) )
			{
				FormatString = "";
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_FormatString" );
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
				DatabaseObjectModel.Olap.ICellDataReader cellDataReader = ( ( CellDataReaderGroup )component ).cellDataReader;

				if ( cellDataReader != null && cellDataReader.FormatString != null )
				{
					FormatString = cellDataReader.FormatString; ;
				}

				return FormatString;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
		#region value

		class ValuePropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Remembers the last text shown. GetValue updates it according to the reader's value
			/// status and then returns it.
			/// </summary>
			string Value;

			public ValuePropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_Value" ), typeof( string ) )
			{
				Value = "";
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_Value" );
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
				DatabaseObjectModel.Olap.ICellDataReader cellDataReader = ( ( CellDataReaderGroup )component ).cellDataReader;

				// With no reader, the stored text is returned unchanged; it is empty for a
				// descriptor that GetProperties has just created.
				if ( cellDataReader == null ) return Value;

				// Show and Suppress both display the value's ToString text, Hide blanks it, and
				// Error shows "#N/A". A status outside these four leaves the stored text as it
				// was. Example: status Error gives "#N/A"; a later status Show with Value 42 gives
				// "42".
				switch ( cellDataReader.GetValueStatus )
				{
					case DatabaseObjectModel.Olap.DataSetCellStatus.Show:
					case DatabaseObjectModel.Olap.DataSetCellStatus.Suppress:
						// A null value under Show or Suppress keeps whatever text was stored
						// before instead of blanking it.
						if ( cellDataReader.Value != null )
						{
							Value = cellDataReader.Value.ToString(); ;
						}

						break;
					case DatabaseObjectModel.Olap.DataSetCellStatus.Hide:
						Value = "";
						break;
					case DatabaseObjectModel.Olap.DataSetCellStatus.Error:
						Value = "#N/A";
						break;
				}

				return Value;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion

		#region cell evaluation list

		class CellEvaluationListPropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Cached the same way as FormatString: a null reader or a null list returns the last
			/// stored text, starting from empty.
			/// </summary>
			string CellEvaluationList;

			public CellEvaluationListPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_CellEvaluationList" ), typeof( string ) )
			{
				CellEvaluationList = "";
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_CellEvaluationList" );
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
				DatabaseObjectModel.Olap.ICellDataReader cellDataReader = ( ( CellDataReaderGroup )component ).cellDataReader;

				if ( cellDataReader != null && cellDataReader.CellEvaluationList != null )
				{
					CellEvaluationList = cellDataReader.CellEvaluationList; ;
				}

				return CellEvaluationList;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion

		#region foreground color

		class FColorPropertyDescriptor : SimplePropertyDescriptor
		{
			public FColorPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_FColorSubTotals" ), typeof( System.Drawing.Color ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_FColorSubTotals" );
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

			public override TypeConverter Converter
			{
				get
				{
					// WebColorConverter converts between the Color value and its HTML color text
					// for display in the grid.
					return new WebColorConverter();
				}
			}

			public override object GetValue( object component )
			{
				DatabaseObjectModel.Olap.ICellDataReader cellDataReader = ( ( CellDataReaderGroup )component ).cellDataReader;
				// There is no null check here. This entry exists only when GetProperties saw a
				// non-null reader whose ForeColor status was Show.
				return cellDataReader.ForeColor;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
		#region background color

		class BColorPropertyDescriptor : SimplePropertyDescriptor
		{
			public BColorPropertyDescriptor()
				: base( typeof( AdhocBaseGroup ), TheResources.GetString( "SW_Name_BColorSubTotals" ), typeof( System.Drawing.Color ) )
			{
			}

			public override string Description
			{
				get
				{
					return TheResources.GetString( "SW_Description_BColorSubTotals" );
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

			public override TypeConverter Converter
			{
				get
				{
					return new WebColorConverter();
				}
			}

			public override object GetValue( object component )
			{
				DatabaseObjectModel.Olap.ICellDataReader cellDataReader = ( ( CellDataReaderGroup )component ).cellDataReader;
				// Relies on the same guarantee as the foreground entry, here guarded by the
				// BackColor status check in GetProperties.
				return cellDataReader.BackColor;
			}

			public override void SetValue( object component, object value )
			{
			}
		}

		#endregion
	}
}
