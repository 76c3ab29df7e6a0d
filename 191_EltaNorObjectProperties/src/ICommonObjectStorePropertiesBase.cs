/*
 * Holds a common object store connection under ICommonObjectStoreTypeConverter.
 * CommonObjectStoreProperties reports the connection's Parent.Name as its object name.
 */
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(ICommonObjectStoreTypeConverter))]
	public class ICommonObjectStorePropertiesBase
	{
		#region Fields

		public ICOSConnection
			ICommonObjectStore;
		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public ICommonObjectStorePropertiesBase(ICOSConnection icommonobjectstore)
		{
			this.ICommonObjectStore = icommonobjectstore;
		}
		#endregion
	}
}
