using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Common.TypeConverters;
using QuateTo.ObjectModel;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    /// <summary>
    /// Base class for the Report objects display on Properties Pane.
    /// </summary>
    [DefaultProperty("Id")]
    public abstract class ReportBase : PropertiesPaneItem, IChangeable
    {
        #region Constructors

        /// <summary>
        /// a contructor.
        /// </summary>
        /// <param name="report">The ILocalizableRepositoryObject object.</param>
        protected ReportBase(ILocalizableRepositoryObject report)
        {
            // The name is shown through a VirtualString built from the report's localizable name.
            _name = new VirtualString
                         {
                             LocalizableValue = report.Name
                         };

            _description = new VirtualString
                               {
                                   ValueCanBeEmpty = true,
                                   LocalizableValue = report.LocalizedDescription,
                                   SimpleValue = report.Description
                               };
            // Runs when the localizable description is needed; reassigning Description to itself
            // is relied on to make LocalizedDescription available before it is read.
            _description.LocalizableValueNeeded += (e, i) => {
                if (report.LocalizedDescription == null) {
                    report.Description = report.Description;
                }
                _description.LocalizableValue = report.LocalizedDescription;
            };
        }

        #endregion

        #region Overrides of PropertiesPaneItem

        /// <summary>
        /// The object name displayed in the pane's combobox.
        /// </summary>
        public override string ObjectName
        {
            get
            {
                return this.TheReport.LocalizedName;
            }
        }

        /// <summary>
        /// Indicates whether the current object has the appropriate permission for write operation.
        /// </summary>
        public override bool IsReadOnly
        {
            get 
            {
                // Writable only when permission bit 1 is set and the report is checked out; either
                // check failing makes the item read-only.
                return ((int)this.TheReport.Permission & 1) != 1 || 
                        this.TheReport.CheckStatus != CheckStatus.CheckedOutByMe;
            }
        }

        #endregion

        #region Properties

        private readonly VirtualString _description;

        private readonly VirtualString _name;

        /// <summary>
        /// Gets inner object.
        /// </summary>
        public IReportBase Inner
        {
            get
            {
                return TheReport;
            }
        }
        /// <summary>
        /// Gets or sets report's name.
        /// </summary>
        [Property(
            Category = "Category_General",
            Name = "Name_Name",
            Description = "Description_Name",
            EditorType = EditorType.TextsEditor,
            EditedStringProperty = EditedStringProperty.Name)]
        public VirtualString Name
        {
            get { return this._name; }
            // The editor changes the VirtualString in place, so the value given is not stored; a
            // non-null value only triggers the save and notification.
            set
            {
                if (value != null)
                {
                    HandleModifiedProperty("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets report's description.
        /// </summary>
        [Property(
            Category = "Category_General",
            Name = "Name_Description",
            Description = "Description_Description",
            EditorType = EditorType.TextsEditor,
            EditedStringProperty = EditedStringProperty.Description)]
        public VirtualString Description
        {
            get
            {
                // case when description must be reload (for developer culture change)
                if( _description.LocalizableValue == null && 
                    TheReport.LocalizedDescription != null )
                        _description.EnsureLocalizableValue();
                return _description;
            }
            set
            {
                if (value != null)
                {
                    HandleModifiedProperty("Description");
                }
            }
        }

        /// <summary>
        /// Gets and sets the report's unique name.
        /// </summary>
        [Property(
            Category = "Category_General",
            Name = "Name_UniqueName",
            Description = "Description_UniqueName")]
        public string UniqueName
        {
            get { return this.TheReport.UniqueName; }
            set
            {
                // Ordinal, case-sensitive compare; an unchanged name leaves the report alone and
                // raises no event.
                if (string.Compare(this.TheReport.UniqueName, value) != 0)
                {
                    this.TheReport.UniqueName = value;
                    this.TheReport.Update();
                    FireChanged("UniqueName", value);
                }
            }
        }

        /// <summary>
        /// Gets a report's unique identifier.
        /// </summary>
        [Property(
            Category = "Category_Advanced",
            Name = "Name_Id",
            Description= "Description_Id")]
        public Guid Id
        {
            get { return this.TheReport.ID; }
        }

        /// <summary>
        /// Indicates whether cells should only automatically recalculated when they are visible.
        /// </summary>
        [Property(
            Category = "Category_Options",
            Name = "Name_CalcVisibleCellsOnly",
            Description = "Description_CalcVisibleCellsOnly")]
        public bool CalculateVisibleCellsOnly
        {
            get { return TheReport.Settings.CalculationArea == ReportCalculationArea.OnlyVisible; }
            set
            {
                // False maps to EachRow, so any mode other than OnlyVisible reads back as false.
                ReportCalculationArea calculationArea = value ? ReportCalculationArea.OnlyVisible : ReportCalculationArea.EachRow;
                if (calculationArea != TheReport.Settings.CalculationArea)
                {
                    TheReport.Settings.CalculationArea = calculationArea;
                    TheReport.Update();
                    FireChanged("##ANY", value);
                }
            }
        }

        /// <summary>
        /// Indicates whether action conditions should be calculated.
        /// </summary>
        [Property(
            Category = "Category_Options",
            Name = "Name_CalculateActionConditions",
            Description = "Description_CalculateActionConditions")]
        public bool CalculateActionConditions
        {
            get { return this.TheReport.Settings.CalculateActionConditions; }
            set
            {
                if (this.TheReport.Settings.CalculateActionConditions != value)
                {
                    this.TheReport.Settings.CalculateActionConditions = value;
                    this.TheReport.Update();
                    FireChanged("##ANY", value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the report's recalculation mode.
        /// </summary>
        [Property(
            TypeConverter = typeof(EnumTypeConverter),
            Category = "Category_Options",
            Name = "Name_Recalculation",
            Description = "Description_Recalculation")]
        public ReportCalculationMode Recalculation
        {
            get { return this.TheReport.Settings.CalculationMode; }
            set
            {
                if (this.TheReport.Settings.CalculationMode != value)
                {
                    this.TheReport.Settings.CalculationMode = value;
                    this.TheReport.Update();
                    FireChanged("##ANY", value);
                }
            }
        }

        /// <summary>
        /// Indicates whether the report can be visible in web services.
        /// </summary>
        [Property(
            Category = "Category_Options",
            Name = "Name_HideInWebServices",
            Description = "Description_HideInWebServices")]
        public bool HideInWebServices
        {
            get { return this.TheReport.Settings.HideInViewer; }
            set
            {
                if (this.TheReport.Settings.HideInViewer != value)
                {
                    this.TheReport.Settings.HideInViewer = value;
                    this.TheReport.Update();
                    FireChanged("##ANY", value);
                }
            }
        }

        /// <summary>
        /// Gets the name of the user who has checked the report out.
        /// Returns null, if the report is not checked out.
        /// </summary>
        [Property(
            Category = "Category_Advanced",
            Name = "Name_CheckedOutBy",
            Description = "Description_CheckedOutBy")]
        public string CheckedOutBy
        {
            get { return this.TheReport.CheckedOutBy; }
        }

        /// <summary>
        /// Gets a report's position.
        /// </summary>
        [Property(
            Category = "Category_Advanced",
            Name = "Name_Position",
            Description = "Description_Position")]
        public float Position
        {
            get { return TheReport.Position; }
        }

        /// <summary>
        /// Gets the content state of the report.
        /// </summary>
        [Property(
            TypeConverter = typeof(EnumTypeConverter),
            Category = "Category_Advanced",
            Name = "Name_ContentState",
            Description = "Description_ContentState")]
        public ContentObjectState ContentState
        {
            get { return TheReport.ContentState; }
        }

        /// <summary>
        /// Gets the content package version of the report.
        /// </summary>
        [Property(
            Category = "Category_Advanced",
            Name = "Name_ContentVersion",
            Description = "Descritpion_ContentVersion")]
        public string ContentVersion
        {
            get
            {
                // A report with no package shows an empty string rather than failing.
                if (TheReport.Package == null)
                    return string.Empty;
                return TheReport.Package.Version.ToString();
            }
        }

        /// <summary>
        /// Gets the content package name of the report.
        /// </summary>
        [Property(
            Category = "Category_Advanced",
            Name = "Name_ContentName",
            Description = "Descritpion_ContentCaption")]
        public string ContentCaption
        {
            get
            {
                if (TheReport.Package == null)
                    return string.Empty;
                return TheReport.Package.Caption;
            }
        }

        /// <summary>
        /// Gets a object of the class inherited of the current one.
        /// </summary>
        protected abstract IReportBase TheReport { get; }

        #endregion

        /// <summary>
        /// Handles the report's modified property.
        /// </summary>
        /// <param name="property">The changed report property name.</param>
        public override void HandleModifiedProperty(string property)
        {
            // Saves the report, then raises the change event with an empty value.
            this.TheReport.Update();
            FireChanged(property, string.Empty);
        }
    }
}
