using System;

using AlnoLix.Tree;

using AlnoLix.LogAPI;



namespace AlnoLix.Tree
{
	/// <summary>
	/// This class contains debug methods for the Data Access Layer.
	/// </summary>
	internal sealed class DebugTree
	{
		private DebugTree()
		{
			// Prevents Instantiation
		}

		/// <summary>
		/// This overload ignores all of its arguments, so database exceptions reported through it
		/// are not recorded.
		/// </summary>
		public static void WriteDBException(
			string message,
			string objectType, string guid, string systemType,
			Exception exc)
		{
		}

		public static void WriteDBException(
			string message,
			Exception exc)
		{
			// Empty strings stand in for the object details that are not known.
			WriteDBException(message, string.Empty, string.Empty, string.Empty, exc);
		}

	}
}
