using System;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Collections.Generic;

namespace AlnoLix.LdapSsoProvider
{
	/// <summary> 
	/// This class wrapes am access to a string resource, that is embedded in a .NET-Assembly.
	/// The import of the resources is done via a *.resource file.
	/// <p>The following steps have to be undertaken, to create a (satellite) assembly, that  
	///  contains localized recources:
	///    1. The  *.resources must be defined within a *.resx file in resource text format  
	///    2. Translate this file into binary format by using resgen.exe (resgen syntax)
	///        (e.g. resgen .\Sample.resx) 
	///        the result file will have the extension *.resource
	///    2. The generated resource file(s) must be named by the assembly prefix, in which it should be addded.
	///          Use the syntax [assemblyname].[culturename].resources (dash must not be used)
	///         A culture neutral format is for example:   StringResource.resources
	///         As example the german format would be: StringResource.de.resources
	///    3. change the file build action from embedded resource to none (VS.NET: set the build action property to none) 
	///    4. create a *.cs file, that contains a class that accesses the *.resources (like this class)
	///    5. Embed the *.cs and *.resource files within the assembly or  a sub project (VS.NET: do this by defining an existing
	///        item in the project and associate *.cs and *.resource files with the VS.NET embedded resource build action. 
	///        Do not use the existing project as base, but associated the appropriate project file. This will create a new build process
	///        thatincludes both files, *.cs and *.resource.
	///</p> 
	/// </summary>
	/// <remarks>This class is NOT THREAD SAVE! Use within multithreading environments is NOT allowed! </remarks>
	internal class StringResource
	{
		private readonly ResourceManager m_RM;
		private readonly String m_ResourceName;
		private readonly String m_Culture;
		private Assembly m_Assembly;


		/// <summary>
		/// Initializes a new string resource object. 
		/// </summary>
		/// <param name="ResourceName">The name of the resource  </param>
		/// <param name="Culture">The desired culture of the resource. Leave empty to get the default.</param>
		internal StringResource(String ResourceName, String Culture)
		{

			m_ResourceName = ResourceName;
			m_Culture = Culture;

			// m_Assembly is always null at this point, so resources always come from the assembly
			// that contains this class.
			if (m_Assembly == null)
			{
				m_Assembly = Assembly.GetExecutingAssembly();
			}

			// Creating the ResourceManager loads nothing. A missing resource surfaces in
			// GetString, where the failure is swallowed.
			m_RM = new ResourceManager(ResourceName, m_Assembly);
		}


		/// <summary>
		/// Reverrives the expected language / culture codes, which are supported 
		///by the resoure file.
		/// </summary>
		/// <returns></returns>
		internal String[] SupportedCultures()
		{

			String[] Resources = m_Assembly.GetManifestResourceNames();
			List<String> Supporteds = new List<String>();
			for (int i = 0; i < Resources.Length; i++)
			{
				// With the base name "Base", "Base-de.resources" yields "de" and "Base.resources"
				// yields "en". Names such as "Base.de.resources" or "Base-.resources" are ignored.
				if (Resources[i].StartsWith(this.m_ResourceName))
				{

					//Cuts the resource name.
					String Culture = Resources[i].Substring(this.m_ResourceName.Length);
					if (Culture.StartsWith("-"))
					{
						//The culture name -- culture format.
						Culture = Culture.Substring("-".Length);
						int Pos = Culture.IndexOf(".resources");
						if (Pos > 0)
						{
							String tmv = Culture.Substring(0, Pos);
							Supporteds.Add(tmv);
						}
					}
					else
					{
						if (Culture == ".resources")
						{
							Supporteds.Add("en"); //For the ISO-Language / Culture structure. Root Culture is in fact english.
						}
					}
				}
			}
			return Supporteds.ToArray();
		}


		/// <summary>
		/// Returns the desired string from the string resource. 
		/// </summary>
		/// <param name="ID">The ID of the string</param>
		/// <returns>The desired string or null</returns>
		internal String GetString(String ID)
		{
			String Value = null;
			if (m_RM != null)
			{
				try
				{
					// A null culture uses the thread's CurrentUICulture at call time. An empty
					// string gives the invariant culture, that is, the neutral resources.
					if (m_Culture == null)
					{
						Value = m_RM.GetString(ID);
					}
					else
					{
						// An unknown culture name throws in the CultureInfo constructor, and the
						// lookup then returns null.
						Value = m_RM.GetString(ID, new CultureInfo(m_Culture));
					}
				}catch
				{
					//Do not care
				}

			}
			return Value;
		}
	}
}
