/*
 * Wraps a string naming a help group and compares it case-insensitively in both Equals and
 * GetHashCode, so ids differing only in case are treated as the same group. The public factory
 * yields null for null or blank text, so Empty, built through the private constructor, is the only
 * instance that can hold an empty string.
 */
using System;

namespace ZalneZa.Common.ConsoleTools.Help
{
    public class GroupId
    {
        public const bool CmpIgnoreCase = true;

		public static readonly GroupId Empty = new GroupId(string.Empty);
		
		public string AsString
		{
			get
			{
				return _id;
			}
		}

        private readonly string _id;

        // private c-tor to disallow creating instance whilst allowing user to specify empty string as valid group id.
        private GroupId(string id)
        {
            _id = id;
        }

        public static GroupId Create( string id )
        {
            GroupId groupId = null;
            // Null, empty or white-space input returns null here, whereas JobId.Create throws for
            // the same input.
            if ( !string.IsNullOrWhiteSpace( id ) )
            {
                groupId = new GroupId( id );
            }
            return groupId;
        }

        public override bool Equals( object obj )
        {
            GroupId other = obj as GroupId;
            if ( other == null )
            {
                return false;
            }
            return string.Compare( _id, other._id, CmpIgnoreCase ) == 0;
        }

        public override int GetHashCode()
        {
            return _id.ToLower().GetHashCode();
        }
    }
}
