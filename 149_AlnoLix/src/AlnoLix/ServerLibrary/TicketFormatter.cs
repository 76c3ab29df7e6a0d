/*
 * Converts an AuthenticationTicket to a text token and back. Serialize reads every instance field
 * into an object array by reflection, binary-serializes the array, Base64-encodes the bytes and
 * passes the text through DWCryptography.Encrypt. Deserialize undoes these steps in reverse order
 * and writes the values into a new ticket. Both methods index the same cached Fields array, so
 * position i always belongs to the same field.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using AlnoLix.Tools.SSO;

    /// <summary>
    /// Turns an authentication ticket into the encrypted string the SSO login hands out, and back.
    /// </summary>
    public static class TicketFormatter
    {
        private static readonly FieldInfo[] Fields = typeof(AuthenticationTicket).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        public static string Serialize(AuthenticationTicket ticket)
        {
            object[] values = new object[Fields.Length];
            for (int i = 0; i < Fields.Length; i++)
            {
                values[i] = Fields[i].GetValue(ticket);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, values);
                return DWCryptography.Encrypt(Convert.ToBase64String(stream.ToArray()));
            }
        }

        public static AuthenticationTicket Deserialize(string ticket)
        {
            object[] values;
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(DWCryptography.Decrypt(ticket))))
            {
                values = (object[])new BinaryFormatter().Deserialize(stream);
            }
            // GetUninitializedObject runs no constructor or field initializer, so the fields
            // listed in Fields get their values only from the array, which must hold at least
            // Fields.Length entries.
            AuthenticationTicket result = (AuthenticationTicket)FormatterServices.GetUninitializedObject(typeof(AuthenticationTicket));
            for (int i = 0; i < Fields.Length; i++)
            {
                Fields[i].SetValue(result, values[i]);
            }
            return result;
        }
    }
}
