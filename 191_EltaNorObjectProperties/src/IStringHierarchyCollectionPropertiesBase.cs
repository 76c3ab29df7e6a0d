/*
 * Holds a string hierarchy collection under IStringHierarchyCollectionTypeConverter.
 * StringHierarchyCollectionProperties hooks this field's Refreshed event, whose handler takes
 * StringHierarchyCollectionEventArgs, and raises its own Refresh with EventArgs.Empty instead.
 */
using System.ComponentModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;
using EltaNor.ObjectModel;
using System.ComponentModel.Design;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(IStringHierarchyCollectionTypeConverter))]
	public class IStringHierarchyCollectionPropertiesBase
	{
		#region Fields (1) 

        public IStringHierarchyCollection
			IStringHierarchyCollection;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public IStringHierarchyCollectionPropertiesBase(IStringHierarchyCollection istringhierarchycollection)
		{
			this.IStringHierarchyCollection = istringhierarchycollection;
		}

		#endregion Constructors 
	}
}
