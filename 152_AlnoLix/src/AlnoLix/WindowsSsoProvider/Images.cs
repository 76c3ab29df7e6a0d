/*
 * Supplies the Windows provider's images by pointing the shared base-class name slots at Windows
 * file names. Init installs one such instance as the shared Instance, after which the inherited
 * getters and the extra getters here all load through it and its caches.
 */
using System.Drawing;

using ZalneZa.Repository.SsoProvider;

namespace AlnoLix.WindowsSsoProvider
{
    /// <summary>
    /// Class encapsultes a set of Images and Icons
    /// Each image is loaded from these same assembly
    /// When calling property getter of an image or an icon, the class will cache the image or icon
    /// </summary>
    internal class Images : ZalneZa.Repository.SsoProvider.Images
    {
        private Images()
        {
            // These names fill the slots that the base Provider, Group and User image and icon
            // getters read, so those getters load the files named here.
            ProviderIconName = "Windows_16.png";
            ProviderLargeIconName = "Windows_32.png";
            GroupIconName = "WindowsGroup_16.png";
            GroupLargeIconName = "WindowsGroup_32.png";
            UserIconName = "WindowsUser_16.png";
            UserLargeIconName = "WindowsUser_32.png";
        }
        
        public static void Init()
        {
            // Only the first call creates an instance. Later calls keep the Instance already set,
            // so every caller shares one cache.
            if (Images.Instance == null)
            {
                Instance = new Images();
            }
        }

        public static Image DropDownArrow
        { 
            get
            {
                // These getters pass a fixed file name rather than a name slot. A subclass cannot
                // redirect them, and the image is cached after its first successful load.
                return (Instance as Images).LoadImage("DropDownArrow_16.png");
            }
        }

        public static Image Error
        {
            get
            {
                return (Instance as Images).LoadImage("Error_32.png");
            }
        }

        public static Image Exclamation
        {
            get
            {
                return (Instance as Images).LoadImage("Exclamation_32.png");
            }
        }

        public static Image ExclamationInfo
        {
            get
            {
                return (Instance as Images).LoadImage("ExclamationInfo_32.png");
            }
        }

        public static Image Question
        {
            get
            {
                return (Instance as Images).LoadImage("QuestionMark_32.png");
            }
        }

        public static Image QuestionWarning
        {
            get
            {
                return (Instance as Images).LoadImage("QuestionWarning_32.png");
            }
        }
    }
}
