namespace FendeZo
{
	/// <summary>
	/// Internal only shared string
	/// </summary>
	internal class ClassFactorySharedString
	{
		/// <summary>
		/// The constructor is empty, and the class declares no members.
		/// </summary>
		protected internal ClassFactorySharedString()
		{
		}
	}
}
