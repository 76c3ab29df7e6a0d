/*
 * Parses the SSO provider argument as a single selection from four provider items. The nested
 * Converter compares the raw text, ignoring case, with each item's FolderName and falls back to
 * the Custom item for any other text. Type and Name then read the selected FirstItem, while
 * FolderName returns the raw argument Value. For a custom provider the typed text therefore stays
 * available, even though that item's own strings are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlnoLix.Tree;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Repository.Sso;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
    /// <summary>
    /// Provides singe value argument about SSO provider.
    /// </summary>
    internal class SsoProviderNameArg : ListArgument<SsoProviderNameArg.ProviderListItem>
    {
        #region Constants

        public static readonly ArgId ID = ArgId.Create("sso-provider-name");

        /// <summary>
        /// Alias for SSO Provider name
        /// </summary>
        private static readonly string[] longNames = 
        {
            "SsoProviderName"
        };

        #endregion

        #region Fields

        /// <summary>
        /// Each static item pairs a display name and a location string from SsoDefinition with a
        /// provider type. The Converter matches input against the location, never against the
        /// display name.
        /// </summary>
        internal static readonly ProviderListItem WindowsProvider = new ProviderListItem(
            SsoDefinition.WindowsSsoProviderDisplayName,
            SsoDefinition.WindowsSsoProviderLocation,
            SsoDefinition.Provider.Windows);
        internal static readonly ProviderListItem LdapProvider = new ProviderListItem(
            SsoDefinition.LdapSsoProviderDisplayName,
            SsoDefinition.LdapSsoProviderLocation,
            SsoDefinition.Provider.Ldap);
        internal static readonly ProviderListItem IfsProvider = new ProviderListItem(
            SsoDefinition.DorverenFsSsoProviderDisplayName,
            SsoDefinition.DorverenFsSsoProviderLocation,
            SsoDefinition.Provider.DorverenFs);
        /// <summary>
        /// Catch-all item with empty display name and folder. The Converter returns it for text
        /// that matches no known location, so Name is empty whenever a custom provider is chosen.
        /// </summary>
        internal static readonly ProviderListItem CustomProvider = new ProviderListItem(
            String.Empty,
            String.Empty,
            SsoDefinition.Provider.Custom);
        
        /// <summary>
        /// The order matters to the Converter's FirstOrDefault: if two items shared a location
        /// string, the earlier one in this array would win.
        /// </summary>
        private static readonly IEnumerable<ProviderListItem> supportedValues = 
            new[] { WindowsProvider, LdapProvider, IfsProvider, CustomProvider };

        #endregion Fields

        #region Constructors

        /// <summary>
        /// SelectionType.Single means one item is parsed, and FirstItem in the properties below
        /// refers to that item.
        /// </summary>
        public SsoProviderNameArg()
            : base(SelectionType.Single, supportedValues, new Converter())
        {
        }

        #endregion constructors

        #region Properties

        /// <summary>
        /// List of long names.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }

        #region Type

        public SsoDefinition.Provider Type
        {
            get
            {
                var type = FirstItem.Type;
                
                return type;
            }
        }

        #endregion Type

        #region Name

        public string Name
        {
            get
            {
                var name = FirstItem.DisplayName;
                
                return name;
            }
        }

        #endregion Name

        #region Value

        public string FolderName
        {
            get
            {
                // Returns the raw argument text, not FirstItem.FolderName. An input such as
                // "c:\sso\Mine" gives back that path, while Type reports Custom.
                var folder = Value;
                
                return folder;
            }
        }

        #endregion Value

        #endregion Properties

        #region Nested types

        internal class ProviderListItem
        {
            internal ProviderListItem(string displayName, string folderName, SsoDefinition.Provider type)
            {
                DisplayName = displayName;
                FolderName = folderName;
                Type = type;
            }

            public string FolderName { get; private set; }
            public string DisplayName { get; private set; }
            public SsoDefinition.Provider Type { get; private set; }
        }

        private sealed class Converter : IListItemConverter<ProviderListItem>
        {
            public bool TryConvert(string value, out IListItem<ProviderListItem> item)
            {
                // InvariantCultureIgnoreCase lets a known location typed in different letter case
                // still select that known item rather than Custom.
                var knownProvider = supportedValues.FirstOrDefault(provider => 
                    string.Equals(provider.FolderName, value, StringComparison.InvariantCultureIgnoreCase));
                if (knownProvider != null)
                {
                    item = new ListItem<ProviderListItem>(value, knownProvider);
                }
                else
                {
                    item = new ListItem<ProviderListItem>(value, CustomProvider);
                }
                // Both branches assign a newly created item, so this always returns true and
                // conversion never rejects an input.
                return item != null;
            }
        }

        #endregion
    }
}
