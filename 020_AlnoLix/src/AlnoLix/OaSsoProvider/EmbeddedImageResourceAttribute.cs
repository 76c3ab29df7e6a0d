/*
 * Marks fields with two resource name strings, read back through Resource16 and Resource32;
 * neither constructor checks its arguments, so either value may be null.
 */
using System;

namespace AlnoLix.OaSsoProvider
{
	[AttributeUsage(AttributeTargets.Field)]
	internal class EmbeddedImageResourceAttribute : Attribute
	{
		#region Member Variables

		private string m_Resource16;
		private string m_Resource32;

		#endregion

		#region Constructors

		/// <summary>
		/// Stores the one name in both slots, so both properties return the same string.
		/// </summary>
		public EmbeddedImageResourceAttribute(string resource)
		{
			m_Resource16 = resource;
			m_Resource32 = resource;
		}
		public EmbeddedImageResourceAttribute(string resource16, string resource32)
		{
			m_Resource16 = resource16;
			m_Resource32 = resource32;
		}

		#endregion

		#region Methods & Properties

		public string Resource16
		{
			get { return m_Resource16; }
		}
		public string Resource32
		{
			get { return m_Resource32; }
		}

		#endregion
    }
}
