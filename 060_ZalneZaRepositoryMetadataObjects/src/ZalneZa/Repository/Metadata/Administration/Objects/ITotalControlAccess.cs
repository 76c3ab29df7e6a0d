/*
 * WithTotalControl returns an IDisposable, so callers can scope it with using.
 */
using System;

namespace ZalneZa.Repository.Metadata.Administration.Objects
{
	public interface ITotalControlAccess
	{
		#region Public Methods

		IDisposable WithTotalControl();

		#endregion
	}
}
