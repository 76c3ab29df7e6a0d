/*
 * Holds a list collection under IListCollectionTypeConverter. ListCollectionProperties adds a
 * handler to this field's Refreshed event in its constructor and removes it in Detach.
 */
using System.ComponentModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;
using EltaNor.ObjectModel;
using System.ComponentModel.Design;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(IListCollectionTypeConverter))]
	public class IListCollectionPropertiesBase
	{
		#region Fields (1) 

        public ILists
			IListCollection;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public IListCollectionPropertiesBase(ILists ilistcollection)
		{
			this.IListCollection = ilistcollection;
		}

		#endregion Constructors 
	}
}
