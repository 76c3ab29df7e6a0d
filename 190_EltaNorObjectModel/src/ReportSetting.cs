/*
 * Presents one report setting, chosen by Guid, as a bool, int, enum or string value, backed by a
 * per-report user setting record that has no authorization user. The constructor and Refresh
 * search the parent report's user settings for that record. If one is found, its value is cached.
 * Otherwise the value inherited through the parent is cached. Writes go through the private Value
 * setter: an unchanged value is ignored, an existing record is changed in memory only, and a
 * missing record is created and saved inside a transaction. Update, CheckIn, CheckOut and
 * UndoCheckOut forward to DWCoreObjectUpdater only once a record exists.
 */
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    internal class ReportSetting
    {
        private ReportingReportUserSetting setting;
        private ReportingReport parent;
        private Setting dwSetting;
        private string cachedValue;

        public ReportSetting(ReportingReport _parent, System.Guid id)
        {
            parent = _parent;
            dwSetting = parent.Root().Settings[id];

            FindSetting();
        }

        public bool BoolValue
        {
            // Only the exact string "1" reads as true; "0" and any other text read as false.
            get => Value == "1";
            set => Value = value ? "1" : "0";
        }

        public int IntValue
        {
            // Convert.ToInt32 throws FormatException for non-numeric text, so a string setting
            // read through IntValue must hold digits.
            get => System.Convert.ToInt32(Value);
            set => Value = value.ToString();
        }

        public T EnumValue<T>() where T : struct
        {
            // Converts the integer to T without checking that it is a defined member; for example,
            // a stored "2" gives whatever enum value has underlying value 2.
            return (T)System.Enum.ToObject(typeof(T), IntValue);
        }

        public string StringValue
        {
            get => Value;
            set => Value = value;
        }

        private string Value
        {
            get => cachedValue;
            set
            {
                // Assigning the value already cached returns at once, so no record is created and
                // no transaction is opened.
                if (cachedValue.Equals(value))
                    return;

                if (setting == null)
                {
                    var dwRoot = parent.Root();

                    try
                    {
                        // The transaction covers the user-setting object type; any exception in
                        // the block rolls it back and is rethrown.
                        dwRoot.BeginTransaction(new[] { ReportingReportUserSetting.ObjectName() });

                        // For application studio reports, auto check-in is switched off while the
                        // new record is saved. The finally block sets it back to true on every
                        // path, whatever it was before.
                        if ((parent as Internal.ReportEx).IsApplicationStudioReport)
                            DWCoreObjectUpdater.AutoCheckIn = false;

                        setting = parent.ReportingReportUserSettings.Add();
                        setting.Setting = dwSetting;
                        // No user is attached, which makes this the shared record kind that
                        // FindSetting looks for.
                        setting.AuthorizationUser = null;
                        setting.Value = value;
                        cachedValue = value;

                        DWCoreObjectUpdater.Update(setting);

                        dwRoot.CommitTransaction();
                    }
                    catch (System.Exception)
                    {
                        dwRoot.RollbackTransaction();
                        throw;
                    }
                    finally
                    {
                        DWCoreObjectUpdater.AutoCheckIn = true;
                    }
                }
                else
                {
                    // An existing record only changes in memory here; Update must be called
                    // afterwards to save it.
                    setting.Value = value;
                    cachedValue = value;
                }
            }
        }

        public void Refresh()
        {
            // The lookup runs again first, so a record created since the last lookup is picked up
            // before it is reloaded.
            FindSetting();

            if (setting != null)
                setting.Refresh();
        }

        public void Update()
        {
            if (setting != null)
                DWCoreObjectUpdater.Update(setting);
        }

        public void CheckIn()
        {
            if (setting != null)
                DWCoreObjectUpdater.CheckIn(setting);
        }

        public void CheckOut()
        {
            if (setting != null)
                DWCoreObjectUpdater.CheckOut(setting);
        }

        public void UndoCheckOut()
        {
            if (setting != null)
                DWCoreObjectUpdater.UndoCheckOut(setting);
        }

        private void FindSetting()
        {
            // Cleared first, so a search that finds nothing leaves no stale record behind.
            setting = null;

            foreach (ReportingReportUserSetting s in parent.ReportingReportUserSettings)
            {
                // Only records for this setting with an empty user id count, and the first match
                // wins.
                if (s.Setting == dwSetting && s.AuthorizationUserID == System.Guid.Empty)
                {
                    setting = s;
                    break;
                }
            }

            if (setting != null)
                cachedValue = setting.Value;
            else
                cachedValue = parent.GetInheritedSetting(dwSetting);
        }
    }
}
