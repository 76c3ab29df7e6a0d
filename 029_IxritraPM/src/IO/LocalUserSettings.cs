/**
 * @file LocalUserSettings.cs
 * @brief Makes sure that local user settings are saved and are accessable from anywhere in the application.
 */
using System;
using System.Xml;
using System.IO;
using System.IO.IsolatedStorage;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Security;
using System.Security.Cryptography;

namespace Ixritra.PM.IO
{
	/// <summary>
	/// Class LocalUserSettings
	/// This class can be used to manage user foler where the plug-in can store its resource files.
	/// </summary>
	public class LocalUserSettings
	{
		/// <summary>
		/// m_xmldSettings
		/// hold the serialized data for the user set options
		/// </summary>
		private XmlDocument m_xmldSettings;

		/// <summary>
		/// m_bModified
		/// flag to indicate if the settings have been modified or not
		/// </summary>
		private bool m_bModified;

		/// <summary>
		/// Constructor inits the member vars
		/// </summary>
		public LocalUserSettings()
		{
			// Init our vars
			m_xmldSettings = new XmlDocument();
			// The root element always exists, so DocumentElement is non-null for every Get and Set
			// even when no file was loaded.
			XmlElement elem = m_xmldSettings.CreateElement("LocalUserSettings");
			m_xmldSettings.AppendChild(elem);

			// Not modified yet
			m_bModified = false;
		}

		/// <summary>
		/// Load the settings to a specific location
		/// </summary>
		public void LoadOptions()
		{
			// Load with our default filename
			LoadOptions("IxritraPMSettings.xml");
		}

		/// <summary>
		/// Load the settings to a specific location
		/// </summary>
		/// <param name="sFilename">the path where to load the xml config data from</param>
		public void LoadOptions(string sFilename)
		{
			System.Xml.XmlReader reader = null;
		
			if (sFilename == null || sFilename == string.Empty)
			{
				throw new ArgumentNullException("sFilename");
			}
			
			// Try to load the data
			try
			{
				// Open the stream to read from
				IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.Assembly|IsolatedStorageScope.Domain|IsolatedStorageScope.Roaming|IsolatedStorageScope.User, null, null);
				// The store is per user, per domain and per assembly, and roams with the profile.
				// A missing file leaves the current settings in place. Any other failure is traced
				// and rethrown.
				IsolatedStorageFileStream fs = new IsolatedStorageFileStream(sFilename, FileMode.Open,isolatedStorage);
					
				// Create the reader
				XmlTextReader textReader = new XmlTextReader(fs);
				// With no resolver, external DTDs and entities are not fetched.
				textReader.XmlResolver = null;
				reader = textReader;

				// Load the data
				m_xmldSettings.Load(reader);
				
			}
			catch (FileNotFoundException ) {} 
			catch ( Exception e )
			{
				// Just trace that we couldn't open the file
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to open the settings file: " + sFilename, e);
				throw;
			}
			finally
			{
				// Close the reader
				if( reader != null ) reader.Close();
			}
		}

		/// <summary>
		/// Save the settings to a specific location
		/// </summary>
		public void SaveOptions()
		{
			// Save with our default name
			SaveOptions("IxritraPMSettings.xml");
		}

		/// <summary>
		/// Save the settings to a specific location
		/// </summary>
		/// <param name="sFilename">the path where to save the xml config data</param>
		public void SaveOptions(string sFilename)
		{
			// Writes only after a Set call on this instance. The flag stays set after a save, so
			// each later call rewrites the file.
			System.Xml.XmlWriter writer = null;
			
			if (sFilename == null || sFilename == string.Empty)
			{
				throw new ArgumentOutOfRangeException("sFilename", sFilename, "Value must not be null or empty.");
			}
			
			// Make sure that we need to save			
			if ( m_bModified )
			{
				// Try to save the data
				try
				{					
					// Open the stream to write to
					IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.Assembly|IsolatedStorageScope.Domain|IsolatedStorageScope.Roaming|IsolatedStorageScope.User, null, null);
					// FileMode.Create replaces any existing file.
					IsolatedStorageFileStream fs = new IsolatedStorageFileStream (sFilename, FileMode.Create, isolatedStorage);
					
					// Create the writer
					writer =  new XmlTextWriter(new StreamWriter(fs));
				
					// Save the data
					m_xmldSettings.WriteTo(writer);

				}
				catch ( Exception e )
				{
					Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to open the settings file: " + sFilename, e);
					throw;
				}
				finally
				{
					// Close the writer
					if( writer != null) writer.Close();
				}
				
			}
		}

		/// <summary>
		/// Sets a value to a string setting
		/// </summary>
		/// <param name="sName">the name of the value to save</param>
		/// <param name="sValue">the actual value as a string</param>
		public void SetValue(string sName, string sValue)
		{
			// Make sure that we have a valid name
			if (sName == string.Empty)
			{
				// An empty name is ignored and leaves the modified flag unchanged.
				return;
			}
				
			XmlNodeList rootList = null;

			// Get all of the nodes
			rootList = m_xmldSettings.DocumentElement.GetElementsByTagName(sName);
			
			// Remove the old node(s)
			for ( int i=0; i<rootList.Count; i++ )
			{
				m_xmldSettings.DocumentElement.RemoveChild(rootList.Item(i));
			}

			// Add the new node
			if (sValue != string.Empty) 
			{
				// An empty value removes the setting without adding one, so GetValue then returns
				// the default. CDATA keeps markup characters verbatim.
				XmlElement rootElem = m_xmldSettings.CreateElement(sName);
				XmlCDataSection sectionElem = m_xmldSettings.CreateCDataSection(sValue);
				rootElem.AppendChild(sectionElem);
				m_xmldSettings.DocumentElement.AppendChild(rootElem);
			}

			// Set that the settings are modified
			m_bModified = true;
		}

		/// <summary>
		///  Sets an int to a string setting
		/// </summary>
		/// <param name="sName">the name of the value to save</param>
		/// <param name="nValue">the actual value as an int</param>
		public void SetValue(string sName, int nValue)
		{
			string sValue = nValue.ToString();
			SetValue(sName, sValue);
		}

		/// <summary>
		/// Sets a value to a bool setting
		/// </summary>
		/// <param name="sName">the name of the value to save</param>
		/// <param name="bValue">the actual value as a bool</param>
		public void SetValue(string sName, bool bValue)
		{
			// Stored as "True" or "False", which Convert.ToBoolean reads back.
			string sValue = bValue.ToString();
			SetValue(sName, sValue);
		}
		
		/// <summary>
		/// Sets a setting node identified by its root value, holding two sub values
		/// </summary>
		/// <param name="rootName"></param>
		/// <param name="rootValue"></param>
		/// <param name="subName1"></param>
		/// <param name="subValue1"></param>
		/// <param name="subName2"></param>
		/// <param name="subValue2"></param>
		public void SetValue(string rootName, string rootValue, string subName1, string subValue1, string subName2, string subValue2)
		{
			// Stored shape: <rootName>CDATA rootValue, <subName1>, <subName2></rootName>. Several
			// entries share rootName and are told apart by rootValue, e.g. one per plan.
			XmlNodeList rootList = null;
			XmlElement rootElem = null;
			XmlElement subElem1 = null;
			XmlElement subElem2 = null;
			XmlCDataSection sectionElem = null;

			// Make sure that we have a valid name
			if (rootName == string.Empty)
			{
				return;
			}

			// Get all of the nodes with out rootName
			rootList = m_xmldSettings.DocumentElement.GetElementsByTagName(rootName);
			
			// Remove the old node(s) where the PlanID matches
			for ( int i = rootList.Count-1; i >= 0; i-- )
			{
				// The loop runs backwards so removals do not shift entries not yet visited.
				// FirstChild is the CDATA holding the root value.
				if (rootList.Item(i).FirstChild.Value.CompareTo(rootValue) == 0)
				{
					m_xmldSettings.DocumentElement.RemoveChild(rootList.Item(i));
				}
			}

			// Add the new node
			if ((subValue1 != string.Empty) && (subValue2 != string.Empty) && (rootValue != string.Empty)) 
			{
				
				rootElem = m_xmldSettings.CreateElement(rootName);
				subElem1 = m_xmldSettings.CreateElement(subName1);
				subElem2 = m_xmldSettings.CreateElement(subName2);

				sectionElem = m_xmldSettings.CreateCDataSection (rootValue);
				rootElem.AppendChild (sectionElem);
				
				sectionElem = m_xmldSettings.CreateCDataSection(subValue1);
				subElem1.AppendChild(sectionElem);
				rootElem.AppendChild(subElem1);

				sectionElem = m_xmldSettings.CreateCDataSection(subValue2);
				subElem2.AppendChild(sectionElem);
				rootElem.AppendChild(subElem2);

				m_xmldSettings.DocumentElement.AppendChild(rootElem);
			}

			// Set that the settings are modified
			m_bModified = true;
		}

		/// <summary>
		/// Sets a encrypted value to a string setting
		/// </summary>
		/// <param name="sName">the name of the value to save</param>
		/// <param name="sValue">the actual value as a string</param>
		public void SetEncryptedValue(string sName, string sValue)
		{
			// Make sure that we have a valid name
			if (sName == string.Empty)
			{
				return;
			}
				
            // encrypt the data
            byte[] encryptedBytes = Ixritra.PM.Security.Encrypt.EncryptString(sValue);

			// Base64 lets the encrypted bytes sit in a text node.
			string base64 = System.Convert.ToBase64String(encryptedBytes);
				
			SetValue(sName,base64);
		}

		/// <summary>
		/// Gets a value from a string setting
		/// </summary>
		/// <param name="sName">the value to get</param>
		/// <param name="sDefault">default value to return if requested value isn't present</param>
		/// <returns>string representation of the setting</returns>
		public string GetValue(string sName, string sDefault)
		{
			// Get all of the nodes
			XmlNodeList rootList = m_xmldSettings.DocumentElement.GetElementsByTagName(sName);
			
			// See if we have any
			string sResult;
			if (rootList.Count > 0)
			{
				// The first matching element wins.
				sResult = rootList.Item(0).InnerText; 
			}
			else
			{
				sResult = sDefault;
			}

			return sResult;
		}

		/// <summary>
		/// Gets a sub value from the setting node identified by its root value
		/// </summary>
		/// <param name="subName"></param>
		/// <param name="defaultReturn"></param>
		/// <param name="rootValue"></param>
		/// <param name="rootName"></param>
		/// <returns></returns>
		public string GetValue (string subName, string defaultReturn, string rootValue, string rootName)
		{
			XmlNodeList rootList = null;
			XmlNodeList subNodes = null;
			
			string sResult;
			// The default is returned when no entry's root value matches. If several match, the
			// last one wins. subName is evaluated as an XPath relative to the entry.
			sResult = defaultReturn;

		
			// Get all of the nodes
			rootList = m_xmldSettings.DocumentElement.GetElementsByTagName(rootName);
			
			// go through the xml list
			for (int i=0; i<rootList.Count; i++)
			{
				// if the root value equals the plan id that we wish to compare, get the filter settings
				if (rootList.Item(i).FirstChild.InnerText.CompareTo(rootValue) == 0)
				{			
					// Get the recently viewed list
					subNodes = rootList.Item(i).SelectNodes(subName);

					// return the first filter listed under this plan nod.e
					sResult = subNodes.Item(0).InnerText;
				}
			}
			return sResult;

		}
		
		/// <summary>
		/// Gets a value from a int setting
		/// </summary>
		/// <param name="sName">the value to get</param>
		/// <param name="nDefault">default value to return if requested value isn't present</param>
		/// <returns>int representation of the setting</returns>
		public int GetValue(string sName, int nDefault)
		{
			string sDefault = nDefault.ToString();
			string sResult = GetValue(sName, sDefault);
			// A stored text that is not an integer throws FormatException rather than falling back
			// to the default.
			int nResult = Convert.ToInt32(sResult);
			return nResult;
		}

		/// <summary>
		/// Gets a value from a int setting
		/// </summary>
		/// <param name="sName">the value to get</param>
		/// <param name="nDefault">default value to return if requested value isn't present</param>
		/// <returns></returns>
		public int GetValue(string sName, int nDefault, string planID, string rootName)
		{
			string sDefault = nDefault.ToString();
			string sResult = GetValue(sName, sDefault, planID, rootName);
			int nResult = Convert.ToInt32(sResult);
			return nResult;
		}

		/// <summary>
		/// Gets a value from a bool setting
		/// </summary>
		/// <param name="sName">the value to get</param>
		/// <param name="bDefault">default value to return if requested value isn't present</param>
		/// <returns>bool representation of the setting</returns>
		public bool GetValue(string sName, bool bDefault)
		{
			string sDefault = bDefault.ToString();
			string sResult = GetValue(sName, sDefault);
			bool bResult = Convert.ToBoolean(sResult);
			return bResult;
		}

		/// <summary>
		/// Gets an encrypted value from as string setting
		/// </summary>
		/// <param name="sName">the value to get</param>
		/// <param name="sDefault">default value to return if requested value isn't present</param>
		/// <returns>string representation of the setting</returns>
		public string GetEncryptedValue(string sName, string sDefault)
		{
			// A stored value equal to the default text is returned as is, without decryption.
			string sResult = GetValue(sName, sDefault);

			// Only decrypt the real setting, not a default value
			if (sResult != sDefault)
			{
				// If Base64 decoding or decryption fails, the error is traced and the stored text
				// is returned unchanged.
				try
				{
					// we need to store it as an array of bytes
					byte[] encryptedBytes = System.Convert.FromBase64String(sResult);
					sResult = Ixritra.PM.Security.Encrypt.DecryptString(encryptedBytes);

				}
				catch(Exception e)
				{
					Ixritra.PM.Diagnostics.TraceFormat.Exception(e.Message, e);
				}
			}
			return sResult;
		}
	}
}
