using System;

namespace ZalneZa.Common.Console.Help
{
	/// <summary>
	/// Represents help provider.
	/// Provides all the necessary functionality for the console application 
	/// to show complete and formatted information about 
	/// available arguments and tasks.
	/// </summary>
	[Obsolete]
	public interface IHelpProvider
	{
		/// <summary>
		/// Gets the help description.
		/// </summary>		
		string HelpDescription { get; }

		/// <summary>
		/// Writes help into the specified help context <paramref name="ctx"/>.
		/// </summary>		
		void WriteHelp(HelpContext ctx);
	}
}
