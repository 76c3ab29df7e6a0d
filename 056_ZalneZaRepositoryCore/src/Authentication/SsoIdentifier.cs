#region Using Directives

using System;
using System.Linq;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Sso;

#endregion

namespace ZalneZa.Repository.Core.Authentication
{
    /// <summary>
    /// Specific parameters for the SSO identifier.
    /// </summary>
    internal abstract class SsoIdentifier
    {
        /// <summary>
        /// The private constructor means only the nested classes below can derive from
        /// SsoIdentifier, so the four kinds of identifier form a closed set.
        /// </summary>
        private SsoIdentifier()
        {
        }

        /// <summary>
        /// Gets the string representation of the SSO identifier.
        /// </summary>
        public abstract string AsString { get; }

        #region Public and private methods

        /// <summary>
        /// Constructs an SSO identifier from an object.
        /// </summary>
        /// <param name="obj">
        /// The object representing the SSO identifier.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier From(object obj)
        {
            ArgumentValidator.IsNotNull("obj", obj);

            // Dispatch goes by runtime type. An object of any other type yields null rather than
            // an identifier.
            if (obj is Guid)
            {
                return From((Guid)obj);
            }

            if (obj is ObjectId)
            {
                return From((ObjectId)obj);
            }

            if (obj is SecurityIdentifier)
            {
                return From((SecurityIdentifier)obj);
            }

            if (obj is string)
            {
                return From((string)obj);
            }

            return null;
        }

        /// <summary>
        /// Constructs an SSO identifier from an identifier string.
        /// </summary>
        /// <param name="str">
        /// The identifier string.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier From(string str)
        {
            // The parsing order matters. An ObjectId string wins, then the "MG:" and "MU:" manual
            // forms, then a Windows SID. Anything left becomes a custom identifier, so this method
            // never returns null.
            SsoIdentifier id;

            if (ObjectId.TryParse(str, out var oid))
            {
                id = new ObjectIdSsoIdentifier(oid);
            }
            else
            {
                // Example: "MG:sales" becomes a manual group written as "MG:SALES". "mg:sales"
                // does not match the case-sensitive prefix and falls through to the later checks.
                id = ManualSsoIdentifier.FromStringImpl(str);
            }

            // The SID form is tried only when the string was neither an ObjectId nor a manual
            // form.
            if (id == null && TryParse(str, out var sid))
            {
                id = new SecurityIdentifierSsoIdentifier(sid);
            }

            if (id == null)
            {
                // The fallback keeps the input text unchanged as the identifier.
                id = new CustomSsoIdentifier(str);
            }

            return id;
        }

        /// <summary>
        /// Constructs an SSO identifier from an <see cref="System.Guid"/>.
        /// </summary>
        /// <param name="identfierId">
        /// The identifier.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier From(Guid identfierId)
        {
            var id = new ObjectIdSsoIdentifier(new ObjectId(identfierId));
            return id;
        }

        /// <summary>
        /// Constructs an SSO identifier from an <see cref="ObjectId"/>.
        /// </summary>
        /// <param name="id">
        /// The identifier.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier From(ObjectId id)
        {
            var ssoId = new ObjectIdSsoIdentifier(id);
            return ssoId;
        }

        /// <summary>
        /// Constructs an SSO identifier from a <see cref="SecurityIdentifier"/>.
        /// </summary>
        /// <param name="sid">
        /// The security identifier.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier From(SecurityIdentifier sid)
        {
            var id = new SecurityIdentifierSsoIdentifier(sid);
            return id;
        }

        /// <summary>
        /// Creates an SSO identifier for a manual group.
        /// </summary>
        /// <param name="groupName">
        /// Name of the manual group.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier CreateManualGroup(string groupName)
        {
            return ManualSsoIdentifier.CreateManualGroupImpl(groupName);
        }

        /// <summary>
        /// Creates an SSO identifier for a manual user.
        /// </summary>
        /// <param name="userName">
        /// Name of the manual user.
        /// </param>
        /// <returns>
        /// The SSO identifier.
        /// </returns>
        public static SsoIdentifier CreateManualUser(string userName)
        {
            return ManualSsoIdentifier.CreateManualUserImpl(userName);
        }

        /// <summary>
        /// Parses the specified string a SID.
        /// </summary>
        /// <param name="str">
        /// The string to parse.
        /// </param>
        /// <param name="sid">
        /// The parsed SID.
        /// </param>
        /// <returns>
        /// Whether the parsing succeeded.
        /// </returns>
        private static bool TryParse(string str, out SecurityIdentifier sid)
        {
            // SecurityIdentifier's constructor throws on text it cannot parse. The catch turns
            // that into a false result.
            try
            {
                sid = new SecurityIdentifier(str);
            }
            catch (Exception)
            {
                sid = null;
            }

            return sid != null;
        }

        /// <summary>
        /// Return a string representing this <see cref="SsoIdentifier"/> instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> representing this <see cref="SsoIdentifier"/> instance.
        /// </returns>
        public override string ToString()
        {
            // Gives the same text as AsString for every kind of identifier.
            return this.AsString;
        }

        #endregion

        /// <summary>
        /// SSO identifier for manual identities.
        /// </summary>
        private class ManualSsoIdentifier : SsoIdentifier
        {
            #region Constructors

            /// <summary>
            /// The prefix and the name must both be non-blank. The name is stored upper-cased, so
            /// "MU:user1" and "MU:USER1" give the same AsString.
            /// </summary>
            private ManualSsoIdentifier(string prefix, string name)
            {
                ArgumentValidator.IsNotNullOrWhiteSpace("prefix", prefix);
                ArgumentValidator.IsNotNullOrWhiteSpace("name", name);

                this._prefix = prefix;

                /* Change name to upper case as it is the way it should be done for LDAP namings,
                   see https://technet.microsoft.com/en-us/library/aa994933(v=exchg.65).aspx */
                this._name = name.ToUpper();
            }

            #endregion

            #region Private members

            /// <summary>
            /// Separator between prefix and name in AsString. FromStringImpl splits on the same
            /// character.
            /// </summary>
            private const char Separator = ':';

            /// <summary> Gets string representation of SSO identifier </summary>
            /// <returns> String representation </returns>
            public override string AsString
            {
                get
                {
                    return $"{this._prefix}{Separator}{this._name}";
                }
            }

            /// <summary>Gets SSO identifier from string</summary>
            /// <param name="identifierStr">Specified string.</param>
            /// <returns>Generated SSO identifier.</returns>
            internal static SsoIdentifier FromStringImpl(string identifierStr)
            {
                ArgumentValidator.IsNotNullOrWhiteSpace("str", identifierStr);

                SsoIdentifier id;
                // A name containing ':' splits into more than two parts and is not recognised as
                // manual. For example, "MG:a:b" gives three parts and null.
                var data = identifierStr.Split(Separator);
                if (data.Length == 2)
                {
                    switch (data[0])
                    {
                        case "MG":
                            id = CreateManualGroup(data[1]);
                            break;
                        case "MU":
                            id = CreateManualUser(data[1]);
                            break;
                        // An unknown prefix returns null, so From(string) can try the remaining
                        // forms.
                        default:
                            id = null;
                            break;
                    }
                }
                else
                {
                    id = null;
                }

                return id;
            }

            /// <summary> Gets SSO identifier for manual group.</summary>
            /// <param name="groupName">Specified group name.</param>
            /// <returns>SSO identifier.</returns>
            internal static SsoIdentifier CreateManualGroupImpl(string groupName)
            {
                // "MG" and "MU" must match the prefixes FromStringImpl switches on.
                return new ManualSsoIdentifier("MG", groupName);
            }

            /// <summary> Gets SSO identifier for manual user.</summary>
            /// <param name="userName">Specified user name.</param>
            /// <returns>SSO identifier.</returns>
            internal static SsoIdentifier CreateManualUserImpl(string userName)
            {
                return new ManualSsoIdentifier("MU", userName);
            }

            private readonly string _prefix;
            private readonly string _name;

            #endregion
        }

        /// <summary>
        /// SSO identifier which holds on <see cref="ObjectId"/>.
        /// </summary>
        private class ObjectIdSsoIdentifier : SsoIdentifier
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="ObjectIdSsoIdentifier"/> class.
            /// </summary>
            /// <param name="id">
            /// The identifier.
            /// </param>
            internal ObjectIdSsoIdentifier(ObjectId id)
            {
                ArgumentValidator.IsNotNull("id", id);

                this._id = id;
            }

            #endregion

            #region Private members

            /// <summary>
            /// The text comes from ObjectId.ToString, which is the form From(string) tries first.
            /// </summary>
            public override string AsString => this._id.ToString();

            private readonly ObjectId _id;

            #endregion
        }

        /// <summary>
        /// SSO identifier which holds on <see cref="SecurityIdentifier"/>.
        /// </summary>
        private class SecurityIdentifierSsoIdentifier : SsoIdentifier
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="SecurityIdentifierSsoIdentifier"/> class.
            /// </summary>
            /// <param name="sid">
            /// The security identifier.
            /// </param>
            internal SecurityIdentifierSsoIdentifier(SecurityIdentifier sid)
            {
                this._sid = sid;
            }

            #endregion

            #region Private members

            /// <summary>
            /// Uses the SID's string form.
            /// </summary>
            public override string AsString => this._sid.Value;

            private readonly SecurityIdentifier _sid;

            #endregion
        }

        /// <summary>
        /// SSO identifier for instances for all other cases.
        /// </summary>
        private class CustomSsoIdentifier : SsoIdentifier
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="CustomSsoIdentifier"/> class.
            /// </summary>
            /// <param name="id">
            /// The identifier.
            /// </param>
            internal CustomSsoIdentifier(string id)
            {
                this._id = id;
            }

            #endregion

            #region Private members

            /// <summary>
            /// Returned exactly as given to the constructor.
            /// </summary>
            public override string AsString => this._id;

            private readonly string _id;

            #endregion
        }
    }
}
