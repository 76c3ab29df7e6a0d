using AlnoLix.ServerConnect;

namespace FendeZo
{
    /// <summary>
	/// ClassFactoryDatabaseSource is used internal by COM to implement a factory method to create instance of objects class.
	/// </summary>
  
    internal class ClassFactoryDatabaseSource
	{
		/// <summary>
		/// No create methods are defined here.
		/// </summary>
		protected internal ClassFactoryDatabaseSource(){}
	}
}
