/*
 * Exposes a report's settings as typed properties. Each property is backed by a ReportSetting
 * object that is keyed by a setting Guid and created on first use against the parent's DWReport.
 * The _settings cache is the shared state: property getters and setters fill it through
 * GetSetting, Update writes only what is cached, and Refresh empties it so later reads build new
 * objects. CheckIn, CheckOut and UndoCheckOut first fill a fixed set of entries so those settings
 * take part even if never read. Two properties combine the report's own value with catalog-wide
 * defaults.
 */
using System;
using System.Collections.Generic;

using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.Internal;
using EltaNor.OlapObjectModel;


namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportSettings : IReportSettings
    {
        private ReportBase _parent;
        /// <summary>
        /// One ReportSetting per setting Guid, filled lazily by GetSetting and emptied by Refresh.
        /// </summary>
        private Dictionary<Guid, ReportSetting> _settings;

        public ReportSettings(ReportBase parent)
        {
            _parent = parent;
            _settings = new Dictionary<Guid, ReportSetting>();
        }

        #region IReportSettings Members

        public ReportCalculationMode CalculationMode
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_Recalculation).EnumValue<ReportCalculationMode>(); }
            // Enum values are stored through IntValue as their integer value and read back through
            // EnumValue.
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_Recalculation).IntValue = (int)value; }
        }

        public ReportCalculationArea CalculationArea
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_CalcVisibleRegionOnly).EnumValue<ReportCalculationArea>(); }
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_CalcVisibleRegionOnly).IntValue = (int)value; }
        }

        public bool HideInViewer
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_HideInWS).BoolValue; }
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_HideInWS).BoolValue = value; }
        }

        public bool CalculateActionConditions
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_CalculateActions).BoolValue; }
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_CalculateActions).BoolValue = value; }
        }

        public bool EditParameterValues
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_AvailableInWizard).BoolValue; }
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_AvailableInWizard).BoolValue = value; }
        }

        public WritebackMode ImmediateWriteback
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_ImmediateWriteback).EnumValue<WritebackMode>(); }
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_ImmediateWriteback).IntValue = (int)value; }
        }

        public WritebackBehavior WritebackBehavior
        {
            get { return GetSetting(SettingID.ReportingReport.Reporting_Report_WritebackBehavior).EnumValue<WritebackBehavior>(); }
            set { GetSetting(SettingID.ReportingReport.Reporting_Report_WritebackBehavior).IntValue = (int)value; }
        }

        public bool UseImmediateWriteback
        {
            get
            {
                // Enabled and Disabled decide directly; any other mode value defers to the
                // catalog's web services setting.
                switch (ImmediateWriteback)
                {
                    case WritebackMode.Enabled:
                        return true;
                    case WritebackMode.Disabled:
                        return false;
                    default:
                        return _parent.Parent.Catalog.Settings.WebServices.UseImmediateWriteback;
                }
            }
        }

        public WritebackBehavior WritebackBehaviorEffective
        {
            get
            {
                // Default means inherit, so this returns the catalog's behavior; any other value
                // is the report's own, returned as is.
                if (WritebackBehavior == WritebackBehavior.Default)
                {
                    return _parent.Parent.Catalog.Settings.WritebackBehavior;
                }

                return WritebackBehavior;
            }
        }

        #endregion

        public void Refresh()
        {
            // Only the cached objects are dropped; the next property access creates a new
            // ReportSetting for its ID.
            _settings.Clear();
        }

        public void Update()
        {
            // Settings not touched since construction or the last Refresh are not in the cache and
            // are not updated.
            foreach (ReportSetting setting in _settings.Values)
            {
                setting.Update();
            }
        }

        public void CheckIn()
        {
            // Filling the cache first ensures the settings listed in CreateSettings are checked in
            // even if no property was read.
            CreateSettings();

            foreach (ReportSetting setting in _settings.Values)
            {
                setting.CheckIn();
            }
        }

        public void CheckOut()
        {
            CreateSettings();

            foreach (ReportSetting setting in _settings.Values)
            {
                setting.CheckOut();
            }
        }

        public void UndoCheckOut()
        {
            CreateSettings();

            foreach (ReportSetting setting in _settings.Values)
            {
                setting.UndoCheckOut();
            }
        }

        private ReportSetting GetSetting(Guid id)
        {
            ReportSetting result = null;

            // Each Guid gets one object, reused until Refresh clears the cache.
            if (!_settings.TryGetValue(id, out result))
            {
                result = new ReportSetting(_parent.DWReport, id);
                _settings.Add(id, result);
            }

            return result;
        }

        private void CreateSettings()
        {
            // The WritebackBehavior setting is not in this list, so it joins CheckIn, CheckOut and
            // UndoCheckOut only once it has been read or written.
            GetSetting(SettingID.ReportingReport.Reporting_Report_Recalculation);
            GetSetting(SettingID.ReportingReport.Reporting_Report_CalcVisibleRegionOnly);
            GetSetting(SettingID.ReportingReport.Reporting_Report_HideInWS);
            GetSetting(SettingID.ReportingReport.Reporting_Report_CalculateActions);
            GetSetting(SettingID.ReportingReport.Reporting_Report_AvailableInWizard);
            GetSetting(SettingID.ReportingReport.Reporting_Report_ImmediateWriteback);
        }
    }
}
