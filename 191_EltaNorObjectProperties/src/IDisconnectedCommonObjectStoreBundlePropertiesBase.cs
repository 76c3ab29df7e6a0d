/*
 * Holds a disconnected bundle under IDisconnectedCommonObjectStoreBundleTypeConverter.
 * DisconnectedCommonObjectStoreBundleProperties joins this field's RepositoryName,
 * ReportCatalogName and ProjectName with slashes, for example R/C/P, as its object name.
 */
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(IDisconnectedCommonObjectStoreBundleTypeConverter))]
	public class IDisconnectedCommonObjectStoreBundlePropertiesBase
	{
		#region Fields (1) 

        public IDisconnectedCommonObjectStoreBundle
            IDisconnectedCommonObjectStoreBundle;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public IDisconnectedCommonObjectStoreBundlePropertiesBase(IDisconnectedCommonObjectStoreBundle idisconnectedcommonobjectstorebundle)
		{
			this.IDisconnectedCommonObjectStoreBundle = idisconnectedcommonobjectstorebundle;
		}

		#endregion Constructors 
	}
}
