using System;

namespace ZalneZa.Common.Console.Common
{
	/// <summary>
	/// Provides base class for all <see cref="IArgumentService{TRes}"/> services that 
	/// are resolved by <see cref="ArgumentAction"/> and are db-provider dependent.
	/// </summary>
	/// <typeparam name="T">Type of service result.</typeparam>
	[Obsolete]
	public abstract class ProviderArgService<T> : IArgumentService<T>
	{
		#region properties

		/// <summary>
		/// Gets the result <typeparamref name="T"/> of the service. 
		/// </summary>
		public T Result { get; protected set; }

		#endregion
	}
}
