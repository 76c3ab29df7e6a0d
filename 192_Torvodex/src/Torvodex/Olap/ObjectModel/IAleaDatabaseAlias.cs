using AlnoLix.ObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Summary description for IAleaDatabaseAlias.
	/// </summary>
	public interface IAleaDatabaseAlias : IOlapDatabaseAlias
   {
        /// <summary>
        /// Gets the internal name of the Alea engine.
        /// </summary>
        string NativeServerName
        {
            get;
        }

        /// <summary>
        /// Gets the internal database id of the Alea engine. 
        /// </summary>
        string NativeDatabaseName
        {
            get;
        }

        /// <summary>
        /// Gets the unassigned dimensions.
        /// </summary>
        IDimensions UnassignedDimensions
        {
            get;
        }
   }
}
