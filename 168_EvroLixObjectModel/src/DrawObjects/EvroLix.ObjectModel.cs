/*
 * Defines XML-serializable data for an OLAP block drawn on a sheet, the output cells placed inside
 * it, a helper that calculates list models, and several enums for flags and spreadsheet controls.
 * Each block's Vertices[0] and Vertices[1] mark a half-open rectangle of cells. The placement
 * checks build on each other: FindNewCellPosition calls IsValidFreeCellPosition, which first calls
 * IsValidCellPosition and then scans OutputCells for occupied positions. Both data classes go to
 * and from XML strings through XmlSerializer and report failure by returning an empty string or
 * null instead of throwing. ListCalculator turns an XML list model into an executor result,
 * returning null or an empty string when a step fails.
 */
namespace EvroLix.ObjectModel.DrawObjects
{
	#region Using Directives
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Collections.Generic;

	using EltaNor.Common;
	using EltaNor.ObjectModel;
	using EltaNor.Common.Resources;
	#endregion
	
	#region EOutputCellType
	/// <summary>
	/// Only eOCTOther, and STANDARD which shares its value 2, is ignored by the occupancy check in
	/// IsValidFreeCellPosition; every other value, including SPLITTERLINE, EMPTY and CellHeader,
	/// marks its cellPos as taken.
	/// </summary>
	public enum EOutputCellType
	{
		eOCTKey   = 0,
		eOCTAdd   = 1,
		eOCTOther = 2,
		// The names the spreadsheet dialogs (172) use.
		STANDARD = eOCTOther, SPLITTERLINE = 3, EMPTY = 4, CellHeader = 5,
	}
	#endregion

	#region OutputCellData
	/// <summary>
	/// One output cell placed inside an OLAP block; all state is in public fields so XmlSerializer
	/// writes and reads each one, and cellPos holds the column in x and the row in y.
	/// </summary>
	public class OutputCellData
	{
		public EOutputCellType	type;
		public LPointData		cellPos;
		public EOutputCellValue	outputValue;
		public string			customAttribValue;
		public string			userDefinedValue;

		public string	strFillingStyle;
		public bool		fWriteBack;
		public bool		fFitColumns;
		public bool     fSameColWidth;
		public bool		fUseColMin;
		public Int64	lColMin;
		public bool		fUseColPercentage;
		public Int64	lColPercentage;
		
		/// <summary>
		/// Writes this object as XML through a StringWriter over a StringBuilder; any exception is
		/// swallowed and an empty string is returned, so an empty result is the only sign of
		/// failure.
		/// </summary>
		public string Serialize()
		{
			try
			{
                string strResult = null;

				System.Text.StringBuilder sb = new System.Text.StringBuilder("");
				
				XmlSerializer serializer = new XmlSerializer(typeof(OutputCellData));
				StringWriter writer = new StringWriter(sb);
				
				serializer.Serialize(writer, this);
				writer.Close();
				strResult = sb.ToString();
				return strResult;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Counterpart of Serialize; a null string, malformed XML or XML of another shape makes the
		/// serializer throw, which is caught, and null is returned.
		/// </summary>
		public static OutputCellData Deserialize(string XmlStr)
		{
			try
			{
				TextReader sr = new StringReader(XmlStr);
				XmlSerializer xs = new XmlSerializer(typeof(OutputCellData));
				OutputCellData outputCellData = (OutputCellData)xs.Deserialize(sr);

				sr.Close();

				return outputCellData;
			}
			catch (Exception)
			{
				return null;
			}
		}

	}
	#endregion

	#region ButtonMode
	public enum ButtonMode : byte
	{
		None	 = 0,
		Recalc	 = 1,
		Jump	 = 2,
		PickList = 3
	}
	#endregion

	#region DrawObjectFlags
	/// <summary>
	/// The enum is based on uint so Round can use the top bit 0x80000000, and uint-based enums are
	/// not CLS-compliant, hence the attribute; ThreeD spans three bits rather than one, so any
	/// value with one of those bits set overlaps it.
	/// </summary>
	[CLSCompliant(false), Flags()]
	public enum DrawObjectFlags:uint
	{
		RowRelative      = 0x00000001,
		ColumnRelative   = 0x00000002,
		RowSizeDependent = 0x00000004,
		ColumnSizeDependent = 0x00000008,
		LineShadow = 0x00000010,

		HMapMode = 0x00000020,
		VMapMode = 0x00000040,
		HObjectDependent = 0x00000080,
		VObjectDependent = 0x00000100,
		Print = 0x00000200,
		Protected = 0x00000400,
		Shadow = 0x00000800,
		Pen = 0x00001000,
		Brush = 0x00002000,
		Font = 0x00004000,
		Chart = 0x00008000,
		Deleted = 0x00010000,
		HiddenByUser = 0x00020000,
		Selected = 0x00040000,
		Hidden   = 0x00080000,
		Grouped  = 0x00100000,
		Editing  = 0x00200000,
		Tracking = 0x00400000,
		Moving   = 0x00800000,
		Scrolling = 0x01000000,
		Paint = 0x02000000,
		Marked = 0x04000000,
		Enabled = 0x08000000,
		ThreeD = 0x70000000,
		Round = 0x80000000
	}
	#endregion
	
	#region DrawOlapBlockData
	/// <summary>
	/// Serialized with root element DrawObject; the inherited Vertices bound the block as a
	/// half-open rectangle, columns from Vertices[0].CCoordinate up to but not including
	/// Vertices[1].CCoordinate, rows likewise with RCoordinate.
	/// </summary>
	[XmlRoot ( ElementName = "DrawObject" )]
	public class DrawOlapBlockData : DrawObjectData
	{
		#region Variables
		public GrPenData		OlapBlockPen;
		public byte				OlapBlockVersion;
		public short			Flags;
		public OlapBlockListType	ListType;
		public byte				ShowHierarchy;

		public SObjectContextId	ObjectId;
		public SObjectContextId	ListId;

		public bool				IndentButtons;
		public short			DrillDownLevel;
		public bool				DrillDown;
		public bool				IsPickList;

		/// <summary>
		/// Must be non-null before any free-cell check, because IsValidFreeCellPosition iterates it
		/// directly.
		/// </summary>
		public List<OutputCellData> OutputCells;
		public IndexData		OldNumberFormatForCopyPaste;


		[XmlElement(ElementName = "ListSerialization")]
		public ListSerializationData listSerialization;


		// No serialization !
		[XmlIgnore]
		public string PersistentFormulaText;
		/// <summary>
		/// Like PersistentFormulaText, this is excluded from XML, so both are null on an object
		/// returned by Deserialize.
		/// </summary>
		[XmlIgnore]
		public string PersistentFormulaStructureSet;

		#endregion

		#region Properties
		/// <summary>
		/// Width times height of the half-open rectangle: vertices (C2,R3) and (C6,R5) give
		/// (5-3)*(6-2)=8 cells; the order of the two factors does not change the product.
		/// </summary>
		[XmlIgnore]
		public int	CellCount
		{
			get
			{
				int iColumnNumber = Vertices[1].RCoordinate - Vertices[0].RCoordinate;
				int iRowNumber	  = Vertices[1].CCoordinate - Vertices[0].CCoordinate;
				return iColumnNumber * iRowNumber;
			}
		}

		/// <summary>
		/// Kept in bit 0 of Flags; the setter changes only that bit and leaves the rest of Flags as
		/// they were.
		/// </summary>
		[XmlIgnore]
		public bool Direction
		{
			get { return (Flags & 0x01) != 0; }
			set { if (value) Flags |= 0x01; else Flags &= ~0x01;}
		}
		#endregion
		
		#region Methods

		public bool IsValidFreeCellPosition(LPointData point, bool isCurrentPosition)
		{
			return IsValidFreeCellPosition(point.x, point.y, isCurrentPosition);
		}

		/// <summary>
		/// A position is free when it lies inside the block and holds no output cell of a type
		/// other than eOCTOther. With isCurrentPosition true, one such cell is tolerated so a cell
		/// can be checked against its own spot; two key cells on the same spot give busyCount 2 and
		/// fail either way.
		/// </summary>
		public bool IsValidFreeCellPosition(int column, int row, bool isCurrentPosition)
		{
			if (IsValidCellPosition(column, row) == false)
				return false;

			int busyCount = 0;
			foreach (OutputCellData cellData in OutputCells)
			{
				if (cellData.type != EOutputCellType.eOCTOther)
					if (cellData.cellPos.x == column && cellData.cellPos.y == row)
						busyCount++;
			}

			if (isCurrentPosition)
				return busyCount <= 1;
			else
				return busyCount == 0;
		}

		public bool IsValidCellPosition(LPointData point)
		{
			return IsValidCellPosition(point.x, point.y);
		}

		/// <summary>
		/// Half-open bounds: with CCoordinate 2 and 6, columns 2 to 5 pass and 6 fails; if
		/// Vertices[1] is not beyond Vertices[0] on an axis, no position passes.
		/// </summary>
		public bool IsValidCellPosition(int column, int row)
		{
			if (column < Vertices[0].CCoordinate  || column > Vertices[1].CCoordinate - 1 || row < Vertices[0].RCoordinate || row > Vertices[1].RCoordinate - 1 )
				return false;
			return true;
		}


		/// <summary>
		/// Find first free cell position, if any
		/// </summary>
		public bool FindNewCellPosition(ref LPointData point)
		{
			// Scans top row first and left to right within each row, returning the first free
			// spot; point is assigned only on success, so on false it keeps the caller's value.
			for (int y = Vertices[0].RCoordinate; y < Vertices[1].RCoordinate; y++)
			{
				for (int x = Vertices[0].CCoordinate; x < Vertices[1].CCoordinate; x++)
				{
					if (IsValidFreeCellPosition(x, y, false) )
					{
						point = new LPointData(x, y);
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Inclusive containment: true when olapBlock2 lies entirely within this block, so two
		/// identical rectangles include each other.
		/// </summary>
		public bool Includes(DrawOlapBlockData olapBlock2)
		{
			return
				Vertices[0].CCoordinate <= olapBlock2.Vertices[0].CCoordinate &&
				Vertices[0].RCoordinate <= olapBlock2.Vertices[0].RCoordinate &&
				Vertices[1].CCoordinate >= olapBlock2.Vertices[1].CCoordinate &&
				Vertices[1].RCoordinate >= olapBlock2.Vertices[1].RCoordinate;
		}

		/// <summary>
		/// Same pattern as OutputCellData.Serialize; OutputCells and listSerialization are written
		/// as nested elements, while the XmlIgnore fields and the read-only CellCount are not.
		/// </summary>
		public string Serialize()
		{
			try
			{
                string strResult = null;

				System.Text.StringBuilder sb = new System.Text.StringBuilder("");
				
				XmlSerializer serializer = new XmlSerializer(typeof(DrawOlapBlockData));
				StringWriter writer = new StringWriter(sb);
				
				serializer.Serialize(writer, this);
				writer.Close();
				strResult = sb.ToString();
				return strResult;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns null instead of throwing on any parse failure, so callers must check the result
		/// before use.
		/// </summary>
		public static DrawOlapBlockData Deserialize(string XmlStr)
		{
			try
			{
				TextReader sr = new StringReader(XmlStr);
				XmlSerializer xs = new XmlSerializer(typeof(DrawOlapBlockData));
				DrawOlapBlockData olapBlock = (DrawOlapBlockData)xs.Deserialize(sr);

				sr.Close();

				return olapBlock;
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion
	}
	#endregion

	#region ObjectContextType
	public enum ObjectContextType
	{
		/// <remarks/>
		[XmlEnum(Name = "Unknown")]
		Unknown,
        /// <remarks/>
		[XmlEnum(Name = "GlobalList")]
		GlobalList,
		/// <remarks/>
		[XmlEnum(Name = "GlobalVar")]
		GlobalVar,
		/// <remarks/>
		[XmlEnum(Name = "GlobalPOV")]
		GlobalPOV,
		/// <remarks/>
		[XmlEnum(Name = "GlobalCalc")]
		GlobalCalc,
		/// <remarks/>
		[XmlEnum(Name = "Local")]
		Local,
	}
	#endregion
	
	#region OlapBlockListType
	/// <summary>
	/// SubReportList has no XmlEnum name, and OwnList shares Local's value.
	/// </summary>
	public enum OlapBlockListType
	{
		/// <remarks/>
		[XmlEnum(Name = "None")]
		None,
		/// <remarks/>
		[XmlEnum(Name = "Local")]
		Local,
		/// <remarks/>
		[XmlEnum(Name = "Global")]
		Global,
		// The names the spreadsheet dialogs (172) use.
		OwnList = Local, SubReportList = 3,
	}
	#endregion
}
namespace EvroLix.ObjectModel
{
	#region Using Directives
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	
	using EltaNor.Common;
	using EltaNor.CommonObjectModel;
	using EltaNor.Common.Resources;
	using EltaNor.DatabaseInterfaces;
	using EltaNor.ObjectModel;
	
	using QuaneRa.Executor;
	using QuaneRa.Executor.ListObjectModel;

	using Torvodex.Olap.ObjectModel;
	using Torvodex.Olap.ObjectModel.Services;
	using EltaNor.DatabaseObjectModel;
	
	using EvroLix.WSDataProvider;
	
	using QuateTo.Controls;


	#endregion

	#region EOutputCellValue
	public enum EOutputCellValue
	{
		eOCVUniqueName	            = 0,
		eOCVCaption		            = 1,
		eOCVAttrib1		            = 2,
		eOCVAttrib2		            = 3,
		eOCVAttrib3		            = 4,
		eOCVCustomAttrib	        = 5,
		eOCVCustomAttribFormula     = 6,
		eOCVUserDefined				= 7,
		eOCVSpecialFormat			= 8,
		// The names the spreadsheet dialogs (172) use.
		CUSTOMATTRIB_D = eOCVCustomAttrib, CUSTOMTEXT = eOCVUserDefined, FmlCustomAttrib = eOCVCustomAttribFormula,
		FmlUserDefined = eOCVUserDefined, FmlValue = eOCVUniqueName, FACTFromRow = 9, FACTFromColumn = 10, CUSTOMATTRIB_N = 11,
		CUSTOMATTRIB_T = 12, TransitionalAttribute = 13, UserDefinedFormula = 14, UserDefinedIndentFormula = 15, AVAILABLE = 16,
	}
	#endregion

	#region PropertyAttachLevel
	/// <summary>
	/// Declared without an access modifier, so it is internal to its assembly.
	/// </summary>
	enum PropertyAttachLevel { Unknown, Hierarchy, Cube, Alias, ExportService };
	#endregion

	#region ListCalculator

	/// <summary>
	/// Each method resolves IListCalculationService from the connection's OLAP subsystem,
	/// deserializes the XML list model, casts it with as to the model type it expects and gets an
	/// executor keyed by list type and an identifier taken from the model.
	/// </summary>
	public class ListCalculator
	{
		IApplicationConnection appConnection;

		public ListCalculator(IApplicationConnection connection)
		{
			appConnection = connection;
		}

		/// <summary>
		/// Service lookup and deserialization run outside the try, so their exceptions reach the
		/// caller; a null service, a model that is not a ServerListModel, or an executor failure
		/// inside the try all give an empty string.
		/// </summary>
		public string GetMDXForList(string xmlModel, bool onlyStructureSelection)
		{
			// Extract The list model
			IListCalculationService listCalcService = appConnection.OlapSubSystem.GetService(typeof(IListCalculationService)) as IListCalculationService;
			ServerListModel model = ListModel.Deserialize(xmlModel) as ServerListModel;

			try
			{
				IListExecutor executor = listCalcService.GetListExecutor(ListType.Server, model.Alias.Value);
				return executor.GetMDXForList(model, onlyStructureSelection);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Unlike the DataLink and BIS variants, a null service or a model of another type throws
		/// before the try. The caller's parameters object is changed: HasCalculations is set when a
		/// hierarchy is found.
		/// </summary>
		public IMemberDataReader CalculateServerList(string xmlModel, CalculationParameters parameters)
		{
			// Extract The list model
			IListCalculationService listCalcService = appConnection.OlapSubSystem.GetService(typeof(IListCalculationService)) as IListCalculationService;
			ServerListModel model = ListModel.Deserialize(xmlModel) as ServerListModel;
			IListExecutor executor = listCalcService.GetListExecutor(ListType.Server, model.Alias.Value);

			IMemberDataReader dataReader = null;
			try
			{

				IHierarchy hierarchy = listCalcService.GetHierarchy(model);
				if (hierarchy != null)
				{
					parameters.HasCalculations = hierarchy.Calculations.Count > 0;
				}

				// No calculation runs, and null is returned, when the hierarchy has calculations
				// and GetLevelForAlea is true; exceptions inside the try also leave null.
				if (parameters.HasCalculations == false || parameters.GetLevelForAlea == false)
				{
					dataReader = executor.Calculate(model, parameters, null);
				}
			}
			catch (Exception)
			{
			}

			return dataReader;
		}

		/// <summary>
		/// Returns null when the service is missing, the XML is not a DataLinkListModel, or
		/// Calculate throws; an exception from GetListExecutor is not caught.
		/// </summary>
		public IMemberDataReader CalculateDatalinkList(string xmlModel, CalculationParameters parameters)
		{
			IListCalculationService listCalcService = this.appConnection.OlapSubSystem.GetService(typeof(IListCalculationService)) as IListCalculationService;
			if (listCalcService != null)
			{
				DataLinkListModel model = ListModel.Deserialize(xmlModel) as DataLinkListModel;

				if (model != null)
				{
					IListExecutor executor = listCalcService.GetListExecutor(ListType.DataLink, model.Alias);
					try
					{
						return executor.Calculate(model, parameters, null);
					}
					catch
					{
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same flow as CalculateDatalinkList, using BISListModel and the BIS list type.
		/// </summary>
		public IMemberDataReader CalculateBisList(string xmlModel, CalculationParameters parameters)
		{
			IListCalculationService listCalcService = appConnection.OlapSubSystem.GetService(typeof(IListCalculationService)) as IListCalculationService;
			if (listCalcService != null)
			{
				BISListModel model = ListModel.Deserialize(xmlModel) as BISListModel;

				if (model != null)
				{
					IListExecutor executor = listCalcService.GetListExecutor(ListType.BIS, model.Alias);
					try
					{
						return executor.Calculate(model, parameters, null);
					}
					catch
					{
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Keys the executor by the model's HierarchyUName; lookup and deserialization errors
		/// propagate, while a failing Calculate gives null.
		/// </summary>
		public IMemberDataReader CalculateStringList(string xmlModel, CalculationParameters parameters)
		{
			// Extract The list model
			IListCalculationService listCalcService = appConnection.OlapSubSystem.GetService(typeof(IListCalculationService)) as IListCalculationService;
			StringListModel model = ListModel.Deserialize(xmlModel) as StringListModel;
			IListExecutor executor = listCalcService.GetListExecutor(ListType.String, model.HierarchyUName.Value);

			IMemberDataReader dataReader = null;
			try
			{
				dataReader = executor.Calculate(model, parameters, null);
			}
			catch (Exception)
			{
			}
			return dataReader;
		}

	}
	#endregion

	#region Tree Load Mode
	public enum TreeLoadMode
	{
		Single, ImmediateChildren, FullRecursive
	}
	#endregion
}

namespace EvroLix.Spreadsheet.Objects
{
	#region Using Directives
	using System.Xml.Serialization;
	#endregion

	#region ControlType
	/// <summary>
	/// XML names drop the ct prefix; ChooseList has no XmlEnum name.
	/// </summary>
	public enum ControlType
	{
		/// <remarks/>
		[XmlEnum(Name = "List")]
		ctList,
		/// <remarks/>
		[XmlEnum(Name = "Combo")]
		ctCombo,
		/// <remarks/>
		[XmlEnum(Name = "Button")]
		ctButton,
		/// <remarks/>
		[XmlEnum(Name = "RadioButton")]
		ctRadioButton,
		/// <remarks/>
		[XmlEnum(Name = "Check")]
		ctCheck,
		/// <remarks/>
		[XmlEnum(Name = "Static")]
		ctStatic,
		/// <remarks/>
		[XmlEnum(Name = "ComboEdit")]
		ctComboEdit,
		// The names the spreadsheet dialogs (172) use.
		ChooseList = 7,
	}
	#endregion
	
	#region BorderType
	/// <summary>
	/// Fixed_single and Plain share the values of Simple and None.
	/// </summary>
	public enum BorderType
	{
		/// <remarks/>
		[XmlEnum(Name = "None")]
		None,
		/// <remarks/>
		[XmlEnum(Name = "Raised")]
		Raised,
		/// <remarks/>
		[XmlEnum(Name = "Sunken")]
		Sunken,
		/// <remarks/>
		[XmlEnum(Name = "Etched")]
		Etched,
		/// <remarks/>
		[XmlEnum(Name = "Bump")]
		Bump,
		/// <remarks/>
		[XmlEnum(Name = "Simple")]
		Simple,
		/// <remarks/>
		[XmlEnum(Name = "SimpleXP")]
		SimpleXP,
		// The names the spreadsheet dialogs (172) use.
		Fixed_single = Simple, Plain = None,
	}
	#endregion
	
	#region PictureType
	/// <summary>
	/// PicError is written to XML as ErrorNotSet.
	/// </summary>
	public enum PictureType
	{
		/// <remarks/>
		[XmlEnum(Name = "ErrorNotSet")]
		PicError,
		/// <remarks/>
		[XmlEnum(Name = "Metafile")]
		PicMetafile,
		/// <remarks/>
		[XmlEnum(Name = "Bitmap")]
		PicBitmap,
		/// <remarks/>
		[XmlEnum(Name = "EnhMetafile")]
		PicEnhMetafile,
		/// <remarks/>
		[XmlEnum(Name = "Jpeg")]
		PicJpeg,
	}
	#endregion
}
