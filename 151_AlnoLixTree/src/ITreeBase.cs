using System;
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Interface for all Objects
	/// </summary>
	public interface ITreeBase
	{
		/// <summary>
		/// Returns the Objects Identification
		/// </summary>
		/// <returns>the ObjectID</returns>
		Guid Identification();
		/// <summary>
		/// Returns the ObjectType
		/// </summary>
		/// <returns>Type of the Object</returns>
		string ObjectType();
	}
}
