/*
 * Paints a shape with a single color. The pen and the brush are each created on every call from
 * the color index resolved by the base GetColor, so the caller owns and must dispose them.
 * HasTransparentColors resolves the color the same way and is true when its alpha is below 255.
 * Because the interior is already solid, converting it returns the same instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition
{
	[Serializable]
	[DataContract]
	class SolidColorInterior : Painter, ISolidColorInterior
	{
		[DataMember(Name = "ColorIndex")]
		ColorIndex _color;

		[DataMember(Name = "DefaultCenter")] 
		public bool HasCommonCenter { get; set; }

		[DataMember(Name = "Enabled")] 
		private bool _isEnabled = true;

		public SolidColorInterior(IColorTable colorTable, ColorIndex color) : base(colorTable)
		{
			Color = color;
		}

		public ColorIndex Color
		{
			get
			{
				return _color;
			}
			set
			{
				_color = value;
			}
		}

		public override Pen GetPen(Graphics graphics, GraphicsPath shapePath)
		{
			return new Pen(GetColor(_color));
		}

		public override Brush GetBrush(Graphics graphics, GraphicsPath shapePath)
		{
			return new SolidBrush(GetColor(_color));
		}

		public InteriorDefinitionType InteriorDefinitionType
		{
			get { return InteriorDefinitionType.Solid; }
		}

		public bool Enabled 
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				_isEnabled = value;
			}
		}

		public bool HasTransparentColors
		{
			get
			{
				if (GetColor(_color).A < 255)
					return true;
				return false;
			}
		}

		public IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory)
		{
			// This returns the instance itself, not a copy, so changes made through the result
			// also affect this interior.
			return this;
		}
	}
}
