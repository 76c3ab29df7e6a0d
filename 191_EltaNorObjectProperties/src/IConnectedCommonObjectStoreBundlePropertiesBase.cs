/*
 * Holds a connected bundle under IConnectedCommonObjectStoreBundleTypeConverter.
 * ConnectedCommonObjectStoreBundleProperties joins this field's RepositoryName, ReportCatalogName
 * and ProjectName with slashes, for example R/C/P, as its object name.
 */
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(IConnectedCommonObjectStoreBundleTypeConverter))]
	public class IConnectedCommonObjectStoreBundlePropertiesBase
	{
		#region Fields (1) 

        public IConnectedCommonObjectStoreBundle
            IConnectedCommonObjectStoreBundle;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public IConnectedCommonObjectStoreBundlePropertiesBase(IConnectedCommonObjectStoreBundle iconnectedcommonobjectstorebundle)
		{
			this.IConnectedCommonObjectStoreBundle = iconnectedcommonobjectstorebundle;
		}

		#endregion Constructors 
	}
}
