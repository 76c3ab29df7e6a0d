/*
 * Presents a scheduled task in the properties pane with an editable name and description and a
 * read-only id. The name and description are VirtualString objects created once in the
 * constructor. Their LocalizableValueNeeded handlers pull text from the task when a localizable
 * value is needed. The setters ignore null and otherwise only call HandleModifiedProperty, which
 * saves the task with Update and raises FireChanged with the property name.
 */
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties.Common;
using System;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    public class ScheduledTask : PropertiesPaneItem, IChangeable
    {
        private readonly IScheduledTask _scheduledTask;
        private readonly VirtualString _description;
        private readonly VirtualString _name;

        public ScheduledTask(IScheduledTask scheduledTask)
        {
            _scheduledTask = scheduledTask;
            // The name starts with the task's Name as its localizable value, and no simple value
            // is set.
            _name = new VirtualString { LocalizableValue = _scheduledTask.Name };
            _name.LocalizableValueNeeded +=
                delegate
                {
                    _scheduledTask.LocalizedName = _scheduledTask.LocalizedName;
                };

            // The description may be empty and keeps both the localized and the plain description
            // from the task.
            _description = new VirtualString
            {
                ValueCanBeEmpty = true,
                LocalizableValue = _scheduledTask.LocalizedDescription,
                SimpleValue = _scheduledTask.Description
            };
            _description.LocalizableValueNeeded +=
                delegate
                 {
                     // Writes the plain description back to the task and then refreshes the
                     // localizable value from the task's localized description.
                     _scheduledTask.Description = _scheduledTask.Description;
                     _description.LocalizableValue = _scheduledTask.LocalizedDescription;
                 };
        }

        public override string ObjectName { get { return _scheduledTask.LocalizedName; } }

        public override bool IsReadOnly
        {
            get
            {
                // The task is writable only when Permission contains the Modify flag. For example,
                // a permission without Modify gives IsReadOnly true.
                return
              !((_scheduledTask.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
            }
        }

        [Property(PropertyType = PropertiesTypes.Name,
                  AskForEnabled = true,
                  Category = "Category_General",
                  Name = "Name_Name",
                  Description = "Description_Name",
                  EditorType = EditorType.TextsEditor,
                  EditedStringProperty = EditedStringProperty.Name)]
        public VirtualString Name
        {
            get { return _name; }
            set
            {
                // A null assignment is ignored. A non-null value is not stored; the setter only
                // saves the task and signals the change.
                if (value == null)
                    return;

                HandleModifiedProperty("Name");
            }
        }


        [Property(PropertyType = PropertiesTypes.Description,
                  AskForEnabled = true,
                  Category = "Category_General",
                  Name = "Name_Description",
                  Description = "Description_Description",
                  EditorType = EditorType.TextsEditor,
                  EditedStringProperty = EditedStringProperty.Description)]
        public VirtualString Description
        {
            get
            {
                // Calls EnsureLocalizableValue when the wrapper has no localizable value yet but
                // the task has a localized description.
                if (_description.LocalizableValue == null && _scheduledTask.LocalizedDescription != null)
                    _description.EnsureLocalizableValue();
                return _description;
            }
            set
            {
                if (value == null)
                    return;

                HandleModifiedProperty("Description");
            }
        }

        [Property(Category = "Category_Advanced",
                  Name = "Name_Id",
                  Description = "Description_Id")]
        public Guid Id
        {
            get { return _scheduledTask.ID; }
        }

        public override void HandleModifiedProperty(string property)
        {
            _scheduledTask.Update();
            // The notification sends the property name with an empty string as its value.
            FireChanged(property, string.Empty);
        }
    }
}
