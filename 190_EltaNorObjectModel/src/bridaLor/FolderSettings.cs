/*
 * Manages the batch-print permission of a parent Folder through one FolderSetting, which is
 * created only when first needed. The property accessors and the CheckIn, CheckOut and
 * UndoCheckOut calls all create that setting if it is missing and then delegate to it. Refresh
 * discards the setting so the next use builds a fresh one. Update writes only when the setting
 * already exists.
 */
using AlnoLix.Tree;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class FolderSettings : IFolderSettings
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor and passed to every FolderSetting built here.
        /// </summary>
        private Folder parent;
        /// <summary>
        /// Stays null until first use, and becomes null again after Refresh.
        /// </summary>
        private FolderSetting allowPrint;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public FolderSettings(Folder _parent)
        {
            this.parent = _parent;
        }
        #endregion


        #region Properties


        /// <summary>
        /// Check if allowed to print this folder
        /// </summary>
        public bool AllowBatchPrint
        {
            get
            {
                // This is the same lazy creation as CreateSettings, so a set before any get still
                // gets a setting to hold the value.
                if (allowPrint == null)
                {
                    allowPrint = new FolderSetting(parent, SettingID.ReportingFolder.Reporting_Folder_AllowBatchPrint);
                }

                return allowPrint.BoolValue;
                
            }
            set
            {
                if (allowPrint == null)
                {
                    allowPrint = new FolderSetting(parent, SettingID.ReportingFolder.Reporting_Folder_AllowBatchPrint);
                }

                allowPrint.BoolValue = value;
            }
        }
        #endregion


        #region Methods



        /// <summary>
        /// Refresh all folder settings
        /// </summary>
        public void Refresh()
        {
            // Any value set on the old instance and not yet passed to Update can no longer be
            // reached from here.
            allowPrint = null;
        }

        /// <summary>
        /// Update record in DB
        /// </summary>
        public void Update()
        {
            // A null here means nothing was read or set since construction or the last Refresh, so
            // there is nothing to write.
            if (allowPrint != null)
            {
                allowPrint.Update();
            }
        }

        /// <summary>
        /// Check In all settings
        /// </summary>
        public void CheckIn()
        {

            // Unlike Update, check-in always reaches a setting, even one that was never accessed
            // before.
            CreateSettings();

            allowPrint.CheckIn();
        }
        /// <summary>
        /// Check Out all settings
        /// </summary>
        public void CheckOut()
        {

            CreateSettings();


            allowPrint.CheckOut();
        }

        /// <summary>
        /// Undoes a check-out on the setting, creating the setting first if needed.
        /// </summary>
        public void UndoCheckOut()
        {

            CreateSettings();


            allowPrint.UndoCheckOut();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This builds the same setting ID as the property accessors, so a change to the ID must be
        /// made in all three places.
        /// </summary>
        private void CreateSettings()
        {
            if (allowPrint == null)
            {
                allowPrint = new FolderSetting(parent, SettingID.ReportingFolder.Reporting_Folder_AllowBatchPrint);
            }

        }


        #endregion
    }
}
