/*
 * Holds the width and visibility settings for five filter controls: manual user, Windows user,
 * Windows group, manual group and role. Each control has an int width and a bool visibility. Both
 * can be set through the constructors and read or changed through plain get/set properties. No
 * value is validated, and nothing reacts when a value changes.
 */
namespace AlnoLix.Controls
{
    /// <summary>
    /// Identify the data object used to transfer filter information within the system
    /// </summary>
    public class NameFilterControlDataObject
    {
        #region Private Attributes
            /// <summary>
            /// Each width starts at 250 and each visibility at true, so any constructor that does
            /// not assign a field leaves these values in place.
            /// </summary>
            private int m_intManualUserControlWidth = 250;
            private bool m_blnManualUserIsVisible = true;

            private int m_intWindowsUserControlWidth = 250;
            private bool m_blnWindowsUserIsVisible = true;
            
            private int m_intWindowsGroupControlWidth = 250;
            private bool m_blnWindowsGroupIsVisible = true;
            
            private int m_intManualGroupControlWidth = 250;
            private bool m_blnManualGroupIsVisible = true;

            private int m_intRoleControlWidth = 250;
            private bool m_blnRoleIsVisible = true;
        #endregion

        /// <summary>
        /// This relies only on the field initializers, so it gives the same values as
        /// CreateDefault.
        /// </summary>
        public NameFilterControlDataObject()
        {
            // All loaded with defaults
        }

		/// <summary>
		/// Arguments come in width and visibility pairs, in the order manual user, Windows user,
		/// Windows group, manual group, role. Widths are not range checked, so zero or negative
		/// values are stored as given.
		/// </summary>
		public NameFilterControlDataObject(	
            int manualUserFilterControlWidth, bool manualUserFilterControlVisible, 
            int windowsUserFilterControlWidth, bool windowsUserFilterControlVisible,
            int windowsGroupFilterControlWidth, bool windowsGroupFilterControlVisible,
            int manualGroupFilterControlWidth, bool manualGroupFilterControlVisible, 
            int RoleFilterControlWidth, bool RoleFilterControlVisible)
        {
            m_intManualUserControlWidth =  manualUserFilterControlWidth;
            m_blnManualUserIsVisible =  manualUserFilterControlVisible;
            
            m_intWindowsUserControlWidth =  windowsUserFilterControlWidth;
            m_blnWindowsUserIsVisible = windowsUserFilterControlVisible;
            
            m_intWindowsGroupControlWidth = windowsGroupFilterControlWidth;
            m_blnWindowsGroupIsVisible = windowsGroupFilterControlVisible;

            m_intManualGroupControlWidth = manualGroupFilterControlWidth;
            m_blnManualGroupIsVisible = manualGroupFilterControlVisible;
            
            m_intRoleControlWidth = RoleFilterControlWidth;
            m_blnRoleIsVisible =  RoleFilterControlVisible;
        }

        public static NameFilterControlDataObject CreateDefault()
        {
            // The literals repeat the field initializer defaults, so if one default is changed and
            // not the other, this method and the parameterless constructor no longer agree.
            return (new NameFilterControlDataObject(250, true, 250, true, 250, true, 250, true, 250, true));
        }

        /// <summary>
        /// Setters overwrite the backing field directly with no bounds or event.
        /// </summary>
        public bool ManualUserFilterControlVisible
        {
            get { return m_blnManualUserIsVisible; }
            set { m_blnManualUserIsVisible = value; }
        }

        public int ManualUserFilterControlWidth
        {
            get { return m_intManualUserControlWidth; }
            set { m_intManualUserControlWidth = value; }
        }

        public bool WindowsUserFilterControlVisible
        {
            get { return m_blnWindowsUserIsVisible; }
            set { m_blnWindowsUserIsVisible = value; }
        }

        public int WindowsUserFilterControlWidth
        {
            get { return m_intWindowsUserControlWidth; }
            set { m_intWindowsUserControlWidth = value; }
        }

        public bool WindowsGroupFilterControlVisible
        {
            get { return m_blnWindowsGroupIsVisible; }
            set { m_blnWindowsGroupIsVisible = value; }
        }

        public int WindowsGroupFilterControlWidth
        {
            get { return m_intWindowsGroupControlWidth; }
            set { m_intWindowsGroupControlWidth = value; }
        }

        public bool ManualGroupFilterControlVisible
        {
            get { return m_blnManualGroupIsVisible; }
            set { m_blnManualGroupIsVisible = value; }
        }

        public int ManualGroupFilterControlWidth
        {
            get { return m_intManualGroupControlWidth; }
            set { m_intManualGroupControlWidth = value; }
        }
        
        public bool RoleFilterControlVisible
        {
            get { return m_blnRoleIsVisible; }
            set { m_blnRoleIsVisible = value; }
        }

        /// <summary>
        /// The role pair behaves like the other four and is also stored without any check.
        /// </summary>
        public int RoleFilterControlWidth
        {
            get { return m_intRoleControlWidth; }
            set { m_intRoleControlWidth = value; }
        }
    }
}
