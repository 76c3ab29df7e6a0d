/*
 * Exposes a provider object held by another object as an ISsoProvider through reflection. The
 * constructor reads that object's "ISsoProvider" property once and keeps both the value and the
 * property's metadata. Each member then looks up a same-named method on the property's declared
 * type, or on its ISsoProviderBase interface, invokes it on the stored value and casts the result
 * back. Close does nothing.
 */
using System;
using AlnoLix.SsoProvider;
using System.Reflection;
using System.Globalization;

namespace ZalneZa.Repository.Sso
{
    public class AssemblySsoProviderWrapper : ISsoProvider
    {
        #region Attributes

        private Object _object;
        private PropertyInfo _propInfo;

        #endregion

        #region Constructors

        public AssemblySsoProviderWrapper(Object obj)
            : base()
        {
            // If the object has no property named "ISsoProvider", GetProperty returns null and
            // construction fails with a NullReferenceException.
            _object = obj.GetType().GetProperty("ISsoProvider").GetValue(obj, null);
            _propInfo = obj.GetType().GetProperty("ISsoProvider");
        }

        #endregion

        #region ISsoProvider Members

        public bool IsValid(SsoMember member)
        {
            // Methods are resolved on the property's declared type, not the value's runtime type.
            // An exception thrown by the provider arrives wrapped in a TargetInvocationException.
            return (bool)_propInfo.PropertyType.GetMethod("IsValid").Invoke(_object, new Object[] { member });
        }

        public SsoUser GetCurrentUser(out string providerTicket)
        {
            // providerTicket starts empty and receives the value the provider writes to it.
            Object[] args = new Object[] { String.Empty };
            // Invoke writes out-parameter results back into the argument array, which is why the
            // ticket is read from args after the call.
            SsoUser user = (SsoUser)_propInfo.PropertyType.GetMethod("GetCurrentUser").Invoke(_object, args);
            providerTicket = (string)args[0];
            return user;
        }

        public SsoGroup[] GetUserGroups(SsoUser user, SsoGroup[] registeredGroups)
        {
            return (SsoGroup[])_propInfo.PropertyType.GetMethod("GetUserGroups").Invoke(_object, new Object[] { user, registeredGroups });
        }

        public SsoUser[] GetGroupUsers(SsoGroup ssoGroup, SsoUser[] registeredUsers)
        {
            return (SsoUser[])_propInfo.PropertyType.GetMethod("GetGroupUsers").Invoke(_object, new Object[] { ssoGroup, registeredUsers });
        }

        public string AdditionalParameterDefinition()
        {
            // These members are looked up on the ISsoProviderBase interface type rather than the
            // property type. Without the GetInterface step, GetMethod on an interface type does
            // not see methods declared on the interfaces it extends.
            return (String)_propInfo.PropertyType.GetInterface("ISsoProviderBase").GetMethod("AdditionalParameterDefinition").Invoke(_object, new Object[] { });
        }

        public bool Init(string provParameters, string userName, string password, string[] additionalParameters)
        {
            return (Boolean)_propInfo.PropertyType.GetInterface("ISsoProviderBase").GetMethod("Init").Invoke(_object, BindingFlags.ExactBinding, null, new Object[] { provParameters, userName, password, additionalParameters }, new CultureInfo(String.Empty));
        }

        public Guid ProviderType
        {
            // Unlike the methods, these Guid properties are resolved through the stored value's
            // runtime type, taking the first member found with that name.
            get { return (Guid)((PropertyInfo)_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderType")[0]).GetValue(_object, null); }
        }

        public Guid ProviderUserType
        {
            get { return (Guid)((PropertyInfo)_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderUserType")[0]).GetValue(_object, null); }
        }

        public Guid ProviderGroupType
        {
            get { return (Guid)((PropertyInfo)_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderGroupType")[0]).GetValue(_object, null); }
        }

        public void Close()
        {
        }
        
        #endregion
    }
}
