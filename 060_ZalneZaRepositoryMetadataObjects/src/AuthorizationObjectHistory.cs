#region Using

using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the historic version of <see cref="AuthorizationObject"/> object.  
    /// </summary>
    public class AuthorizationObjectHistory : HistoryBase
    {

        #region Constructors

        /// <summary>
        /// Construktor of <see cref="AuthorizationObjectHistory"/>object.
        /// </summary>
        /// <param name="parent">The Owner of this object</param>
        internal AuthorizationObjectHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets the identifier of the authorization object type
        /// </summary>
        public ObjectId IDAuthorizationObjectType
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                // OnAccess runs before every field read; the value comes from the
                // AuthorizationObject property descriptors.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType);
            }
        }

        /// <summary>
        /// Gets the name of the authorization object
        /// </summary>
        public string Name
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.AuthorizationObject.Properties.Name);
            }
        }

        /// <summary>
        /// Gets additional description of the authorization object
        /// </summary>
        public string Description
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.AuthorizationObject.Properties.Description);
            }
        }

        

        /// <summary>
        /// Gets the identity of the authorization object
        /// </summary>
        public string Identity
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.AuthorizationObject.Properties.Identity);
            }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="AuthorizationObject"/> is active.
        /// </summary>
        public Boolean Active
        {
            get
            {
                //  pokud je povoleno čtení
                OnAccess();
                return RawData.GetValue<Boolean>(ObjectDescriptors.AuthorizationObject.Properties.Active);
            }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="AuthorizationObject"/> is added by login
        /// </summary>
        public Boolean AddedByLogon
        {
            get
            {
                // As in the other getters, OnAccess must be called before RawData is read.
                OnAccess(); // před přístupem k polím e nutné to zavolat
                return RawData.GetValue<Boolean>(ObjectDescriptors.AuthorizationObject.Properties.AddedByLogon);
            }
        }

        #endregion

    }

}
