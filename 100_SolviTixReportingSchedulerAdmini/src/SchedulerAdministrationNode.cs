/*
 * Presents scheduler administration to an admin host as an extension. Its name, text and icons
 * come from resources, and its user interface is given as a control type for the host to create.
 * The command, selection and disposal hooks do nothing, and the context menu is always empty.
 */
using System;
using System.Collections.Generic;

using AlnoLix;
using AlnoLix.Admin.SnapIn.Shared;
using SolviTix.Reporting.SchedulerAdministration.Resources;

namespace SolviTix.Reporting.SchedulerAdministration
{
    public class SchedulerAdministrationNode : IAdminExtension, IDisposable
    {
        #region Members

        private SchedulerAdministrationControl _control = null;

        #endregion

        #region Properties

        public System.Drawing.Icon LargeIcon
        {
            get
            {
                return ResourceHelper.GetIcon(IconId.Scheduler32);
            }
        }

        public System.Drawing.Icon SmallIcon
        {
            get
            {
                return ResourceHelper.GetIcon(IconId.Scheduler16);
            }
        }

        public string Name
        {
            get {
                return Strings.SchedulerAdministrationName;
            }
        }

        /// <summary>
        /// Reports every command id as handled without acting on it.
        /// </summary>
        public bool OnCommand(int cmdId)
        {
            return true;
        }

        public void OnDeselect()
        {
        }

        public void OnSelect()
        {
        }

        public string Text
        {
            get {
                return Strings.SchedulerAdministrationText;
            }
        }

        /// <summary>
        /// The host receives a type rather than an instance, so creating the control is left to the
        /// caller.
        /// </summary>
        public Type UserControlType
        {
            get
            {
                return typeof(SchedulerAdministrationControl);
            }
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
        }

        #endregion

        #region IAdminExtension

        public List<KeyValuePair<int, string>> ContextMenu
        {
            get {
                // A new empty list is built on each read, so a caller that changes it does not
                // affect later reads.
                return new List<KeyValuePair<int, string>>();
            }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Creates the control on first read and returns that same instance afterwards.
        /// </summary>
        private SchedulerAdministrationControl Control
        {
            get
            {
                if (_control == null)
                {
                    _control = new SchedulerAdministrationControl();
                }
                return _control;
            }
        }

        #endregion
    }
}
