/*
 * Defines a data contract that carries a configuration path, an instance id, a resource path and a
 * short site name, serialized under a fixed contract name and namespace. Each property setter
 * stores a new value only when it differs from the current one, then raises PropertyChanged with
 * that property's name, so listeners hear only about real changes. Members the contract does not
 * declare, received during deserialization, are kept in an extension data object so they survive a
 * round trip.
 */
namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    /// Represents the state of the service context.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledTasksContext", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.ScheduledTasks.Web.Services")]
    [System.SerializableAttribute()]
    public class ScheduledTasksContext : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Holds members from an incoming message that this contract does not declare. The
        /// NonSerialized attribute keeps it out of binary serialization, while the data contract
        /// serializer reads and writes it through IExtensibleDataObject.
        /// </summary>
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string ConfigurationPathField;

        private Int32 InstanceIdField;

        private string ResourcePathField;

        private string ShortSiteNameField;

        /// <summary>
        /// Gets or sets the path to the configuration file.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfigurationPath {
            get {
                return this.ConfigurationPathField;
            }
            set {
                // Strings are compared by reference, so an equal string held in a different
                // instance is still stored and raises the event. Assigning the same instance, or
                // null over null, changes nothing.
                if ((object.ReferenceEquals(this.ConfigurationPathField, value) != true)) {
                    this.ConfigurationPathField = value;
                    this.RaisePropertyChanged("ConfigurationPath");
                }
            }
        }

        /// <summary>
        /// Gets or sets the service instance identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Int32 InstanceId {
            get {
                return this.InstanceIdField;
            }
            set {
                // The integer is compared by value, so setting 5 when the field already holds 5
                // raises no event.
                if ((this.InstanceIdField.Equals(value) != true)) {
                    this.InstanceIdField = value;
                    this.RaisePropertyChanged("InstanceId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the resource path.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResourcePath {
            get {
                return this.ResourcePathField;
            }
            set {
                if ((object.ReferenceEquals(this.ResourcePathField, value) != true)) {
                    this.ResourcePathField = value;
                    this.RaisePropertyChanged("ResourcePath");
                }
            }
        }

        /// <summary>
        /// Gets or set the site short name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShortSiteName {
            get {
                return this.ShortSiteNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShortSiteNameField, value) != true)) {
                    this.ShortSiteNameField = value;
                    this.RaisePropertyChanged("ShortSiteName");
                }
            }
        }
        
        /// <summary>
        /// Explicit interface implementation keeps this member off the class's public surface. The
        /// serializer uses it to store and restore the undeclared members.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Runtime.Serialization.ExtensionDataObject System.Runtime.Serialization.IExtensibleDataObject.ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void RaisePropertyChanged(string propertyName) {
            // Raising is skipped when no handler is subscribed. Otherwise each handler receives
            // this object and the changed property's name.
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
