/*
 * Wraps a calculation collection in an object whose TypeConverter attribute names
 * ICalculationCollectionTypeConverter as the converter TypeDescriptor uses for this type.
 */
using System.ComponentModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;
using EltaNor.ObjectModel;
using System.ComponentModel.Design;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(ICalculationCollectionTypeConverter))]
	public class ICalculationCollectionPropertiesBase
	{
		#region Fields (1) 

        /// <summary>
        /// Set by the constructor; CalculationCollectionProperties subscribes to and unsubscribes
        /// from this collection's Refreshed event.
        /// </summary>
        public ICalculations
			ICalculationCollection;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public ICalculationCollectionPropertiesBase(ICalculations icalculationcollection)
		{
			this.ICalculationCollection = icalculationcollection;
		}

		#endregion Constructors 
	}
}
