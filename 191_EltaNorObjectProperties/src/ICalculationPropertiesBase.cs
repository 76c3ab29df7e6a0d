/*
 * Carries one calculation; ICalculationTypeConverter, named in the attribute, reads this field
 * from context.Instance to build the name and description entries.
 */
using System.ComponentModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(ICalculationTypeConverter))]
	public class ICalculationPropertiesBase
	{
		#region Fields (1) 

        public ICalculation
			ICalculation;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public ICalculationPropertiesBase(ICalculation icalculation)
		{
			this.ICalculation = icalculation;
		}

		#endregion Constructors 
	}
}
