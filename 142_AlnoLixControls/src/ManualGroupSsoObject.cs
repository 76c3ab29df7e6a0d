/*
 * Adapts an SsoManualGroup to the SsoObject contract. IsStatic, IsInitial, AccountDisabled,
 * Validity, ID and Name pass straight through from the wrapped group. Classification is fixed
 * rather than derived: a manual group is never a user, is always basic, and its type caption is a
 * constant text. Its property list is created empty.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tree;
using System.Runtime;
using System.Security.Permissions;

namespace AlnoLix.Controls
{
    public class ManualGroupSsoObject: SsoObject
    {
        /// <summary>
        /// Keeps the group, icon index and provider for the getters without validating them, so a
        /// null group fails only when a pass-through getter reads it.
        /// </summary>
        public ManualGroupSsoObject(SsoManualGroup manualGroup, int smallIconIndex, SsoProviderWrapper provider)
        {
            this.m_refSsoManualGroup = manualGroup;
            this.m_intSmallIconIndex = smallIconIndex;
            this.m_refSsoProviderWrapper = provider;
        }

        public override bool IsStatic
        {
            get
            {
                return m_refSsoManualGroup.IsStatic;
            }
        }

        public override bool IsInitial
        {
            get
            {
                return m_refSsoManualGroup.IsInitial;
            }
        }

        public override bool AccountDisabled
        {
            get
            {
                return m_refSsoManualGroup.AccountDisabled;
            }
        }

        public override string Validity
        {
            get
            {
                return m_refSsoManualGroup.Validity ;
            }
        }

        /// <summary>
        /// tree object id
        /// </summary>
        public override System.Guid ID
        {
            get
            {
                return m_refSsoManualGroup.ID;
            }
        }

        public override bool IsUser
        {
            get
            {
                return (false);
            }
        }

        public override bool IsBasic
        {
            get
            {
                return (true);
            }
        }

        public override string Name
        {
            get
            {
                return (m_refSsoManualGroup.Name); 
            }
        }

        /// <summary>
        /// Substitutes an empty string for a null description, so list displays need no null
        /// handling.
        /// </summary>
        public override string Description
        {
            get
            {
                if (m_refSsoManualGroup.Description != null)
                {
                    return (m_refSsoManualGroup.Description);
                }
                else
                {
                    return (string.Empty);
                }
            }
        }

        /// <summary>
        /// Returns a fixed English word rather than a localized resource string, unlike the caption
        /// built by AuthorizationObjectSsoObject.
        /// </summary>
        public override string TypeDisplayName
        {
            get
            {
                // User or Group possible
                return ("Group");
            }
        }

        public override int SmallIconIndex
        {
            get
            {
                return (m_intSmallIconIndex);
            }
        }

        public override object DWCoreTreeNativeObject
        {
            get
            {
                return (m_refSsoManualGroup);
            }
        }

        #region untsupported virtual

        /// <summary>
        /// Always false: no logged-in check is made for groups.
        /// </summary>
        public override bool IsLoggedIn
        {
            get
            {
                return (false);
            }
        }

        #endregion untsupported virtual

        public override SsoProviderWrapper Provider
        {
            get
            {
                return (this.m_refSsoProviderWrapper);
            }
        }

        /// <summary>
        /// Runs on the first read of Properties while m_Properties is null. The empty list keeps
        /// that getter from returning null.
        /// </summary>
        protected override void InitProperties()
        {
            // Manual groups don't have properties
            m_Properties = new SortedList<string, SsoProperty>();
        }
    }
}
