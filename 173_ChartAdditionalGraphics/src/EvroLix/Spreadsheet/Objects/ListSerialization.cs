/*
 * Copies field values between native structs reached by pointer (the "twin") and managed data
 * objects, with one static class per struct kind. UpdateDataFromTwin copies native to managed and
 * UpdateTwinFromData copies the other way, and both do nothing when either argument is null.
 * Composite converters call the smaller ones on the addresses of embedded fields: DrawObject uses
 * format, rectangles, points and style, and style uses brush and pen. Some copies change
 * representation: pen colours swap the red and blue bytes, and unsigned 16-bit widths pass through
 * signed shorts.
 */
using System;
using System.Runtime.InteropServices;
using EvroLix.Spreadsheet.Visual;
using EvroLix.ObjectModel.DrawObjects;


namespace EvroLix.Spreadsheet.Objects
{
	// -----------------------------------------------------------------
	// ListSerialization
	// -----------------------------------------------------------------
	internal class ListSerialization
	{
		/// <summary>
		/// This type only has the native-to-managed direction.
		/// </summary>
		static public unsafe void UpdateDataFromTwin (SListSerialization* twin, ListSerializationData data)
		{
			if (twin != null && data != null)
			{
				// Any non-zero native integer becomes true, and only zero becomes false.
				data.IsClientSerialization = (twin->isClientSerialization != 0);
				data.XmlStrList = new string (twin->xmlStrList.GetString ());
			}
		}
	}

	// -----------------------------------------------------------------
	// SINDEX
	// -----------------------------------------------------------------
	internal class Index
	{
		static public unsafe void UpdateDataFromTwin (SINDEX* twin, IndexData data)
		{
			if (twin != null && data != null)
			{
				data.Idx = twin->idx;
			}
		}

		static public unsafe void UpdateTwinFromData (IndexData data, SINDEX* twin)
		{
			if (twin != null && data != null)
			{
				twin->idx = data.Idx;
			}
		}
	}

	// -----------------------------------------------------------------
	// SIDX_FORMAT
	// -----------------------------------------------------------------
	internal class IdxFormat
	{
		static public unsafe void UpdateDataFromTwin (SIDX_FORMAT* twin, IdxFormatData data)
		{
			if (twin != null && data != null)
			{
				// The data object is passed on as IndexData, so data.Idx is written twice. The
				// outer twin->idx is assigned last and is the value kept.
				Index.UpdateDataFromTwin (&twin->index, data);
				data.Idx = twin->idx;
			}
		}
		static public unsafe void UpdateTwinFromData (IdxFormatData data, SIDX_FORMAT* twin)
		{
			if (twin != null && data != null)
			{
				// In this direction the same data.Idx goes into both twin->index.idx and
				// twin->idx.
				Index.UpdateTwinFromData (data, &twin->index);
				twin->idx = data.Idx;
			}
		}
	}

	// -----------------------------------------------------------------
	// CSDrawObjectFormat
	// -----------------------------------------------------------------
	internal class DrawObjectFormat
	{
		static public unsafe void UpdateDataFromTwin (CSDrawObjectFormat* twin, DrawObjectFormatData data)
		{
			if (twin != null && data != null)
			{
				// The raw integer bits become the enum value unchanged, including bits that match
				// no named flag.
				data.Flags = (DrawObjectFlags)twin->flags;
			}
		}
		static public unsafe void UpdateTwinFromData (DrawObjectFormatData data, CSDrawObjectFormat* twin)
		{
			if (twin != null && data != null)
			{
				twin->flags = (int)data.Flags;
			}
		}
	}

	// -----------------------------------------------------------------
	// SOBJPOINT
	// -----------------------------------------------------------------
	internal class ObjPoint
	{
		/// <summary>
		/// x, y, r and c are copied one to one in both directions, with no conversion.
		/// </summary>
		static public unsafe void UpdateDataFromTwin (SOBJPOINT* twin, ObjPointData data)
		{
			if (twin != null && data != null)
			{
				data.XCoordinate = twin->x;
				data.YCoordinate = twin->y;
				data.RCoordinate = twin->r;
				data.CCoordinate = twin->c;
			}
		}
		static public unsafe void UpdateTwinFromData (ObjPointData data, SOBJPOINT* twin)
		{
			if (twin != null && data != null)
			{
				twin->x = data.XCoordinate;
				twin->y = data.YCoordinate;
				twin->r = data.RCoordinate;
				twin->c = data.CCoordinate;
			}
		}

	}

	// -----------------------------------------------------------------
	// CSLRect
	// -----------------------------------------------------------------
	internal class LRect
	{
		static public unsafe void UpdateDataFromTwin (CSLRect* twin, LRectData data)
		{
			if (twin != null && data != null)
			{
				data.LeftCoordinate = twin->left;
				data.TopCoordinate = twin->top;
				data.RightCoordinate = twin->right;
				data.BottomCoordinate = twin->bottom;
			}
		}

		static public unsafe void UpdateTwinFromData (LRectData data, CSLRect* twin)
		{
			if (twin != null && data != null)
			{
				twin->left = data.LeftCoordinate;
				twin->top = data.TopCoordinate;
				twin->right = data.RightCoordinate;
				twin->bottom = data.BottomCoordinate;
			}
		}
	}

	// -----------------------------------------------------------------
	// CSheetPoint
	// -----------------------------------------------------------------
	internal class LPoint
	{
		static public unsafe void UpdateDataFromTwin (CSheetPoint* twin, LPointData data)
		{
			if (twin != null && data != null)
			{
				data.x = twin->x;
				data.y = twin->y;
			}
		}

		/// <summary>
		/// Same copy as the CSheetPoint overload; the two overloads differ only in the native
		/// struct type.
		/// </summary>
		static public unsafe void UpdateDataFromTwin (CLPoint* twin, LPointData data)
		{
			if (twin != null && data != null)
			{
				data.x = twin->x;
				data.y = twin->y;
			}
		}
		
		static public unsafe void UpdateTwinFromData (LPointData data, CSheetPoint* twin)
		{
			if (twin != null && data != null)
			{
				twin->x = data.x;
				twin->y = data.y;
			}
		}
		static public unsafe void UpdateTwinFromData (LPointData data, CLPoint* twin)
		{
			if (twin != null && data != null)
			{
				twin->x = data.x;
				twin->y = data.y;
			}
		}
	}

	// -----------------------------------------------------------------
	// CSGrPen
	// -----------------------------------------------------------------
	internal class GrPen
	{
		static public unsafe void UpdateDataFromTwin (CSGrPen* twin, GrPenData data)
		{
			if (twin != null && data != null)
			{
				// The native colour keeps red in bits 0-7, green in 8-15 and blue in 16-23.
				// FromArgb with three components sets alpha to 255. For example, 0x00336699 gives
				// r=0x99, g=0x66, b=0x33, and ToArgb returns 0xFF996633.
				System.Drawing.Color color = System.Drawing.Color.FromArgb ((int)twin->color & 0xff, ((int)twin->color >> 8) & 0xff, ((int)twin->color >> 16) & 0xff);
				data.Color = (uint)color.ToArgb ();
				// The casts from unsigned to short keep the bits, so a width of 40000 becomes
				// -25536 here and turns back into 40000 in UpdateTwinFromData.
				data.Width = (short)twin->width;
				data.EndWidth = (short)twin->endWidth;
				data.Head = twin->head;
				data.End = twin->end;
				data.Style = twin->style;
				data.Distance = (short)twin->distance;
				data.Length = (short)twin->length;
			}
		}

		static public unsafe void UpdateTwinFromData (GrPenData data, CSGrPen* twin)
		{
			if (twin != null && data != null)
			{
				uint colorArgb = data.Color;
				// This reverses the byte swap and drops alpha. For example, 0xFF996633 gives 0x99
				// | 0x330000 | 0x6600 = 0x00336699.
				twin->color = (int)(((colorArgb >> 16) & 0xff) | ((colorArgb & 0xff) << 16) | (colorArgb & 0x0000ff00));
				twin->width = (ushort)data.Width;
				twin->endWidth = (ushort)data.EndWidth;
				twin->head = data.Head;
				twin->end = data.End;
				twin->style = data.Style;
				twin->distance = (ushort)data.Distance;
				twin->length = (ushort)data.Length;
			}
		}
	}

	// -----------------------------------------------------------------
	// CSGrBrush
	// -----------------------------------------------------------------
	internal class GrBrush
	{
		static public unsafe void UpdateDataFromTwin (CSGrBrush* twin, GrBrushData data)
		{
			if (twin != null && data != null)
			{
				data.Type = (byte) twin->type;
				// Unlike GrPen, the brush colours are copied bit for bit, with no red/blue swap
				// and no alpha added.
				data.Color = (uint)twin->color;
				data.ColorBackground = (uint)twin->colorBackground;
				data.Distance = (short)twin->distance;
				data.Style = (byte)twin->style;
				data.CenterX = twin->centerX;
				data.CenterY = twin->centerY;
				data.Margin = twin->margin;
				data.LineWidth = (short)twin->lineWidth;
			}
		}

		static public unsafe void UpdateTwinFromData (GrBrushData data, CSGrBrush* twin)
		{
			if (twin != null && data != null)
			{
				twin->type = data.Type;
				twin->color = (int)data.Color;
				twin->colorBackground = (int)data.ColorBackground;
				twin->distance = (ushort)data.Distance;
				twin->style = data.Style;
				twin->centerX = data.CenterX;
				twin->centerY = data.CenterY;
				twin->margin = data.Margin;
				twin->lineWidth = (ushort)data.LineWidth;
			}
		}
	}

	// -----------------------------------------------------------------
	// CSGrFont
	// -----------------------------------------------------------------
	internal class GrFont
	{
		/// <summary>
		/// Fonts are only copied native to managed.
		/// </summary>
		static public unsafe void UpdateDataFromTwin (CSGrFont* twin, GrFontData data)
		{
			if (twin != null && data != null)
			{
				// Reads the face name as UTF-16 text up to the first null character in the native
				// buffer.
				data.FaceName = Marshal.PtrToStringUni (new IntPtr(twin->faceName));
				data.Angle = twin->angle;
				data.Escapement = twin->escapement;
				data.Orientation = twin->orientation;
				data.CharSet = twin->charSet;
				data.OutPrecision = twin->outPrecision;
				data.ClipPrecision = twin->clipPrecision;
				data.Quality = twin->quality;
				data.PitchAndFamily = twin->pitchAndFamily;
			}
		}
	}

	// -----------------------------------------------------------------
	// CSDrawStyle
	// -----------------------------------------------------------------
	internal class DrawStyle
	{
		static public unsafe void UpdateDataFromTwin (CSDrawStyle* twin, DrawStyleData data)
		{
			if (twin != null && data != null)
			{
				// Brush is copied before pen. If data.Brush or data.Pen is null, the nested call
				// skips that part.
				GrBrush.UpdateDataFromTwin (&twin->brush, data.Brush);
				GrPen.UpdateDataFromTwin (&twin->pen, data.Pen);
			}
		}
		static public unsafe void UpdateTwinFromData (DrawStyleData data, CSDrawStyle* twin)
		{
			if (twin != null && data != null)
			{
				GrBrush.UpdateTwinFromData (data.Brush, &twin->brush);
				GrPen.UpdateTwinFromData (data.Pen, &twin->pen);
			}
		}
	}
	
	// -----------------------------------------------------------------
	// CSDrawObject
	// -----------------------------------------------------------------
	internal class DrawObject
	{
		/// <summary>
		/// Only the native-to-managed direction exists for draw objects.
		/// </summary>
		static public unsafe void UpdateDataFromTwin (CSDrawObject* twin, DrawObjectData data)
		{
			if (twin != null && data != null)
			{
				DrawObjectFormat.UpdateDataFromTwin (&twin->format, data.State);
				LRect.UpdateDataFromTwin (&twin->m_Rect, data.Obj);
				LRect.UpdateDataFromTwin (&twin->m_Frame, data.Frame);

				// Both vertex lists are cleared and rebuilt with exactly two entries on every
				// call. This reads twin->vertices[0..1] and twin->surVertices[0..1], so each
				// native array must hold at least two points.
				data.Vertices.Clear ();
				for (int j = 0; j < 2; j++)
				{
					data.Vertices.Add (new ObjPointData ());
					ObjPoint.UpdateDataFromTwin (&twin->vertices [j], data.Vertices [j]);
				}

				data.SurVertices.Clear ();
				for (int j = 0; j < 2; j++)
				{
					data.SurVertices.Add (new ObjPointData ());
					ObjPoint.UpdateDataFromTwin (&twin->surVertices [j], data.SurVertices [j]);
				}
				
				// The name is rebuilt as a new managed string from what the native name object's
				// GetString returns.
				data.Name = new string (twin->name.GetString ());
				
				DrawStyle.UpdateDataFromTwin (&twin->style, data.DrawStyle);
			}
		}
	}

	// -----------------------------------------------------------------
	// COutputCell
	// -----------------------------------------------------------------
	internal class OutputCell
	{
		/// <summary>
		/// Maps ectData to CellData, ectRow to CellRow and ectHeader to CellColumn. Any other value
		/// trips the assertion in debug builds and falls back to CellColumn.
		/// </summary>
		static private EOutputCellType OutputCellTypeFromTwin (IndexCellType.EOutputCellType type)
		{
			switch (type)
			{
			case IndexCellType.EOutputCellType.ectData:
				return EOutputCellType.CellData;
			case IndexCellType.EOutputCellType.ectRow:
				return EOutputCellType.CellRow;
			case IndexCellType.EOutputCellType.ectHeader:
				return EOutputCellType.CellColumn;
			default:
				System.Diagnostics.Debug.Assert (false);
				break;
			}
			return EOutputCellType.CellColumn;
		}

		/// <summary>
		/// This is the exact inverse of OutputCellTypeFromTwin for the three known values. Any
		/// other value asserts in debug builds and falls back to ectHeader.
		/// </summary>
		static private IndexCellType.EOutputCellType OutputCellTypeFromData (EOutputCellType type)
		{
			switch (type)
			{
			case EOutputCellType.CellData:
				return IndexCellType.EOutputCellType.ectData;
			case EOutputCellType.CellRow:
				return IndexCellType.EOutputCellType.ectRow;
			case EOutputCellType.CellColumn:
				return IndexCellType.EOutputCellType.ectHeader;
			default:
				System.Diagnostics.Debug.Assert (false);
				break;
			}
			return IndexCellType.EOutputCellType.ectHeader;
		}
	}
}
