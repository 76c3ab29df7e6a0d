/*
 * Adapts an SsoManualUser to the SsoObject contract and loads its user properties. Most getters
 * pass through to the wrapped user, while IsUser and IsBasic are fixed to true. InitialProperties
 * and InitProperties both read the property definitions of the set named "User Property" from the
 * SsoManagement of a Root. The static InitialProperties builds a list whose values are all null
 * from a connected root. The instance InitProperties fills each definition with the user's
 * matching stored value. IsLoggedIn compares the user's ID with the UserObjectID held by its Root.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tree;
using System.Runtime;
using System.Security.Permissions;

namespace AlnoLix.Controls
{
    public class ManualUserSsoObject: SsoObject
    {
        /// <summary>
        /// Stores references only. InitProperties tolerates a null manualUser, but the pass-through
        /// getters and IsLoggedIn throw when read with one.
        /// </summary>
        public ManualUserSsoObject(SsoManualUser manualUser, int smallIconIndex, SsoProviderWrapper provider)
        {
            this.m_refSsoManualUser = manualUser;
            this.m_intSmallIconIndex = smallIconIndex;
            this.m_refSsoProviderWrapper = provider;
        }

        public override bool IsStatic
        {
            get
            {
                return m_refSsoManualUser.IsStatic;
            }
        }

        public override bool IsInitial
        {
            get
            {
                return m_refSsoManualUser.IsInitial;
            }
        }

        public override bool AccountDisabled
        {
            get
            {
                return m_refSsoManualUser.AccountDisabled;
            }
        }

        public override string Validity
        {
            get
            {
                return m_refSsoManualUser.Validity;
            }
        }
        
        /// <summary>
        /// tree object id
        /// </summary>
        public override System.Guid ID
        {
            get
            {
                return m_refSsoManualUser.ID;
            }
        }

        public override bool IsUser
        {
            get
            {
                return (true);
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
                return (m_refSsoManualUser.Name); 
            }
        }

        public override string Description
        {
            get
            {
                if (m_refSsoManualUser.Description != null)
                {
                    return (m_refSsoManualUser.Description);
                }
                else
                {
                    return (string.Empty);
                }
            }
        }

        public override string TypeDisplayName
        {
            get
            {
                // User or Group possible
                return ("User");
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
                return (m_refSsoManualUser);
            }
        }

        #region untsupported virtual

        /// <summary>
        /// The cast assumes the wrapped SsoManualUser is a DataObjectBase, whose Root supplies
        /// UserObjectID. If it is not, the cast throws InvalidCastException.
        /// </summary>
        public override bool IsLoggedIn
        {
            get
            {
                // Check if the manual user is the user currently logged in
                if (((DataObjectBase)this.DWCoreTreeNativeObject).Root().UserObjectID == this.ID)
                {
                    return (true);
                }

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
        /// Builds a property list for a new user, before any stored values exist. A null or
        /// disconnected root, or a root without a "User Property" set, yields an empty list rather
        /// than null. Each definition becomes one SsoProperty keyed by its name with a null
        /// original value. Assigning a non-null value to a String, Xml or Binary property therefore
        /// sets Changed to true.
        /// </summary>
        public static SortedList<string, SsoProperty> InitialProperties(Root root)
        {
            System.Collections.Generic.SortedList<string, SsoProperty> PropertyList = new SortedList<string, SsoProperty>();

            if (root != null)
            {
                if (root.Connected)
                {
                    SsoPropertyDefinitionSets propertyDefinitionSets = root.SsoManagement.SsoPropertyDefinitionSets;

                    if (propertyDefinitionSets.ContainsName("User Property"))
                    {
                        SsoPropertyDefinitions propertyDefinitions = propertyDefinitionSets["User Property"].SsoPropertyDefinitions;

                        for (int i = 0; i < propertyDefinitions.Count; ++i)
                        {
                            // get a reference to the property definition
                            SsoPropertyDefinition propertyDefinition = propertyDefinitions[i];

                            // set the initial value
                            object initialValue = null;

                            // SortedList.Add throws ArgumentException if two definitions in the
                            // set share a name, so names must be unique.
                            PropertyList.Add(propertyDefinition.Name, new SsoProperty(propertyDefinition, initialValue));
                        }
                    }
                }
            }

            return (PropertyList);
        }

        /// <summary>
        /// Unlike InitialProperties, this path does not check Connected; it reads the SsoManagement
        /// of the user's own Root directly. For each definition it scans all of the user's stored
        /// property values. A value whose SsoPropertyDefinitionID matches supplies the initial
        /// value, read from the field that fits the definition's data type.
        /// </summary>
        protected override void InitProperties()
        {
            // initialize our Properties list of ssoPropertyValues
            m_Properties = new SortedList<string, SsoProperty> ();

            // With a null user, the list stays empty, so Properties still returns a collection.
            if (m_refSsoManualUser != null)
            {
                // get the propertyDefinitions
                SsoPropertyDefinitionSets propertyDefinitionSets =
                m_refSsoManualUser.Root().SsoManagement.SsoPropertyDefinitionSets;
               
                if (propertyDefinitionSets.ContainsName("User Property"))
                {

                    SsoPropertyDefinitions propertyDefinitions =
                    propertyDefinitionSets["User Property"].SsoPropertyDefinitions;

                    // for each property definition, see if it has a value
                    for (int i = 0; i < propertyDefinitions.Count; ++i)
                    {
                        // get a reference to the property definition
                        SsoPropertyDefinition pd = propertyDefinitions[i];

                        // set the initial value
                        object initialValue = null;

                        // for each propvalue object, see if it's the one for the property definition
                        for (int j = 0; j < m_refSsoManualUser.SsoManualUserPropertyValues.Count; ++j)
                        {
                            // if you see a property value with this definition,
                            if (m_refSsoManualUser.SsoManualUserPropertyValues[j].SsoPropertyDefinitionID == pd.ID)
                            {
                                // set the initial value
                                switch (pd.SsoPropertyDataTypeEnum)
                                {
                                    // The scan does not stop at the first match, so when several
                                    // stored values share a definition ID the last one wins. A
                                    // data type not handled here leaves the value null.
                                    case ESsoPropertyDataType.String:
                                        {
                                            initialValue = m_refSsoManualUser.SsoManualUserPropertyValues[j].StringValue;
                                            break;
                                        }
                                    case ESsoPropertyDataType.Xml:
                                        {
                                            initialValue = m_refSsoManualUser.SsoManualUserPropertyValues[j].XmlValue;
                                            break;
                                        }
                                    case ESsoPropertyDataType.Binary:
                                        {
                                            initialValue = m_refSsoManualUser.SsoManualUserPropertyValues[j].BinaryValue;
                                            break;
                                        }
                                }
                            }
                        }

                        // Each definition gets exactly one entry, holding null when no stored
                        // value matched, so the list mirrors the definition set rather than the
                        // stored values.
                        m_Properties.Add(pd.Name, new SsoProperty(pd, initialValue));
                    }
                }
            }
        }
    }
}
