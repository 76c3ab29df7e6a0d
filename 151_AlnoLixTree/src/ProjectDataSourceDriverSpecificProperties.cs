/*
 * Holds the driver-specific settings of a project data source and turns them into XML and back.
 * Serialize builds a DriverSpecificSettings root holding a Version element with "0001", then one
 * element per property, and returns the markup. Deserialize loads that markup and reads Version;
 * only when it is 1 or more does it copy each element it finds into the matching property. The
 * string setters replace null with an empty string, so the string getters never return null, and
 * Deserialize reports any failure only through a false return.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Xml;

	public class ProjectDataSourceDriverSpecificProperties
 {
		/// <summary>
		/// Stiamo leggendo la versione 0001.
		/// </summary>
		const string VERSION_HEADER = "0001";

		private int m_AleaEVAState;

		private string m_CustomProperties = string.Empty;

		private string m_ASLogFile = string.Empty;

		private string m_SAPLanguage = string.Empty;

		private string m_SAPClient = string.Empty;

		public ProjectDataSourceDriverSpecificProperties()
		{
		}

		public string CustomProperties
		{
			get
			{
				return m_CustomProperties;
			}
			set
			{
				m_CustomProperties = value;
				// Null is stored as an empty string, as in the other string setters, so the getter
				// never returns null.
				if ((m_CustomProperties == null))
				{
					m_CustomProperties = string.Empty;
				}
			}
		}

		public string ASLogFile
		{
			get
			{
				return m_ASLogFile;
			}
			set
			{
				m_ASLogFile = value;
				if ((m_ASLogFile == null))
				{
					m_ASLogFile = string.Empty;
				}
			}
		}

		public int AleaEVAState
		{
			get
			{
				return m_AleaEVAState;
			}
			set
			{
				m_AleaEVAState = value;
			}
		}

		/// <summary>
		/// Stringa della lingua.
		/// </summary>
		public string SAPLanguage
		{
			get
			{
				return m_SAPLanguage;
			}
			set
			{
				m_SAPLanguage = value;

				if ((m_SAPLanguage == null))
				{
					m_SAPLanguage = string.Empty;
				}
			}
		}

		/// <summary>
		/// Numero di client.
		/// </summary>
		public string SAPClient
		{
			get
			{
				return m_SAPClient;
			}
			set
			{
				m_SAPClient = value;
				if ((m_SAPClient == null))
				{
					m_SAPClient = string.Empty;
				}
			}
		}

		/// <summary>
		/// Serializza le proprietà specifiche del Driver.s
		/// </summary>
		/// <returns>Stringa XML serializzata</returns>
		public string Serialize()
		{
			// Crea e inizializza il xmlDocument.

			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// The element names written here must match the XPath expressions in Deserialize,
			// which look for each setting below DriverSpecificSettings.
			System.Xml.XmlNode xmlRootNode = xmlDocument.CreateElement("DriverSpecificSettings");
			xmlDocument.AppendChild(xmlRootNode);
			// Inserisce la versione corrente.
			System.Xml.XmlNode xmlCustomProperties = xmlDocument.CreateElement("Version");
			xmlRootNode.AppendChild(xmlCustomProperties);
			xmlCustomProperties.InnerText = VERSION_HEADER;

			// Proprietà del driver.
			xmlCustomProperties = xmlDocument.CreateElement("CustomProperties");
			xmlRootNode.AppendChild(xmlCustomProperties);
			xmlCustomProperties.InnerText = CustomProperties;

			// File log di analisys services.
			xmlCustomProperties = xmlDocument.CreateElement("ASLogFile");
			xmlRootNode.AppendChild(xmlCustomProperties);
			xmlCustomProperties.InnerText = ASLogFile;

			// Impostazione alea esperimento.
			xmlCustomProperties = xmlDocument.CreateElement("AleaEVAState");
			xmlRootNode.AppendChild(xmlCustomProperties);
			xmlCustomProperties.InnerText = AleaEVAState.ToString();

			xmlCustomProperties = xmlDocument.CreateElement("SAPLanguage");
			xmlRootNode.AppendChild(xmlCustomProperties);
			xmlCustomProperties.InnerText = SAPLanguage;

			xmlCustomProperties = xmlDocument.CreateElement("SAPClient");
			xmlRootNode.AppendChild(xmlCustomProperties);
			xmlCustomProperties.InnerText = SAPClient;

			// No declaration is added, so the result is only the root element, for example
			// <DriverSpecificSettings><Version>0001</Version><CustomProperties>...</CustomProperties>...</DriverSpecificSettings>.
			return xmlDocument.InnerXml;
		}

		/// <summary>
		/// Deserializza le proprietà di un provider.
		/// </summary>
		/// <param name="xml">XML su cui lavorare.</param>
		/// <returns><c>true</c> se l'operazione ha avuto successo.</returns>
		public bool Deserialize(string xml)
		{
			bool bolResult = false;
			try
			{
				// Null or empty input is not parsed: the method returns false and leaves every
				// property as it was.
				if (xml != null && xml.Length > 0)
				{
					System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
					xmlDocument.XmlResolver = null;
					xmlDocument.LoadXml(xml);

					// A missing Version leaves this at 0, which fails the check below, so a
					// document without Version loads nothing and returns false.
					int intVersion = 0;
					System.Xml.XmlNode xmlProperty = null;

					// The // axis finds the first Version at any depth below
					// DriverSpecificSettings, not only a direct child; the same holds for each
					// lookup below.
					xmlProperty = xmlDocument.SelectSingleNode("//DriverSpecificSettings//Version");
					if ((xmlProperty != null))
					{
						intVersion = System.Convert.ToInt32(xmlProperty.InnerText);
					}

					if (intVersion >= 1)
					{
						xmlProperty = xmlDocument.SelectSingleNode("//DriverSpecificSettings//CustomProperties");
						// A missing element leaves the current value unchanged, so loading merges
						// into the existing settings rather than resetting them.
						if ((xmlProperty != null))
						{
							CustomProperties = xmlProperty.InnerText;
						}

						xmlProperty = xmlDocument.SelectSingleNode("//DriverSpecificSettings//ASLogFile");
						if ((xmlProperty != null))
						{
							ASLogFile = xmlProperty.InnerText;
						}

						xmlProperty = xmlDocument.SelectSingleNode("//DriverSpecificSettings//AleaEVAState");
						if ((xmlProperty != null))
						{
							// Int32.Parse throws on empty or non-numeric text; the catch then
							// returns false, while CustomProperties and ASLogFile keep the values
							// already taken from this document.
							AleaEVAState = Int32.Parse(xmlProperty.InnerText);
						}

						xmlProperty = xmlDocument.SelectSingleNode("//DriverSpecificSettings//SAPLanguage");
						if ((xmlProperty != null))
						{
							SAPLanguage = xmlProperty.InnerText;
						}

						xmlProperty = xmlDocument.SelectSingleNode("//DriverSpecificSettings//SAPClient");
						if ((xmlProperty != null))
						{
							SAPClient = xmlProperty.InnerText;
						}

						bolResult = true;
					}
				}
			}
				catch (System.Exception)
			{
				// Nulla.
			}

			return bolResult;
		}
	}
}
