/*
 * Supplies this provider's concrete image set. The private constructor fills the base class's
 * icon-name properties, and Init installs one instance as the shared base singleton, so both the
 * inherited static getters and the getters added here load these files.
 */
using System.Drawing;

namespace Torvodex.Dorveren.SsoProvider
{
	internal class Images : global::ZalneZa.Repository.SsoProvider.Images
	{
		private Images() 
		{
			// Names resolve to embedded resources through the base loader's manifest-resource
			// lookup.
			ProviderIconName = "Icon16.png";
			ProviderLargeIconName = "Icon32.png";
			GroupIconName = "DorverenGroup_16.png";
			GroupLargeIconName = "DorverenGroup_32.png";
			UserIconName = "DorverenUser_16.png";
			UserLargeIconName = "DorverenUser_32.png";
		}

		/// <summary>
		/// Init must run before any getter; until then Instance is null and the getters throw.
		/// </summary>
		public static void Init()
		{
			if (Images.Instance == null)
			{
				Images.Instance = new Images();
			}
		}

		public static Image DropDownArrow
		{
			get { return (Images.Instance as Images).LoadImage("DropDownArrow_16.png"); }
		}

		public static Image Error
		{
			get { return (Images.Instance as Images).LoadImage("Error_32.png"); }
		}

		public static Image Exclamation
		{
			get { return (Images.Instance as Images).LoadImage("Exclamation_32.png"); }
		}

		public static Image ExclamationInfo
		{
			get { return (Images.Instance as Images).LoadImage("ExclamationInfo_32.png"); }
		}

		public static Image Question
		{
			get { return (Images.Instance as Images).LoadImage("QuestionMark_32.png"); }
		}

		public static Image QuestionWarning
		{
			get { return (Images.Instance as Images).LoadImage("QuestionWarning_32.png"); }
		}
	}
}
