/*
 * Reads and writes one folder setting, kept as a folder user setting with no authorization user.
 * FindSetting locates that record and caches its value, or caches the inherited value when there
 * is none. The first write creates the record and stores it inside a transaction. Later writes
 * only change the record's Value, and callers drive storage through CheckOut, Update, CheckIn and
 * UndoCheckOut, which do nothing while no own record exists.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    class FolderSetting
    {
        private ReportingFolderUserSetting setting = null;
        private Folder parent;
        private AlnoLix.Tree.Setting dwSetting;
        private string cachedValue;

        public FolderSetting(Folder _parent, Guid id)
        {
            parent = _parent;
            dwSetting = parent.DWFolder.Root().Settings[id];
            FindSetting();
        }

        public bool BoolValue
        {
            // Only "1" reads as true; every other value, null included, reads as false.
            get { return Value == "1" ? true : false; }
            set { Value = value ? "1" : "0"; }
        }

        public int IntValue
        {
            // There is no fallback here: text that is not a number throws FormatException, and a
            // null value reads as 0.
            get { return Convert.ToInt32(Value); }
            set { Value = value.ToString(); }
        }

        public string StringValue
        {
            get { return Value; }
            set { Value = value; }
        }
        
        private string Value
        {
            get { return cachedValue; }
            set
            {
                // An equal value is skipped even when no own record exists, so writing the
                // inherited value does not create one.
                if(cachedValue.Equals(value))
                {
                    return;
                }
                if (setting == null)
                {
                    Root root = parent.DWFolder.Root();
                    try
                    {
                        root.BeginTransaction(ReportingFolderUserSetting.ObjectName());
                        // AutoCheckIn is set through the updater type, so it is shared by every
                        // caller. It is turned off while the new record is stored and turned back
                        // on in both the success path and the failure path.
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = false;
                        setting = parent.DWFolder.ReportingFolderUserSettings.Add();
                        setting.Setting = dwSetting;
                        setting.AuthorizationUser = null;
                        setting.Value = value.ToString();
                        cachedValue = value;
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(setting);
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = true;
                        root.CommitTransaction();
                    }
                    catch(Exception)
                    {
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = true;
                        root.RollbackTransaction();
                        throw;
                    }
                }
                else
                {
                    // Unlike the creation path, this branch calls no Update.
                    setting.Value = value.ToString();
                    cachedValue = value;
                }
            }
        }

        public void Refresh()
        {
            // FindSetting already caches the value. It is read again after setting.Refresh so the
            // cache matches the reloaded record.
            FindSetting();
            if (setting != null)
            {
                setting.Refresh();
                cachedValue = setting.Value;
            }
        }

        public void Update()
        {
            if (setting != null)
            {
                DWCoreObjectUpdater.Update(setting);
            }
        }

        public void CheckIn()
        {
            if (setting != null)
            {
                DWCoreObjectUpdater.CheckIn(setting);
            }
        }

        public void CheckOut()
        {
            if (setting != null)
            {
                DWCoreObjectUpdater.CheckOut(setting);
            }
        }

        public void UndoCheckOut()
        {
            if (setting != null)
            {
                DWCoreObjectUpdater.UndoCheckOut(setting);
            }
        }

        private void FindSetting()
        {
            // The field is cleared first so that a record which no longer matches is not kept from
            // an earlier search.
            setting = null; 
            foreach (ReportingFolderUserSetting setting in parent.DWFolder.ReportingFolderUserSettings)
            {
                if (setting.Setting == dwSetting)
                {
                    // Only the record with no authorization user is taken; per-user records for
                    // the same setting are passed over.
                    if (setting.AuthorizationUserID == Guid.Empty)
                    {
                        this.setting = setting;
                        break;
                    }
                }
            }

            if (setting != null)
            {
                cachedValue = setting.Value;
            }
            else
            {
                // the value was not found, use the inherited one
                cachedValue = parent.DWFolder.GetInheritedSetting(dwSetting);
            }
        }
    }
}
