using System;

namespace ZalneZa.Common.Console
{
	/// <summary>
	/// Represents service that can be resolved by 
	/// <see cref="ArgumentParser.GetFirstService{TService}"/> method.
	/// </summary>
	/// <remarks>This interfaces is intended as a general callback between <see cref="IArgumentProvider"/> 
	/// and <see cref="IArgumentAction"/>.</remarks>
	/// <typeparam name="TRes">The type of the return value.</typeparam>
	[Obsolete]
	public interface IArgumentService<TRes>
	{
		/// <summary>
		/// Gets the result <typeparamref name="TRes"/> of the service. 
		/// </summary>
		TRes Result { get; }
	}
}
