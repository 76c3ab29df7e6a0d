using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	/// <summary>
	/// An entry of the gradient type list: its shown name, its type, and a sample interior of that type for the
	/// entry's swatch.
	/// </summary>
	public class GradientValue
	{
		public GradientValue(string name, GradientType type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; private set; }

		public GradientType Type { get; private set; }

		/// <summary>A new interior of this type from the factory; null without a factory.</summary>
		public IInteriorDefinition GetInteriorDefinition(IInteriorFactory factory)
		{
			if (factory == null)
				return null;
			switch (Type)
			{
				case GradientType.Linear: return factory.CreateLinearGradient();
				case GradientType.Radial: return factory.CreateRadialGradient();
				case GradientType.RadialFixed: return factory.CreateRadialFixedGradient();
				case GradientType.Rectangular: return factory.CreateRectangularGradient();
				case GradientType.RectangularFixed: return factory.CreateRectangularFixedGradient();
				case GradientType.Triangular: return factory.CreateTriangularGradient();
				case GradientType.Path: return factory.CreatePathGradient();
				default: return null;
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
