using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;

using AlnoLix.SsoProvider;
namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Wrapper class for loaded assemlby UI wrappers.
    /// UI wrappers implement the ISsoProviderUI interface
    /// but the provider code runs in another AppDomain and
    /// as such cannot given direct access. Hence we need this
    /// wrapper to link the communication.
    /// </summary>
    public class AssemblySsoProviderUIWrapper : ISsoProviderUI, ISsoProviderBase
    {
        private object m_object;
        private PropertyInfo m_propInfo;
        /// <summary>
        /// Wraps the ISsoProviderUI property of the given object
        /// </summary>
        /// <param name="obj"></param>
        public AssemblySsoProviderUIWrapper(object obj)
        {
            // The object's ISsoProviderUI property is read once here; the property info is kept so
            // later lookups use its declared type.
            m_object = obj.GetType().GetProperty("ISsoProviderUI").GetValue(obj, null);
            m_propInfo = obj.GetType().GetProperty("ISsoProviderUI");
        }
        /// <summary>
        /// This is called to show a dialog that can modify the parameters for a member of this type.
        /// </summary>
        /// <param name="Culture">The culture which should be use for the dialog</param>
        /// <param name="providerHelp">Interface to handle help functions</param>
        /// <param name="ParametersOut"></param>
        /// <returns></returns>
        public DialogResult ShowSettingsDialog(string Culture, ISsoProviderHelp providerHelp, out string ParametersOut)
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("ShowSettingsDialog");
            // The out value is set to empty first and then taken back from the invoked
            // method's argument array.
            object[] parameters = new object[] { Culture, providerHelp, ParametersOut = string.Empty };
            DialogResult result = (DialogResult)mi.Invoke(m_object,
                parameters);
            ParametersOut = (string)parameters[2];
            return result;
        }
        /// <summary>
        /// This is used to create the user interface that is used to define members for this provider.
        /// </summary>
        /// <param name="KnownMembers">The list of the other known members</param>
        /// <param name="Culture">The culture which should be use for the dialog</param>
        /// <param name="providerHelp">Interface to handle help functions</param>
        /// <param name="NewMembers">The generated members</param>
        /// <param name="ParametersOut">A string separated with ; containing any initialization parameters if required</param>
        /// <returns></returns>
        public DialogResult ShowAddDialog(SsoMember[] KnownMembers, string Culture, ISsoProviderHelp providerHelp, out SsoMember[] NewMembers, out string ParametersOut)
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("ShowAddDialog");
            // Out parameters are likewise set to null and empty first, then taken back from the
            // argument array after the provider returns.
            object[] parameters = new object[] {
                KnownMembers,
                Culture, 
                providerHelp,                
                NewMembers = null,
                ParametersOut =string.Empty
            };
            DialogResult result = (DialogResult)mi.Invoke(m_object, parameters);
            NewMembers = (SsoMember[])parameters[3];
            ParametersOut = (string)parameters[4];
            return result;
        }
        /// <summary>
        /// This property indicates if this provider needs access to the user name.
        /// Access to the user name must be customized on the corresponding control.
        /// </summary>
        public bool NeedUserName
        {
            get
            {
                return (bool)m_propInfo.PropertyType.GetProperty("NeedUserName")
                    .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// This property indicates if this provider needs access to the user password.
        /// Access to the user password must be customized on the corresponding control.
        /// </summary>
        public bool NeedPassword
        {
            get
            {
                return (bool)m_propInfo.PropertyType.GetProperty("NeedPassword")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// If this property is set to true, the backend can create this provider for the current user if required.
        /// </summary>
        public bool SupportCurrentUser
        {
            get
            {
                return (bool)m_propInfo.PropertyType.GetProperty("SupportCurrentUser")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// This property indicates which cultures are supported. The list is expressed as a list of 
        /// culture names. If a culture is not supported then the affected provider 
        /// will use the default administration application specific culture.
        /// </summary>
        public string[] SupportedCultures
        {
            get
            {
                return (string[])m_propInfo.PropertyType.GetProperty("SupportedCultures")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Icon property for provided users
        /// </summary>
        public Icon UserIconLarge
        {
            get
            {
                return (Icon)m_propInfo.PropertyType.GetProperty("UserIconLarge")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Icon property for provided users
        /// </summary>
        public Icon UserIconSmall
        {
            get
            {
                return (Icon)m_propInfo.PropertyType.GetProperty("UserIconSmall")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Icon property for provided groups
        /// </summary>
        public Icon GroupIconLarge
        {
            get
            {
                return (Icon)m_propInfo.PropertyType.GetProperty("GroupIconLarge")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Icon property for provided groups
        /// </summary>
        public Icon GroupIconSmall
        {
            get
            {
                return (Icon)m_propInfo.PropertyType.GetProperty("GroupIconSmall")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Icon property for provider
        /// </summary>
        public Icon ProviderIconLarge
        {
            get
            {
                return (Icon)m_propInfo.PropertyType.GetProperty("ProviderIconLarge")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Icon property for provider
        /// </summary>
        public Icon ProviderIconSmall
        {
            get
            {
                return (Icon)m_propInfo.PropertyType.GetProperty("ProviderIconSmall")
                                .GetValue(m_object, null);
            }
        }
        /// <summary>
        /// Returns the name of this provider according to the given culture.
        /// </summary>
        /// <param name="Culture">A String representing the culture</param>
        /// <returns></returns>
        public string GetProviderName(string Culture)
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("GetProviderName");
            object[] parameters = new object[] { Culture };
            return (string)mi.Invoke(m_object, parameters);
        }
        /// <summary>
        /// Returns the detailed name of this provider according to the given culture.
        /// </summary>
        /// <param name="Culture">A String representing the culture</param>
        /// <returns></returns>
        public string GetProviderDetailedName(string Culture)
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("GetProviderDetailedName");
            object[] parameters = new object[] { Culture };
            return (string)mi.Invoke(m_object, parameters);
        }
        /// <summary>
        /// Returns the description of this provider according to the given culture.
        /// </summary>
        /// <param name="Culture">A String representing the culture</param>
        /// <returns></returns>
        public string GetProviderDescription(string Culture)
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("GetProviderDescription");
            object[] parameters = new object[] { Culture };
            return (string)mi.Invoke(m_object, parameters);
        }
        /// <summary>
        /// Returns the information of this provider.
        /// </summary>
        /// <returns></returns>
        public string GetProviderInformation()
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("GetProviderInformation");
            object[] parameters = new object[] 
            {
            };
            return (string)mi.Invoke(m_object, parameters);
        }
        /// <summary>
        /// Returns the detailed information from the company providing that Sso provider.
        /// </summary>
        /// <returns></returns>
        public string GetProviderCompany()
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("GetProviderCompany");
            object[] parameters = new object[] 
            {
            };
            return (string)mi.Invoke(m_object, parameters);
        }
        /// <summary>
        /// Returns the version fo the sso provider
        /// </summary>
        /// <returns></returns>
        public string GetProviderVersion()
        {
            MethodInfo mi = m_propInfo.PropertyType.GetMethod("GetProviderVersion");
            object[] parameters = new object[] 
            {
            };
            return (string)mi.Invoke(m_object, parameters);
        }
        /// <summary>
        /// This method is used to return the order and meaning of the optional initializeation 
        /// parameteres that are supported by a sso provider.
        /// Each property is seperated by a ,
        /// </summary>
        public string AdditionalParameterDefinition()
        {
            // These methods are looked up on the ISsoProviderBase interface of the property type
            // rather than on the type itself.
            MethodInfo mi = m_propInfo.PropertyType.GetInterface("ISsoProviderBase").GetMethod("AdditionalParameterDefinition");
            object[] parameters = new object[] 
            {
            };
            return (string)mi.Invoke( m_object,parameters);
        }
        /// <summary>
        /// Once called with some parameters this class will init a sso interface object and prepare a drill down session
        /// eg Open a text file or connect to the ldap server.
        /// </summary>
        /// <param name="Parameters"></param>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <param name="AdditionalParameters"></param>
        /// <returns></returns>
        public bool Init(string Parameters, string UserName, string Password, string[] AdditionalParameters)
        {
            MethodInfo mi = m_propInfo.PropertyType.GetInterface("ISsoProviderBase").GetMethod("Init");
            object[] parameteres = new object[] 
            {
                Parameters,
                UserName,
                Password,
                AdditionalParameters
            };
            // ExactBinding requires argument types to match the parameters exactly; the invariant
            // culture is passed.
            return (bool)mi.Invoke(m_object, BindingFlags.ExactBinding, null, parameteres, new CultureInfo(String.Empty));
        }
        /// <summary>
        /// Identifier for this provider type
        /// </summary>
        public Guid ProviderType
        {
            get
            {
                // Unlike the other members, these read from the wrapped object's own type, taking
                // the first member named ProviderType.
                PropertyInfo pi = (PropertyInfo)m_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderType")[0];
                Guid id = (Guid)pi.GetValue(m_object, null);
                return id;
            }
        }
        /// <summary>
        /// Type identifier user objects
        /// </summary>
        public Guid ProviderUserType
        {
            get
            {
                PropertyInfo pi = (PropertyInfo)m_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderUserType")[0];
                Guid id = (Guid)pi.GetValue(m_object, null);
                return id;
            }
        }
        /// <summary>
        /// Type identifier group objects
        /// </summary>
        public Guid ProviderGroupType
        {
            get
            {
                PropertyInfo pi = (PropertyInfo)m_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderGroupType")[0];
                Guid id = (Guid)pi.GetValue(m_object, null);
                return id;
            }
        }
        /// <summary>
        /// Clean up object resources
        /// </summary>
        public void Close()
        {
        }
    }
}
