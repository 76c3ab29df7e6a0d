/*
 * Holds a profile's ID, entity type, accounting entity, location, library, content number and
 * active flag. It implements the non-generic IComparable so that profiles can be sorted by one of
 * six columns. The column and direction come from SortColumn and SortOrder on the instance doing
 * the comparing, so a caller sets them before sorting.
 */
namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    using System;

    public class Profile : IComparable
    {
        private string profileId;
        private string entityType;
        private string entityTypeID;
        private string accountingEntity;
        private string location;
        private string library;
        private int dorverenContent;
        /// <summary>
        /// The constructor does not set this, so a new profile starts inactive until IsActive is
        /// assigned.
        /// </summary>
        private bool isActive;

        public Profile(string profileId, string entityType, string entityTypeID, string acctEntity, string location, string lib, int dorverenContent)
        {
            this.profileId = profileId;
            this.entityType = entityType;
            this.entityTypeID = entityTypeID;
            this.accountingEntity = acctEntity;
            this.location = location;
            this.library = lib;
            this.dorverenContent = dorverenContent;
        }

        public int SortColumn { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// The argument is cast with as, so a null or non-Profile argument yields 0 instead of
        /// throwing. Columns 1 to 5 compare strings and column 6 compares the active flag. Each
        /// result is multiplied by SortOrder.
        /// </summary>
        public int CompareTo(object p)
        {
            Profile prof = p as Profile;
            if (prof != null)
            {
                switch (this.SortColumn)
                {
                    case 1:
                        return this.SortOrder * this.profileId.CompareTo(prof.profileId);

                    case 2:
                        return this.SortOrder * this.accountingEntity.CompareTo(prof.accountingEntity);

                    case 3:
                        return this.SortOrder * this.location.CompareTo(prof.location);

                    case 4:
                        return this.SortOrder * this.entityType.CompareTo(prof.entityType);

                    case 5:
                        return this.SortOrder * this.library.CompareTo(prof.library);

                    case 6:
                        // The flag becomes "1" or "0" so it compares as text like the other
                        // columns. Comparing an inactive profile with an active one gives "0"
                        // against "1", which is negative, so with SortOrder 1 inactive profiles
                        // sort first.
                        string active1 = this.isActive ? "1" : "0";
                        string active2 = prof.isActive ? "1" : "0";
                        return this.SortOrder * active1.CompareTo(active2);

                    default:
                        break;
                }
            }

            return 0;
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }

            set
            {
                isActive = value;
            }
        }

        public int DorverenContent
        {
            get
            {
                return this.dorverenContent;
            }
        }

        public int ID { get; set; }

        public string ProfileId
        {
            get
            {
                return this.profileId;
            }
        }

        public string EntityType
        {
            get
            {
                return this.entityType;
            }
        }

        public int EntityTypeID
        {
            get
            {
                // The value is stored as text and parsed on every read, so a non-integer entity
                // type ID makes int.Parse throw here and not in the constructor.
                return int.Parse(this.entityTypeID);
            }
        }

        public string AccountingEntity
        {
            get
            {
                return this.accountingEntity;
            }
        }

        public string Location
        {
            get
            {
                return this.location;
            }
        }

        public string Library
        {
            get
            {
                return this.library;
            }
        }
    }
}
