using System.Resources;

namespace ZalneZa.Common.Extenders
{
	public static class ResourceManagerExtender
	{
		/// <summary>
		/// The resource whose name is the format filled with the arguments: ("Mode_{0}_Name", Mode.A) reads "Mode_A_Name".
		/// </summary>
		public static string GetString(this ResourceManager manager, string nameFormat, params object[] args)
		{
			return manager.GetString(string.Format(nameFormat, args));
		}
	}
}
