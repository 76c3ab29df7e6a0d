using System;

namespace ZalneZa.Common.Console.Common
{
	/// <summary>
	/// Represents task contract to be used in <see cref="DatabaseTaskExecutor"/>.
	/// </summary>
	[Obsolete]
	public interface IDatabaseProviderTask
	{
		/// <summary>
		/// Executes before the provider specific logic.		
		/// </summary>
		void Before();

		/// <summary>
		/// Executes on SQL Server specific logic.		
		/// </summary>
		void SqlServer();

		/// <summary>
		/// Executes on Oracle specific logic.	
		/// </summary>
		void Oracle();

		/// <summary>
		/// Executes after the provider specific logic.		
		/// </summary>
		void After();
	}
}
