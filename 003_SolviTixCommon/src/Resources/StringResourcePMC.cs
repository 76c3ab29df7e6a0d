/*
 * Exposes one shared resource manager for this library's strings, created on first access to
 * Singleton and backed by the resources tied to the StringResourcePMC type.
 */
using System.Resources;
using System.Xml.Serialization;

namespace SolviTix.Common.Resources
{	
	/// <summary>
	/// Resource manager for the strings of this library, available as a singleton.
	/// </summary>
	public class StringResourcePMC : UICultureResourceManager
	{
		//----------------------------------------------------------
		#region Konstruktoren
		private static StringResourcePMC m_refStringResource;
		public StringResourcePMC() : this(null)
		{
		}

		public StringResourcePMC(string strDefaultCulture) : 
			base(typeof(StringResourcePMC), strDefaultCulture)
		{
		}

		#endregion Konstruktoren
		#region Properties

		public static StringResourcePMC Singleton
		{
			get
			{
				if (m_refStringResource == null)
				{
					// Passing no culture makes the base constructor take the calling thread's
					// current UI culture at the moment of first access.
					m_refStringResource = new StringResourcePMC();
				}
				return m_refStringResource;
			}
		}
		#endregion Properties
	}
}
