/*
 * Defines an interior that paints nothing. Its pen and brush are fresh copies of the transparent
 * stock ones, it reports type None, no transparent colors and no common center, and it converts to
 * a solid interior built from color index 0. The only state it keeps is the serialized Enabled
 * flag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors
{
	[Serializable]
	[DataContract]
	class EmptyInterior : Painter, IInteriorDefinition
	{
		[DataMember(Name = "Enabled")] 
		private bool _isEnabled = true;

		public EmptyInterior()
			: base(Colors.ColorTable.Empty)
		{
		}

		public override Pen GetPen(Graphics graphics, GraphicsPath shapePath)
		{
			// The stock pen is shared, so a clone is returned that the caller owns and can
			// dispose.
			return (Pen)Pens.Transparent.Clone();
		}

		public override Brush GetBrush(Graphics graphics, GraphicsPath shapePath)
		{
			return (Brush)Brushes.Transparent.Clone();
		}

		public InteriorDefinitionType InteriorDefinitionType
		{
			get { return InteriorDefinitionType.None; }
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
				return false;
			}
		}


		public bool HasCommonCenter
		{
			get
			{
				return false;
			}
			// The setter discards the value, so reading the property still gives false.
			set
			{
			}
		}

		public IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory)
		{
			return interiorFactory.CreateSimple(0);
		}
	}
}
