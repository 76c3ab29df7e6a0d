using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Linq;
using System.Globalization;

namespace ZalneZa.Common.UserInterface
{
	/// <summary>
	/// Resource manager for OEM-specific images and localized strings.
	/// </summary>
	public class OemResources
	{
		//*************************************************
		#region Constants
		//*************************************************

		/// <summary>
		/// Resource image file name for 16x16 icon.
		/// </summary>
		public const string Icon16ResourceName = "Icon16.png";

		/// <summary>
		/// Resource image file name for 24x24 icon.
		/// </summary>
		public const string Icon24ResourceName = "Icon24.png";

		/// <summary>
		/// Resource image file name for 32x32 icon.
		/// </summary>
		public const string Icon32ResourceName = "Icon32.png";
 
		/// <summary>
		/// Resource image file name for main icon.
		/// </summary>
		public const string IconIcoResourceName = "Icon.ico";

		/// <summary>
		/// Resource image file name for About form image.
		/// </summary>
		public const string AboutImageResourceName = "About.png";

		/// <summary>
		/// Resource image file name for splash screen.
		/// </summary>
		public const string SplashScreenImageResourceName = "SplashScreen.png";

		//*************************************************
		#endregion Constants

		//*************************************************
		#region Constructors
		//*************************************************

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="customAssembly">Assembly that may contain OEM customization of default resources.</param>
		public OemResources(Assembly customAssembly)
		{
			Initialize(customAssembly);
		}

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="binPath">Path to application's bin folder.</param>
		/// <param name="customAssembly">Name of the custom resource assembly (file name without path).</param>
		public OemResources(string binPath, string customAssembly)
		{
			// Only the folder is required; an empty assembly name is allowed and means no
			// customization.
			if (String.IsNullOrEmpty(binPath))
				throw new ArgumentException("Path to binary folder must be specified.");

			Assembly assembly = null;
			try {
				// Any load failure is swallowed, so a missing or unreadable custom file falls back
				// to the default resources instead of failing construction.
				assembly = String.IsNullOrEmpty(customAssembly) ?
					null : Assembly.LoadFrom(binPath + "\\" + customAssembly);
			} catch {
			}

			Initialize(assembly);
		}

		//*************************************************
		#endregion Constructors

		//*************************************************
		#region Properties - Public
		//*************************************************

		/// <summary>
		/// Get whether the OEM is effective.  OEM is effective when custom resources have been found.
		/// Otherwise, the default resources are used.
		/// </summary>
		public bool IsOemEffective
		{
			// True only when the custom assembly contains a string table; an assembly that
			// overrides only images still reports false here, although its images are used.
			get { return _resourcesCustom != null; }
		}

		/// <summary>
		/// Gets OEM 16x16 default icon for the main frame (Form's Icon property). Uses custom image if defined.
		/// </summary>
		public Image Icon16
		{
			get { return GetImage(Icon16ResourceName); }
		}

		/// <summary>
		/// Gets OEM 24x24 default icon for the main frame (Form's Icon property). Uses custom image if defined.
		/// </summary>
		public Image Icon24
		{
			get { return GetImage(Icon24ResourceName); }
		}

		/// <summary>
		/// Gets OEM 32x32 default icon for the main frame (Form's Icon property). Uses custom image if defined.
		/// </summary>
		public Image Icon32
		{
			get { return GetImage(Icon32ResourceName); }
		}

		/// <summary>
		/// Gets OEM main icon for the main frame (Form's Icon property). Uses custom image if defined.
		/// </summary>
		public Icon Icon
		{
			get { return GetIcon(IconIcoResourceName); }
		}
		
		/// <summary>
		/// Gets OEM default image for splash screen (SplashScreenForm's mainPictureBox). Uses custom image if defined.
		/// </summary>
		public Bitmap SplashScreenImage
		{
			get { return GetImage(SplashScreenImageResourceName); }
		}

		/// <summary>
		/// Gets OEM default image for the About form (AboutForm's picApplication). Uses custom image if defined.
		/// </summary>
		public Bitmap AboutImage
		{
			get { return GetImage(AboutImageResourceName); }
		}

		//*************************************************
		#endregion Properties - Public

		//*************************************************
		#region Methods - Public
		//*************************************************

		/// <summary>
		/// Returns a string localized for the current UI culture.
		/// </summary>
		/// <param name="name">Name of the string in the resources</param>
		/// <returns>The value of the string from custom resources, if found; otherwise, from default resources.</returns>
		public string GetString(string name)
		{
			// Empty names return null before either resource manager is asked.
			if (String.IsNullOrEmpty(name))
				return null;

			string value = null;
			if (_resourcesCustom != null)
				value = _resourcesCustom.GetString(name);
			// A null from the custom table, meaning it lacks the name, falls through to the
			// default table, so a custom assembly may override any subset of strings.
			if (value == null)
				value = _resourcesDefault.GetString(name);

			return value;
		}

		/// <summary>
		/// Returns a string localized for the specified culture.
		/// </summary>
		/// <param name="name">Name of the string in the resources</param>
		/// <param name="culture">CultureInfo object used for localization.</param>
		/// <returns>The value of the string from custom resources, if found; otherwise, from default resources.</returns>
		public string GetString(string name, CultureInfo culture)
		{
			if (culture == null)
				GetString(name);

			if (String.IsNullOrEmpty(name))
				return null;

			string value = null;
			if (_resourcesCustom != null)
				value = _resourcesCustom.GetString(name, culture);
			if (value == null)
				value = _resourcesDefault.GetString(name, culture);

			return value;
		}

		/// <summary>
		/// Loads an image (typically PNG) from the specified resource stored in OEM-specific resources assembly, if one has been found; otherwise - from the default resources.
		/// </summary>
		/// <param name="shortName">Short name of the resource associated with an image.</param>
		/// <returns>The image loaded from the assembly; or null if the resource does not exist in either assembly, or if the image could not be loaded.</returns>
		public Bitmap GetImage(string shortName)
		{
			Stream stream = GetResourceStream(shortName);
			if (stream == null)
				return null;

			// GDI+ requires the source stream to stay open for the bitmap's lifetime, so the
			// stream is not disposed here. Data that is not an image throws rather than returning
			// null.
			return new Bitmap(stream);
		}
		
		//*************************************************
		#endregion Methods - Public

		//*************************************************
		#region Private members
		//*************************************************

		private Assembly _assemblyDefault;
		private Assembly _assemblyCustom;
		private ResourceManager _resourcesDefault;
		private ResourceManager _resourcesCustom;

		//---------------------
		// Methods - Private
		//---------------------

		private void Initialize(Assembly customAssembly)
		{
			// This is the assembly of the runtime type, so a subclass declared in another assembly
			// supplies its own defaults.
			_assemblyDefault = GetType().Assembly;
			_resourcesDefault = GetResourceManager(_assemblyDefault);
			// Every string lookup ends in the default table, so a default assembly without one is
			// rejected at construction.
			if (_resourcesDefault == null)
				throw new InvalidOperationException("There is no string table in the OEM assembly.");

			_assemblyCustom = customAssembly;
			// A custom assembly without a string table leaves the custom manager null; its images
			// are still used, and strings come from the defaults.
			if (_assemblyCustom != null)
				_resourcesCustom = GetResourceManager(_assemblyCustom);
		}

		/// <summary>
		/// Find a string table in the assembly.
		/// </summary>
		private static ResourceManager GetResourceManager(Assembly assembly)
		{
			foreach (string resourceName in assembly.GetManifestResourceNames()) {
				// The base name is everything up to ".Strings", e.g.
				// "Acme.Resources.Strings.resources" gives "Acme.Resources.Strings". pos > 0 skips
				// names that begin with ".Strings.", and the first match in manifest order wins.
				int pos = resourceName.IndexOf(".Strings.");
				if (pos > 0)
					return new ResourceManager(resourceName.Substring(0, pos) + ".Strings", assembly);
			}

			return null;
		}

		/// <summary>
		/// Gets resource stream associated with the resource.
		/// </summary>
		/// <param name="resourceName">Short name of the resource.</param>
		/// <returns>Readble stream if resource was found; null otherwise.</returns>
		/// <remarks>Will first try the custom resources; if resource is not found in the overridden resources, will try the default resources.</remarks>
		private Stream GetResourceStream(string resourceName)
		{
			if (String.IsNullOrEmpty(resourceName))
				return null;

			if (_assemblyCustom != null) {
				//
				// Overridden resources
				//
				try {
					// Custom names omit the Resources segment, e.g. "Partner.Icon16.png" in an
					// assembly named Partner.
					Stream stream = _assemblyCustom.GetManifestResourceStream(
						String.Format("{0}.{1}", _assemblyCustom.GetName().Name, resourceName));
					if (stream != null)
						return stream;
				} catch {
				}
			}

			//
			// Default resources
			//
			try {
				// Default names include the Resources segment, e.g.
				// "<AssemblyName>.Resources.Icon16.png"; a missing resource gives null.
				return _assemblyDefault.GetManifestResourceStream(
					String.Format("{0}.Resources.{1}", _assemblyDefault.GetName().Name, resourceName));
			} catch {
			}

			return null;
		}

		/// <summary>
		/// Loads an icon from the specified resource stored in OEM-specific resources assembly.
		/// </summary>
		/// <param name="shortName">Short name of the resource associated with an icon.</param>
		/// <returns>The icon loaded from the assembly.</returns>
		private Icon GetIcon(string shortName)
		{
			Stream stream = GetResourceStream(shortName);
			if (stream == null)
				return null;

			// As with images, the stream stays open and invalid data throws.
			return new Icon(stream);
		}
		
		//*************************************************
		#endregion Private members
	}
}
