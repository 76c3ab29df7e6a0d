/*
 * Extension methods that read or create typed properties on a WCF Message, with shortcuts for the
 * HTTP request property under its standard name. The Ensure variants add a new instance when none
 * is found, so callers can set headers on it.
 */
namespace ZalneZa.Common.Security
{
    using Ifs;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public static class MessageExtender
    {

        public static HttpRequestMessageProperty GetHttpRequestProperty(this Message message)
        {
            return message.GetProperty<HttpRequestMessageProperty>(HttpRequestMessageProperty.Name);
        }

        public static T GetProperty<T>(this Message message, string name) where T : class, IMessageProperty
        {
            // Stays null when the name is absent or the stored object is not a T, because the as
            // cast yields null instead of throwing.
            T value = null;

            if (message.Properties.ContainsKey(name))
            {
                value = message.Properties[name] as T;
            }

            return value;
        }

        public static HttpRequestMessageProperty EnsureHttpRequestProperty(this Message message)
        {
            return message.EnsureProperty<HttpRequestMessageProperty>(HttpRequestMessageProperty.Name);
        }

        public static T EnsureProperty<T>(this Message message, string name) where T : class, IMessageProperty, new()
        {
            T value = null;

            if (message.Properties.ContainsKey(name))
            {
                value = message.Properties[name] as T;
            }

            // The new instance is stored under name, so a later call with the same name returns
            // this same object.
            if (value == null)
            {
                value = new T();
                message.Properties.Add(name, value);
            }

            return value;
        }
    }
}
