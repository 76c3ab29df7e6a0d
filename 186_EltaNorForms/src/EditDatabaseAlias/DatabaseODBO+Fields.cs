using System.Windows.Forms;

using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.Forms.EditDatabaseAlias
{
	internal partial class DatabaseODBO
	{
		#region Fields

		/// <summary>
		/// Pointer to parent connections and subsystem objects.
		/// </summary>
		private IApplicationConnection _appConnection;

		// editable alias
		IDatabaseAlias _databaseAlias;

		// edit existing alias or create new
		bool  _editAlias;

		/// <summary>
		/// May be null, in which case database changes are not reported.
		/// </summary>
		IDatabaseSubControlCallback _callback;

		#endregion

		/// <summary>
		/// Both providers are created in InitializeErrorProviders.
		/// </summary>
		private ErrorProvider _epServerName;

		private ErrorProvider _epDatabaseName;
	}
}
