using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Provides the basic information about a repository.
    /// </summary>
    [DebuggerDisplay("Name={Name}")]
    [DataContract]
    public class RepositoryRegistrationInfo
    {
        /// <summary>
        /// Constructs a RepositoryRegistrationInfo
        /// </summary>
        public RepositoryRegistrationInfo()
        {
        }

        /// <summary>
        /// Constructs a RepositoryRegistrationInfo with specified repository ID, name, and description.
        /// </summary>
        /// <param name="id">ID of the repository</param>
        /// <param name="name">Name of the repository</param>
        /// <param name="description">Description of the repository</param>
        public RepositoryRegistrationInfo(ObjectId id, string name, string description)
        {
            this.Id = id;
            this.Name = name;
            this.Description = description;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="info">Registration info to copy from</param>
        /// <exception cref="ArgumentNullException">If info is null</exception>
        /// <remarks>Copies everything with the exception of <see cref="State"/>.</remarks>
        public RepositoryRegistrationInfo(RepositoryRegistrationInfo info)
        {
            // Checked first so a null source fails with a clear argument error instead of a null
            // dereference below.
            if (info == null)
                throw new System.ArgumentNullException("info");
            this.Id = info.Id;
            this.Name = info.Name;
            this.UniqueName = info.UniqueName;
            this.Description = info.Description;
            // Copied into a new list, so changing this copy's authentication systems leaves the
            // source untouched; a null source list becomes an empty list here.
            this.AuthenticationSystems = info.AuthenticationSystems.EmptyIfNull().ToList();
            this.IsMaster = info.IsMaster;
            // State is deliberately not copied, so the new object starts with the default state
            // value.
            this.Tenant = info.Tenant;
            // Unlike AuthenticationSystems, the same list instance is shared with the source, and
            // a null stays null.
            this.Applications = info.Applications;
        }

        /// <summary>
        /// Gets or sets the Id of this repository.
        /// </summary>
        [ObjectId(Required = true, DisabledIn = ValidationScenario.ExcludeId)]
        [DataMember]
        public ObjectId Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of this repository used for display purposes.
        /// </summary>
        [DataMember]
        [StringLength(Int32.MaxValue, MinimumLength = 1)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a unique name of this repository used for lookup/listing purposes.
        /// </summary>
        [DataMember]
        public string UniqueName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description of this repository.
        /// </summary>
        [DataMember]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Contains ids of the authentication systems used by this repository.
        /// </summary>
        [DataMember]
        public List<ObjectId> AuthenticationSystems
        {
            get;
            set;
        }

        /// <summary>
        /// Tenant that the repository is associated with.
        /// </summary>
        [DataMember]
        public Tenant Tenant
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the applications ids.
        /// </summary>
        /// <value>
        /// The applications ids.
        /// </value>
        [DataMember]
        public List<ObjectId> Applications
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the state of the repository.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        [DataMember]
        public RepositoryRegistrationState State
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if this repository is set as a master.
        /// </summary>
        [DataMember]
        public bool IsMaster
        {
            get;
            set;
        }

        /// <summary>
        /// Validates this object.
        /// </summary>
        /// <param name="excludeId">A flag whether the Id provided should be excluded from the validation.</param>
        public void Validate(bool excludeId)
        {
            // The ExcludeId scenario switches off the Id requirement from the ObjectId attribute,
            // so an object without an Id yet can pass validation.
            if (excludeId)
            {
                Validation.Validate(this, ValidationScenario.ExcludeId);
            }
            else
            {
                // With no scenario every rule applies, including the required Id and a Name of at
                // least one character.
                Validation.Validate(this, null);
            }
        }

        /// <summary>
        /// Private, so the scenario can only be picked through the excludeId flag of Validate.
        /// </summary>
        private enum ValidationScenario
        {
            ExcludeId = 0
        }
    }
}
