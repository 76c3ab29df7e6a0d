/*
 * Supplies branding resources (help file names, icon, about-box and splash images, and named
 * strings) by forwarding each request to the OEM resource object that is read once from the
 * application info in the constructor. Construction fails when no OEM resources are present, so
 * each later getter can use the field without a null check.
 */
using System;
using System.Drawing;
using System.Globalization;
using QuateTo.Tools;
using OemResources = ZalneZa.Common.UserInterface.OemResources;

namespace EltaNor.Common
{
	internal class ApplicationResources : IApplicationResources
	{
		#region Fields

		private ApplicationContext context;
		private OemResources oem;

		#endregion

		#region .ctor

		public ApplicationResources( ApplicationContext appContext )
		{
			context = appContext;
			// The cast uses as, so only a null OemResources on an ApplicationInfo instance reaches
			// the explicit check below.
			oem = ( context.ApplicationInfo as ApplicationInfo ).OemResources;
			if ( oem == null )
			{
				throw new InvalidOperationException( "Cannot find OEM assembly file!" );
			}
		}

		#endregion

		#region Constants

		/// <summary>
		/// Resource names passed to the OEM string lookup for the two help file properties.
		/// </summary>
		private class OEM
		{
			public const string ID_LICENCING_HELPFILE = "LICENCING_HELPFILE";
			public const string ID_HELPFILE = "HELPFILE";
		}

		#endregion

		#region Properties

		public string HelpFile
		{
			get
			{
				return oem.GetString( OEM.ID_HELPFILE );
			}
		}

		public string LicensingHelpFile
		{
			get
			{
				return oem.GetString( OEM.ID_LICENCING_HELPFILE );
			}
		}

		public Icon Icon
		{
			get
			{
				return oem.Icon;
			}
		}

		public Image AboutBoxImage
		{
			get
			{
				return oem.AboutImage;
			}
		}

		public Image SplashScreenImage
		{
			get
			{
				return oem.SplashScreenImage;
			}
		}

		#endregion


		public string GetString( string name )
		{
			return oem.GetString( name );
		}

		/// <summary>
		/// Same lookup as the overload above, but for the given culture.
		/// </summary>
		public string GetString( string name, CultureInfo culture )
		{
			return oem.GetString( name, culture );
		}
	}
}
