/*
 * Looks up localized strings through one ResourceManager, created on the first call from the
 * executing assembly, and returns null for a name it lacks.
 */
namespace EltaNor.ObjectProperties
{
	internal sealed class TheResources
	{
		public static string GetString(string @string)
		{
			// The manager is built lazily on first use and reused after that.
			if (_resourceManager == null)
			{
				_resourceManager = new System.Resources.ResourceManager("EltaNor.ObjectProperties.ICommonObjectStoreTypeConverter", System.Reflection.Assembly.GetExecutingAssembly());
			}
			return _resourceManager.GetString(@string);
		}
		private static System.Resources.ResourceManager _resourceManager = null;
	}
}
