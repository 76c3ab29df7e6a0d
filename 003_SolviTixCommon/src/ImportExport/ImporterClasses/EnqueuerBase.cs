/*
 * Holds the Transport and DbHandler shared by the enqueuers, each of which takes one TableContent
 * during import and returns further table contents derived from it.
 */
using SolviTix.Common.ImportExport.Format;
using System.Collections.Generic;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	internal abstract class EnqueuerBase: IEnqueuer
	{
		#region fields

		private Transport _transport;
		private DbHandler _dbHandler;
        
        #endregion

        #region construction

        public EnqueuerBase(Transport transport, DbHandler dbHandler)
		{
			_transport = transport;
			_dbHandler = dbHandler;
		}

		#endregion

		#region properties

		protected Transport Transport
		{
			get { return _transport; }
			set { _transport = value; }
		}

		protected DbHandler DbHandler
		{
			get { return _dbHandler; }
			set { _dbHandler = value; }
		}

		#endregion

		#region public interface

		public abstract List<TableContentClass> Enqueue(TableContentClass tableContent);

		#endregion
	}
}
