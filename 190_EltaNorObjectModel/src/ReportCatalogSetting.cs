/*
 * Reads and writes one catalog setting for a reporting, either shared or for the current user. The
 * constructor looks for the reporting's own matching user setting and caches its value, falling
 * back to the inherited value when there is none. All typed properties go through the private
 * Value. The first write creates the reporting's own setting record inside a transaction; every
 * write then checks the record out, stores the value and updates it.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel
{
    internal class ReportCatalogSetting
    {
        private AlnoLix.Tree.ReportingUserSetting setting = null;
        private AlnoLix.Tree.Reporting parent;
        private AlnoLix.Tree.Setting dwSetting;
        /// <summary>
        /// When true, only a user setting tied to the current user's ID matches, and a newly
        /// created one is tied to that user. When false, only one with an empty authorization
        /// object ID matches.
        /// </summary>
        private bool isUserDependent;
        private string cachedValue;
        
        public ReportCatalogSetting(AlnoLix.Tree.Reporting _parent, Guid id, bool _isUserDependent)
        {
            parent = _parent;
            dwSetting = parent.Root().Settings[id];
            isUserDependent = _isUserDependent;
            Guid userID = parent.Root().User().ID;
            // find the user setting
            foreach (ReportingUserSetting _setting in parent.ReportingUserSettings)
            {
                // Matching is by reference, so the setting must be the same instance that the
                // root's Settings returned.
                if (System.Object.ReferenceEquals(_setting.Setting, dwSetting))
                {
                    if (_setting.AuthorizationObjectID == Guid.Empty && !isUserDependent
                        || _setting.AuthorizationObjectID == userID && isUserDependent)
                    {
                        this.setting = _setting;
                        break;
                    }
                }
            }
            
            if(setting != null)
            {
                cachedValue = setting.Value;
            }
            else
            {
                // return the inherited one
                cachedValue = parent.GetInheritedSetting(dwSetting);
            }
        }

        public bool BoolValue
        {
            // Only "1" reads as true; "0", "true" and null all read as false.
            get { return Value == "1" ? true : false; }
            set { Value = value ? "1" : "0"; }
        }

        public int IntValue
        {
            // Any text Convert.ToInt32 rejects reads as -1, for example "abc" or the overflowing
            // "99999999999". A null cached value reads as 0.
            get { try { return Convert.ToInt32(Value); } catch { return -1; } }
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
                // The early return needs an own record to exist. Writing the inherited value while
                // no own record exists still creates one.
                if (cachedValue.Equals(value) && setting != null)
                {
                    return;
                }
                
                if (setting == null)
                {
                    Root root = parent.Root();
                    
                    try
                    {
                        root.BeginTransaction(ReportingUserSetting.ObjectName());
                        setting = parent.ReportingUserSettings.Add();
                        setting.Setting = dwSetting;
                        setting.AuthorizationObject = isUserDependent ? root.User() : null;
                        root.CommitTransaction();
                    }
                    catch(Exception)
                    {
                        root.RollbackTransaction();
                        throw;
                    }
                }
                AlnoLix.ObjectModel.DWCoreObjectUpdater.CheckOut(setting);
                cachedValue = value;
                setting.Value = value;
                AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(setting);
            }
        }
    }
}
