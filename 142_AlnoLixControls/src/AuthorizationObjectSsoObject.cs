/*
 * Adapts an AuthorizationObject to the abstract SsoObject contract, so it can be handled like the
 * other SSO entries. The constructor stores the wrapped object, an icon index and the provider.
 * Every property then reads from the wrapped object or returns a fixed value. Two fields of the
 * wrapped object decide the user/group classification and the displayed type text.
 * AuthorizationObjectTypeEnum is checked first, and AuthorizationObjectGroup decides only when the
 * type is neither CreatorUser nor CreatorGroup. The properties list for this kind of object is
 * always empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

using AlnoLix.Tree;
using AlnoLix.Resource;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    public class AuthorizationObjectSsoObject : SsoObject
    {
        /// <summary>
        /// Stores the references the getters use without checking them, so a null
        /// authorizationObject only fails when a getter dereferences it.
        /// </summary>
        public AuthorizationObjectSsoObject(AuthorizationObject authorizationObject, int smallIconIndex, SsoProviderWrapper provider)
        {
            this.m_refAuthorizationObject = authorizationObject;
            this.m_intSmallIconIndex = smallIconIndex;
            this.m_refSsoProviderWrapper = provider;
        }

        public override bool IsStatic
        {
            get
            {
                return m_refAuthorizationObject.IsStatic;
            }
        }

        public override bool IsInitial
        {
            get
            {
                return m_refAuthorizationObject.IsInitial;
            }
        }

        public override bool AccountDisabled
        {
            get
            {
                // DWCore doesn't support this
                return false;
            }
        }


        public override string Validity
        {
            get
            {
                // DWCore doesn't support this
                return null;
            }
        }

        /// <summary>
        /// tree object id
        /// </summary>
        public override System.Guid ID
        {
            get
            {
                return m_refAuthorizationObject.ID;
            }
        }

        /// <summary>
        /// The type enum takes precedence: CreatorUser yields true and CreatorGroup false before
        /// the group is looked at. Otherwise a Basic group counts as a user and a Custom group does
        /// not. Any other group also gives false.
        /// </summary>
        public override bool IsUser
        {
            get
            {
                if (m_refAuthorizationObject.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CreatorUser)
                {
                    return (true);
                }

                if (m_refAuthorizationObject.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CreatorGroup)
                {
                    return (false);
                }

                if (m_refAuthorizationObject.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.Basic)
                {
                    return (true);
                }

                if (m_refAuthorizationObject.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.Custom)
                {
                    return (false);
                }

                return (false);
            }
        }

        /// <summary>
        /// This mapping differs from IsUser: both creator types count as basic, while Basic and
        /// Custom groups both give false. Example: a CreatorGroup object reports IsUser false and
        /// IsBasic true, and a Basic-group object reports IsUser true and IsBasic false.
        /// </summary>
        public override bool IsBasic
        {
            get
            {
                if (m_refAuthorizationObject.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CreatorUser)
                {
                    return (true);
                }

                if (m_refAuthorizationObject.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CreatorGroup)
                {
                    return (true);
                }

                if (m_refAuthorizationObject.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.Basic)
                {
                    return (false);
                }

                if (m_refAuthorizationObject.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.Custom)
                {
                    return (false);
                }

                return (false);
            }
        }

        public override string Name
        {
            get
            {
                return m_refAuthorizationObject.Name;
            }
        }

        /// <summary>
        /// A null description becomes an empty string, so callers can use the result without a null
        /// check.
        /// </summary>
        public override string Description
        {
            get
            {
                if (m_refAuthorizationObject.Description != null)
                {
                    return (m_refAuthorizationObject.Description);
                }

                else
                {
                    return (string.Empty);
                }
            }
        }

        /// <summary>
        /// Checks run in the same order as IsUser, so the caption agrees with it: every case IsUser
        /// reports as true shows the Cap_User text, and CreatorGroup and Custom show Cap_Group.
        /// When no check matches, a fixed literal is returned instead of a resource string.
        /// </summary>
        public override string TypeDisplayName
        {
            get
            {
                if (m_refAuthorizationObject.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CreatorUser)
                {
                    return (StringResource.Singleton.GetString("Cap_User"));
                }

                if (m_refAuthorizationObject.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CreatorGroup)
                {
                    return (StringResource.Singleton.GetString("Cap_Group"));
                }

                if (m_refAuthorizationObject.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.Basic)
                {
                    return (StringResource.Singleton.GetString("Cap_User"));
                }

                if (m_refAuthorizationObject.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.Custom)
                {
                    return (StringResource.Singleton.GetString("Cap_Group"));
                }

                return ("not implemented yet!");
            }
        }

        public override int SmallIconIndex
        {
            get
            {
                return (m_intSmallIconIndex);
            }
        }

        /// <summary>
        /// Returns the same reference that was passed to the constructor, typed as object, so users
        /// of it must cast it back.
        /// </summary>
        public override object DWCoreTreeNativeObject
        {
            get
            {
                return (this.m_refAuthorizationObject);
            }
        }

        #region untsupported virtual

        public override bool IsLoggedIn
        {
            get
            {
                // Not Implemented This for DWCore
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
        /// SsoObject.Properties calls this the first time it is read while m_Properties is null.
        /// The empty sorted list left here means Properties does not return null for this type
        /// unless null is assigned through its setter.
        /// </summary>
        protected override void InitProperties()
        {
            // DWCore doesn't have properties
            m_Properties = new SortedList<string, SsoProperty>();
        }

    } // end of class AuthorizationObjectSsoObject
}
