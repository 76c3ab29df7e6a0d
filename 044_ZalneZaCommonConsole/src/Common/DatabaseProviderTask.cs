using System;

namespace ZalneZa.Common.Console.Common
{
	/// <summary>
	/// Represents base class for database provider dependent tasks which
	/// execution is driven by <see cref="DatabaseTaskExecutor"/>.
	/// Provides default behaviour for lifecycle methods.
	/// </summary>
	[Obsolete]
	public abstract class DatabaseProviderTask : IDatabaseProviderTask
	{
		/// <summary>
		/// Executes before the provider specific logic.
		/// Default behaviour is no-op.
		/// </summary>		
		public virtual void Before() { }

		/// <summary>
		/// Executes on SQL Server specific logic.
		/// Default behaviour is no-op.
		/// </summary>		
		public virtual void SqlServer() { }

		/// <summary>
		/// Executes on Oracle specific logic.
		/// Default behaviour is no-op.
		/// </summary>		
		public virtual void Oracle() { }

		/// <summary>
		/// Executes after the provider specific logic.
		/// Default behaviour is no-op.
		/// </summary>		
		public virtual void After() { }
	}
}
