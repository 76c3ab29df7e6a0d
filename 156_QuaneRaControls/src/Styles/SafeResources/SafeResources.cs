using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuaneRaControls.Styles.SafeResources
{
	/// <summary>
	/// Represents a pen for drawing.
	/// Immutable instances are safely handled by copying on wish.
	/// </summary>
	internal class SafePen : SafeResource<Pen>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SafePen"/> class.
		/// </summary>
		/// <param name="pen">Object to encapsulate.</param>
		/// <param name="mutable">Object type.</param>
		public SafePen(Pen pen, bool mutable = false)
			: base(pen, mutable)
		{
		}

		/// <summary>
		/// Gets or sets the pen color.
		/// </summary>
		public Color Color
		{
			[SuppressMessage("Microsoft.Usage", "CA9998:AccessMutableWithoutCopyingOrLockingField")]
			get
			{
				// Non-solid pens report Color.Empty.
				return Object.PenType == PenType.SolidColor ? Object.Color : Color.Empty;
			}

			[SuppressMessage("Microsoft.Usage", "CA9998:AccessMutableWithoutCopyingOrLockingField")]
			set
			{
				if (Object.Brush is SolidBrush)
				{
					if (Object.Color != value)
					{
						// A pen that is not mutable may be shared, so it is cloned before the
						// change and the copy is marked mutable.
						if (Mutable == false)
						{
							Object = (Pen)Object.Clone();
							Mutable = true;
						}
						Object.Color = value;
					}
				}
				else
				{
					float w = Object.Width;
					// A pen with a non-solid brush is replaced by a new solid pen of the same
					// width. Any dash style it had is lost.
					Object = new Pen(value, w);
				}
			}
		}

		/// <summary>
		/// Gets or sets the dash style.
		/// </summary>
		public DashStyle DashStyle
		{
			get { return Object.DashStyle; }

			[SuppressMessage("Microsoft.Usage", "CA9998:AccessMutableWithoutCopyingOrLockingField")]
			set
			{
				if (Object.DashStyle != value)
				{
					if (Mutable == false)
					{
						Object = (Pen)Object.Clone();
						Mutable = true;
					}
					Object.DashStyle = value;
				}
			}
		}
	}

	/// <summary>
	/// Represents a brush for drawing.
	/// Immutable instances are safely handled by copying on wish.
	/// </summary>
	internal class SafeBrush : SafeResource<Brush>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SafeBrush"/> class.
		/// </summary>
		/// <param name="brush">Object to encapsulate.</param>
		/// <param name="mutable">Object type.</param>
		public SafeBrush(Brush brush, bool mutable = false)
			: base(brush, mutable)
		{
		}
	}
}
