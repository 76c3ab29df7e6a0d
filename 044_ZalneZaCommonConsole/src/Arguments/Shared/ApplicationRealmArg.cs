/*
 * Defines a single-selection, comma-separated list argument over application realms. The static
 * constructor fills the public Universe with one item per ApplicationRealm.All entry, named by the
 * realm name with spaces removed. The nested Converter maps text to a realm through
 * ApplicationRealm.Get and wraps it in the same item type. A value is valid only when that
 * conversion succeeds.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console.Common;

namespace ZalneZa.Common.Console.Arguments.Shared
{
    public sealed class ApplicationRealmArg : ListArgument<ApplicationRealm>
    {
        public static readonly ArgId ID = ArgId.Create("application-realm");

        public static readonly List<IListItem<ApplicationRealm>> Universe = new List<IListItem<ApplicationRealm>>();

        static ApplicationRealmArg()
        {
            foreach (var candidate in ApplicationRealm.All)
            {
                Universe.Add(new ApplicationRealmItem(candidate));
            }
        }

        public ApplicationRealmArg()
            : base(SelectionType.Single, Universe, new Converter(), valueSeparator: ",")
        {
        }

        protected override bool IsValueValid(string value)
        {
            IListItem<ApplicationRealm> item;

            // The converted item is thrown away; only the success of the conversion decides
            // validity.
            return new Converter().TryConvert(value, out item);
        }

        private class Converter : IListItemConverter<ApplicationRealm>
        {
            public bool TryConvert(string value, out IListItem<ApplicationRealm> item)
            {
                // The item is reset first, so it is null whenever Get finds no realm.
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
                // A realm named "Web Portal" becomes the item name "WebPortal". Only space
                // characters are removed, and matching against other names is then
                // case-insensitive through ListItem.
                var realm = name.Replace(" ", string.Empty);

                return realm;
            }
        }
    }
}
