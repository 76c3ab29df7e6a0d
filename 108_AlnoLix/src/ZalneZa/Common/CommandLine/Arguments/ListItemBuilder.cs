/*
 * Turns an enum type into list items named after its values. FromEnum yields one item per value,
 * in Enum.GetValues order, after running ListArgument's enumeration check. FromString finds the
 * value whose name matches a string, ignoring case. Both wrap values in a private ListItem
 * subclass whose name is the value's ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Console.Arguments
{
    public static class ListItemBuilder
    {
        public static List<IListItem<TEnum>> FromEnum<TEnum>()
        {
            ListArgument<TEnum>.CheckEnumerationTypeOrThrow();
            var values = Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
            List<IListItem<TEnum>> items = values.Select(value => (IListItem<TEnum>)new EnumListItem<TEnum>(value)).ToList();
            return items;
        }

        public static IListItem<TEnum> FromString<TEnum>(string value)
        {
            IListItem<TEnum> item = null;
            var values = Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
            // The first match wins; when no name matches, the result stays null.
            foreach (var enumValue in values)
            {
                if (string.Equals(value, enumValue.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    item = new EnumListItem<TEnum>(enumValue);
                    break;
                }
            }
            return item;
        }

        private class EnumListItem<TEnum> : ListItem<TEnum>
        {
            public EnumListItem(TEnum value)
                : base(value.ToString(), value)
            {
            }
        }
    }
}
