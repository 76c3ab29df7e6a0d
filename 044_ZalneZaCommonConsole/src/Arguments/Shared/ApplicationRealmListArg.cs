/*
 * Defines a multi-selection, comma-separated list argument over application realms. It has a
 * private universe built like the single-selection variant: one item per realm, named without
 * spaces. It reports that it never holds its default value. It accepts an empty string on top of
 * whatever the base list validation accepts.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console.Common;

namespace ZalneZa.Common.Console.Arguments.Shared
{
    public sealed class ApplicationRealmListArg : ListArgument<ApplicationRealm>
    {
        public static readonly ArgId ID = ArgId.Create("application-realm-list");

        private static readonly List<IListItem<ApplicationRealm>> Universe = new List<IListItem<ApplicationRealm>>();

        static ApplicationRealmListArg()
        {
            foreach (var candidate in ApplicationRealm.All)
            {
                Universe.Add(new ApplicationRealmItem(candidate));
            }
        }

        public ApplicationRealmListArg()
            : base(SelectionType.Multi, Universe, new Converter(), valueSeparator: ",")
        {
        }

        /// <summary>
        /// Returns false unconditionally, whatever value the argument holds.
        /// </summary>
        protected override bool IsDefaultValue
        {
            get
            {
                return false;
            }
        }

        protected override bool IsValueValid(string value)
        {
            // The empty string is accepted before the base check runs. Whitespace-only text still
            // goes to the base validation.
            return value == string.Empty || base.IsValueValid(value);
        }

        private class Converter : IListItemConverter<ApplicationRealm>
        {
            /// <summary>
            /// Returns false with a null item when ApplicationRealm.Get yields no realm for the
            /// text.
            /// </summary>
            public bool TryConvert(string value, out IListItem<ApplicationRealm> item)
            {
                item = null;

                var applicationRealm = ApplicationRealm.Get(value);

                if (applicationRealm != null)
                {
                    item = new ApplicationRealmItem(applicationRealm);
                }

                return item != null;
            }
        }

        private class ApplicationRealmItem : ListItem<ApplicationRealm>
        {
            public ApplicationRealmItem(ApplicationRealm value)
                : base(NormalizeRealmName(value.Name), value)
            {
            }

            private static string NormalizeRealmName(string name)
            {
                // For example, "Web Portal" becomes "WebPortal", so list entries are written
                // without spaces.
                var realm = name.Replace(" ", string.Empty);

                return realm;
            }
        }
    }
}
