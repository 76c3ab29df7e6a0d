using System;
using System.Collections.Generic;
using System.Data.Common;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;

using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tools.SSO
{
    /// <summary>
    /// Represents an authorization object containing the object name, object id and object type.
    /// </summary>
    public class AuthorizationObject
    {
        /// <summary>
        /// Fields are set only in the constructor, so an instance never changes after it is
        /// created.
        /// </summary>
        private string m_strName;
        private string m_strIdentifier;
        private AuthorizationObjectTypeEnum m_enumAuthorizationType;

        /// <summary>
        /// Constructor taking the object name, object id and object type.
        /// </summary>
        /// <param name="name">The object name.</param>
        /// <param name="identifier">The object id.</param>
        /// <param name="type">Type describing the authorization object.</param>
        public AuthorizationObject(string name, string identifier, AuthorizationObjectTypeEnum type)
        {
            m_strName = name;
            m_strIdentifier = identifier;
            m_enumAuthorizationType = type;
        }

        /// <summary>
        /// Returns the object name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_strName;
            }
        }


        /// <summary>
        /// Returns the object id.
        /// </summary>
        public string Identifier
        {
            get
            {
                return m_strIdentifier;
            }
        }

        /// <summary>
        /// Returns the object type.
        /// </summary>
        public AuthorizationObjectTypeEnum AuthorizationObjectType
        {
            get
            {
                return m_enumAuthorizationType;
            }
        }
    }

    /// <summary>
    /// A collection containing various authorization objects.
    /// </summary>
    public class AuthorizationObjectCollection : ArrayListCollectionBase
    {
        /// <summary>
        /// Standard constructor (from .net).
        /// </summary>
        public AuthorizationObjectCollection()
            : base()
        {
        }
        /// <summary>
        /// Access to each authorization object.
        /// </summary>
        public AuthorizationObject this[int index]
        {
            // Casts each stored item; only Add puts items in, and it accepts only
            // AuthorizationObject.
            get { return (AuthorizationObject)m_refArrayList[index]; }
        }

        /// <summary>
        /// Adds an authorization object to the list.
        /// </summary>
        internal void Add(AuthorizationObject authoObject)
        {
            // Add and Remove are internal, so code outside this assembly can read the list but not
            // change it.
            m_refArrayList.Add(authoObject);
        }

        /// <summary>
        /// Removes an authorization object from the list.
        /// </summary>
        internal void Remove(AuthorizationObject authoObject)
        {
            // Removal uses the object's equality, and this type does not override Equals, so only
            // the same instance is removed.
            m_refArrayList.Remove(authoObject);
        }

        /// <summary>
        /// Clears the list of authorization objects.
        /// </summary>        
        private new void Clear()
        {
            // Hides the inherited Clear with a private one, so it cannot be called through this
            // type from outside.
            base.Clear();
        }
    }
}
