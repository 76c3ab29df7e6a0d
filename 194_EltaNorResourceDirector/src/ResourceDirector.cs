using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace EltaNor.ResourceDirector
{
	public class ResourceDirector
	{
		private ResourceManager resourceManager;
		private CultureInfo cultureInfo;

		public ResourceDirector()
		{
		}


		public ResourceDirector(string baseName, string culture, object assembly)
		{
			this.InitializeResources(baseName, culture, assembly);
		}

		public string CultureName
		{
			set
			{
				if (cultureInfo != null)
				{
					cultureInfo = null;
				}
				cultureInfo = new CultureInfo(value);
			}

			get
			{
				// Throws while no culture is set, as after the parameterless constructor.
				return cultureInfo.Name;
			}
		}
	
		/// <summary>
		/// Initializes the resources for later use
		/// </summary>
		/// <param name="baseName">Root name of the resource file</param>
		/// <param name="culture">Name of the culture to use</param>
		/// <param name="assembly">Object whose type's assembly holds the resources</param>
		/// <returns>True if the resources could be initialized</returns>
		public bool InitializeResources(string baseName, string culture, object assembly)
		{
			bool success = true;

			try
			{
				if (resourceManager != null)
				{
					resourceManager = null;
				}
				// The resources come from the assembly that defines the host object's runtime
				// type, not the caller's assembly. A null host throws here, and the method returns
				// false.
				resourceManager = new ResourceManager(baseName, (assembly.GetType().Assembly));


				if (cultureInfo != null)
				{
					cultureInfo = null;
				}
				// If the culture name is invalid, the new resource manager stays in place while
				// cultureInfo is left null.
				cultureInfo = new CultureInfo(culture);
			}
			catch (Exception e)
			{
				success = false;
				string message = e.Message;
				if (e.InnerException != null)
					message = message + "\n" + e.InnerException.Message;
			}
			return success;
		}

		public string GetString(string resourceID)
		{
			string resValue = null;

			if (resourceManager != null)
			{
				// With a null cultureInfo, ResourceManager uses the current UI culture. Before
				// initialization this returns null.
				resValue = resourceManager.GetString(resourceID, this.cultureInfo);
			}
			
			return resValue;
		}
	}
}
