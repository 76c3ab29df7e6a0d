/*
 * Holds, for each repository object type, a static table of property descriptors and the code that
 * turns a raw system record into that type's row. Each nested class pairs an InitialRecord of
 * nulls with its own Descriptors array and hands both to the private CopyFromSystemRecord helper
 * through a one-line wrapper. The helper first checks that the row has one slot per descriptor and
 * that the raw record has exactly RepositoryDefinition.NumberOfSystemColumns more entries than the
 * row. It then copies each descriptor's raw column into a row slot. A raw index lying just past
 * the block of system columns is pulled down so that it follows the last regular slot. The shared
 * IdProperty at index 0 heads every Descriptors array, so slot 0 of every row is the raw ID
 * column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;

namespace ZalneZa.Repository.Core.Objects
{
	///<summary>
	/// ObjectDescritors
	///</summary>  
    static internal class ObjectDescriptors
    {
        #region Internal
        /// <summary>
        /// Copy only the approriate system record columns using the index described in the descriptors.
        /// </summary>
        static private ArrayList CopyFromSystemRecord(ArrayList row, ArrayList sysRow, PropertyDescriptor[] descriptors, string name)
        {
            // The row is the caller's freshly built InitialRecord. It is filled in place and also
            // returned, so the wrapper's result is that same list, with no copy made.
            ArgumentValidator.IsNotNull<ArrayList>("row", row);
            ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);
            // Row length must equal the descriptor count, so each descriptor gets exactly one
            // slot. If a class's InitialRecord size and its Descriptors array fall out of step,
            // every copy for that class fails here.
            ArgumentValidator.IsEqual<int>("row.Count", row.Count, descriptors.Length);
            // The raw record must hold exactly NumberOfSystemColumns more entries than the row.
            // Those extra raw columns are the ones no descriptor maps, so they never reach the
            // row. The name argument is used only in this failure message.
            ArgumentValidator.IsEqual<int>("row.Count", row.Count + RepositoryDefinition.NumberOfSystemColumns, sysRow.Count, String.Format("ObjectDescriptors.{0}.CopyFromSystemRecord: system record has {1} columns. Provided row has {2}", name, descriptors.Length + RepositoryDefinition.NumberOfSystemColumns, sysRow.Count));
            ArgumentValidator.IsNotNull<PropertyDescriptor[]>("descriptors", descriptors);

            // Holds the slot filled by the previous descriptor. Starting at -1 makes the first
            // expected slot 0, which is where the ID descriptor goes.
            int newPrevious = -1;
            int newIndex;
            // Order matters. The remap below compares each index with the slot the previous
            // descriptor took, so a Descriptors array must list its indices in ascending order,
            // with the regular columns first and any columns past the system-column gap last.
            foreach (PropertyDescriptor descriptor in descriptors)
            {
                // Starts from the raw column index. A regular column keeps this number as its row
                // slot, so raw 5 goes to slot 5.
                newIndex = descriptor.Index;
                // A raw index that is exactly NumberOfSystemColumns past the next free slot lies
                // just beyond the system-column gap, so it is pulled down. Because the test
                // demands newIndex == newPrevious + 1 + NumberOfSystemColumns, the shifted value
                // is always newPrevious + 1, the next free slot. For example, in ReportingBook,
                // after slot 18, raw 27 passes only when 19 plus the system-column count equals
                // 27, and it then lands in slot 19.
                if ( (newPrevious +1 + RepositoryDefinition.NumberOfSystemColumns) == newIndex)
                    newIndex -= RepositoryDefinition.NumberOfSystemColumns;

                // Reads from the raw index but writes to the possibly shifted slot. An index that
                // still exceeds the row length after this step makes the ArrayList indexer throw
                // ArgumentOutOfRangeException, so a descriptor index must either follow on from
                // the previous slot or sit exactly one gap past it.
                row[newIndex] = sysRow[descriptor.Index];
                // Records the shifted slot, not the raw index. This lets a run of trailing columns
                // past the gap chain along: in ReportingBook, raw 28 is tested against slot 19 and
                // goes to 20, then raw 29 goes to 21.
                newPrevious = newIndex;
            }

            // The system columns are never copied, so the result holds only the object's own
            // values, with slots in Descriptors order.
            return row;
        }

        #endregion

        #region Shared Descriptors

        /// <summary>
        /// The shared ID descriptor at raw index 0. Every nested class lists this same instance
        /// first in its Descriptors array, so slot 0 of every row holds the raw ID column. Nested
        /// initializers read it, and that read ensures the outer type initializer has run, so the
        /// value is set before any Descriptors array is built.
        /// </summary>
        public static readonly PropertyDescriptor IdProperty = new PropertyDescriptor("ID", 0);

        #endregion

        // Code section that is used to build the description of the object
        // ----------------------------------------------------------------



        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class Alea
        {
            /// <summary>
            /// Builds a new list on each access, so every copy fills its own row and two calls
            /// never share state.
            /// </summary>
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eight null slots, one for each Descriptors entry. The helper rejects the
                    // copy if this count and the array length differ, so the two must change
                    // together.
                    return ArrayList.Repeat(null, 8);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                // The getter hands out the private array itself, typed as an enumerable. Its order
                // is the row's slot order.
                get
                {
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Fails early on a null raw record. The helper then checks the record's length
                // against the eight-slot row.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The literal "Alea" is used only in the helper's length-mismatch message.
                // InitialRecord supplies the empty row and Descriptors supplies the slot map.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "Alea");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Alea", "Alea");

            #region properties

            /// <summary>
            /// Indices 1 to 7 follow straight on from ID, and none lies past the system-column gap.
            /// So each raw column here copies to the slot with the same number, and IDProject lands
            /// in slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1);
            /// <summary>
            /// Raw index 2, so row slot 2. Other classes give Name other slot numbers, so code that
            /// reads a row must use this class's descriptor and not a fixed position.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 300);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            static public readonly PropertyDescriptor VersionStampProperty = new PropertyDescriptor("VersionStamp", 4, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6);
            /// <summary>
            /// The highest index here, 7, is the last slot of the eight-slot row. A new field would
            /// need index 8, a ninth InitialRecord slot, and an entry at the end of Descriptors.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7);
            #endregion

            /// <summary>
            /// Static fields initialize in textual order, so this array must stay below the
            /// descriptor fields it lists; placed above them, it would capture nulls. Its entries
            /// run in ascending index order, 0 to 7, which the slot-tracking in the helper depends
            /// on.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectProperty,
            NameProperty,
            DescriptionProperty,
            VersionStampProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ApplicationBookingStore
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Five slots: ID plus the four fields at raw 1 to 4. Every index is
                    // contiguous, so no column is shifted.
                    return ArrayList.Repeat(null, 5);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the same array instance on every call, with ID first and
                    // IDProjectSharedString last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null is rejected here, before the helper's count checks run.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The literal class name appears only in the error text if the raw record's length
                // is not five plus the system-column count.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ApplicationBookingStore");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationBookingStore", "ApplicationBookingStore");

            #region properties

            /// <summary>
            /// Name takes slot 1 here, whereas Alea puts IDProject in slot 1. Slot numbers belong
            /// to each class and cannot be shared between them.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            /// <summary>
            /// IDProject sits at raw 3 here, after Name and Description, so its row slot is 3 and
            /// not 1 as in Alea.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 3);
            static public readonly PropertyDescriptor IDProjectSharedStringProperty = new PropertyDescriptor("IDProjectSharedString", 4, true);
            #endregion

            /// <summary>
            /// Five entries, in ascending index order 0 to 4, matching the five-slot InitialRecord.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            IDProjectProperty,
            IDProjectSharedStringProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ApplicationPlanning
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Four slots: ID, IDProject, Name and Description at raw 0 to 3.
                    return ArrayList.Repeat(null, 4);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // The same array backs both this enumeration and the helper's slot map, so the
                    // two cannot disagree.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Guards the wrapper. The helper would otherwise read Count from a null list.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // Passes a fresh four-slot row. The raw record must hold four plus
                // NumberOfSystemColumns entries or the helper throws.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ApplicationPlanning");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanning", "ApplicationPlanning");

            #region properties

            /// <summary>
            /// Same first three indices as Alea's IDProject, Name and Description, but this class
            /// stops at raw 3.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            #endregion

            /// <summary>
            /// The order here, 0 to 3, is the order in which the helper fills the row.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectProperty,
            NameProperty,
            DescriptionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class AuthorizationObject
        {
            public static ArrayList InitialRecord
            {
                // The getter allocates on each call, so the list returned to a caller after a copy
                // is never reused by a later copy.
                get
                {
                    // Eight slots, one for each of the eight Descriptors entries. The copy checks the row
                    // length against the descriptor count.
                    return ArrayList.Repeat(null, 8);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Enumerates the eight descriptors, beginning with the shared IdProperty.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Fails on null before the helper compares the raw record's length with eight plus
                // the system-column count.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The name "AuthorizationObject" is used only to label a length-mismatch failure.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "AuthorizationObject");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("AuthorizationObject", "AuthorizationObject");

            #region properties

            /// <summary>
            /// Raw 1. The first six fields follow on one after another from ID, so each maps to the
            /// slot with its own number.
            /// </summary>
            static public readonly PropertyDescriptor IDAuthorizationObjectTypeProperty = new PropertyDescriptor("IDAuthorizationObjectType", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 255);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            /// <summary>
            /// Identity takes raw 4, between Description and Active. Its slot is 4.
            /// </summary>
            static public readonly PropertyDescriptor IdentityProperty = new PropertyDescriptor("Identity", 4, false, 255);
            static public readonly PropertyDescriptor ActiveProperty = new PropertyDescriptor("Active", 5);
            static public readonly PropertyDescriptor AddedByLogonProperty = new PropertyDescriptor("AddedByLogon", 6);
            static public readonly PropertyDescriptor StampStatusProperty = new PropertyDescriptor("StampStatus", 8);
            #endregion

            /// <summary>
            /// Entries are listed in the same sequence as their indices, the order the helper's
            /// previous-slot test needs.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDAuthorizationObjectTypeProperty,
            NameProperty,
            DescriptionProperty,
            IdentityProperty,
            ActiveProperty,
            AddedByLogonProperty,
            StampStatusProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class AuthorizationObjectRepositoryRole
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and the two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns ID, IDRepositoryRole and IDAuthorizationObject, in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null raw records stop here.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold three plus NumberOfSystemColumns entries, or the helper
                // throws with this class name in the message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "AuthorizationObjectRepositoryRole");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("AuthorizationObjectRepositoryRole", "AuthorizationObjectRepositoryRole");

            #region properties

            /// <summary>
            /// Raw 1, so slot 1. This class holds only ID and two link columns, with no column past
            /// the gap.
            /// </summary>
            static public readonly PropertyDescriptor IDRepositoryRoleProperty = new PropertyDescriptor("IDRepositoryRole", 1);
            /// <summary>
            /// Raw 2, the last slot of the three-slot row.
            /// </summary>
            static public readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2);
            #endregion

            /// <summary>
            /// Three entries in ascending index order, matching InitialRecord's three slots.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRepositoryRoleProperty,
            IDAuthorizationObjectProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class AuthorizationObjectType
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Six slots: ID and five fields at raw 1 to 5.
                    return ArrayList.Repeat(null, 6);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the descriptors in the order 0 to 5.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects a null record before any slot is touched.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // A raw record of the wrong length fails in the helper, and the message names
                // "AuthorizationObjectType".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "AuthorizationObjectType");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("AuthorizationObjectType", "AuthorizationObjectType");

            #region properties

            /// <summary>
            /// Name is at raw 1 here, directly after ID.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3);
            static public readonly PropertyDescriptor SsoTypeProperty = new PropertyDescriptor("SsoType", 4, true);
            /// <summary>
            /// Type at raw 5 is the last slot of the six-slot row.
            /// </summary>
            static public readonly PropertyDescriptor TypeProperty = new PropertyDescriptor("Type", 5);
            #endregion

            /// <summary>
            /// Six entries. Adding a field means adding an index 6 descriptor here, at the end, and
            /// raising InitialRecord to seven.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            EnumProperty,
            SsoTypeProperty,
            TypeProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class CustomGroup
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eight slots: ID and seven fields at raw 1 to 7.
                    return ArrayList.Repeat(null, 8);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Exposes the array in ascending index order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check ahead of the helper's length checks.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The message label "CustomGroup" differs from the ObjectType strings, which are
                // "SsoCustomGroup", so a failure message names the nested class and not the object
                // type.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "CustomGroup");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoCustomGroup", "SsoCustomGroup");

            #region properties

            /// <summary>
            /// Raw 1. All seven fields here are contiguous, so no index is shifted.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 255);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor OriginalProperty = new PropertyDescriptor("Original", 3, true, 200);
            /// <summary>
            /// Identifier is at raw 4 here, whereas CustomUser puts it at raw 3, because this class
            /// also has Original at raw 3.
            /// </summary>
            static public readonly PropertyDescriptor IdentifierProperty = new PropertyDescriptor("Identifier", 4, false, 255);
            static public readonly PropertyDescriptor SSOTypeProperty = new PropertyDescriptor("SSOType", 5);
            static public readonly PropertyDescriptor AccountDisabledProperty = new PropertyDescriptor("AccountDisabled", 6);
            /// <summary>
            /// Validity at raw 7 fills the last of the eight slots.
            /// </summary>
            static public readonly PropertyDescriptor ValidityProperty = new PropertyDescriptor("Validity", 7, true, 500);
            #endregion

            /// <summary>
            /// Eight entries matching InitialRecord. They must keep the 0-to-7 order for the
            /// helper's slot tracking.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            OriginalProperty,
            IdentifierProperty,
            SSOTypeProperty,
            AccountDisabledProperty,
            ValidityProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class CustomUser
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Seven slots: ID and six fields at raw 1 to 6.
                    return ArrayList.Repeat(null, 7);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the seven descriptors in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null raw records are refused here.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // "CustomUser" is used only in the helper's mismatch message, while ObjectType
                // reads "SsoCustomUser".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "CustomUser");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoCustomUser", "SsoCustomUser");

            #region properties

            /// <summary>
            /// Same field set as CustomGroup without Original, so from Identifier onward every
            /// index is one lower than in that class.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 255);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor IdentifierProperty = new PropertyDescriptor("Identifier", 3, false, 255);
            static public readonly PropertyDescriptor SSOTypeProperty = new PropertyDescriptor("SSOType", 4);
            static public readonly PropertyDescriptor AccountDisabledProperty = new PropertyDescriptor("AccountDisabled", 5);
            /// <summary>
            /// Validity at raw 6 is the last slot of this seven-slot row.
            /// </summary>
            static public readonly PropertyDescriptor ValidityProperty = new PropertyDescriptor("Validity", 6, true, 500);
            #endregion

            /// <summary>
            /// Seven entries. The ascending order 0 to 6 lets each copy go straight to the slot of
            /// the same number.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            IdentifierProperty,
            SSOTypeProperty,
            AccountDisabledProperty,
            ValidityProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class CustomUserManualGroup
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and the two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Lists ID, IDCustomUser and IDManualGroup.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Refuses null before the copy.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here differs from ObjectType's "SsoCustomUserManualGroup" and
                // appears only in a failure message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "CustomUserManualGroup");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoCustomUserManualGroup", "SsoCustomUserManualGroup");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDCustomUserProperty = new PropertyDescriptor("IDCustomUser", 1);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDManualGroupProperty = new PropertyDescriptor("IDManualGroup", 2);
            #endregion

            /// <summary>
            /// Three entries, in ascending index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDCustomUserProperty,
            IDManualGroupProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class Dashboard
        {
            public static ArrayList InitialRecord
            {
                // Each access yields a new all-null list, so a row returned by one copy is not
                // overwritten by the next.
                get
                {
                    // Fourteen slots, matching the fourteen Descriptors entries. The copy's first check
                    // compares these two numbers.
                    return ArrayList.Repeat(null, 14);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the fourteen descriptors, from ID to IsProjectContentProtected.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Guards the wrapper against a null record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold fourteen plus NumberOfSystemColumns entries, or the
                // helper throws with "Dashboard" in the message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "Dashboard");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Dashboard", "Dashboard");

            #region properties

            /// <summary>
            /// Raw 1. All thirteen fields here follow on one after another, so none is shifted past
            /// the system-column gap.
            /// </summary>
            static public readonly PropertyDescriptor IDDashboardParentFolderProperty = new PropertyDescriptor("IDDashboardParentFolder", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            /// <summary>
            /// IDNameProjectSharedString at raw 3 sits between Name and IDDescProjectSharedString,
            /// and the Descriptors order follows it.
            /// </summary>
            static public readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3);
            static public readonly PropertyDescriptor IDDescProjectSharedStringProperty = new PropertyDescriptor("IDDescProjectSharedString", 4, true);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 5);
            static public readonly PropertyDescriptor CreatorProperty = new PropertyDescriptor("Creator", 6, false, 255);
            static public readonly PropertyDescriptor CreationTimeProperty = new PropertyDescriptor("CreationTime", 7);
            static public readonly PropertyDescriptor LastModifiedTimeProperty = new PropertyDescriptor("LastModifiedTime", 8);
            static public readonly PropertyDescriptor LastModifierProperty = new PropertyDescriptor("LastModifier", 9, true, 255);
            static public readonly PropertyDescriptor NetworkAutoDetectionProperty = new PropertyDescriptor("NetworkAutoDetection", 10);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 11, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 12);
            /// <summary>
            /// IsProjectContentProtected at raw 13 fills the last slot of the fourteen-slot row.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 13);
            #endregion

            /// <summary>
            /// The entries must stay in raw index order. The helper tests each index against the
            /// slot the previous entry filled.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDDashboardParentFolderProperty,
            NameProperty,
            IDNameProjectSharedStringProperty,
            IDDescProjectSharedStringProperty,
            ChildOrderProperty,
            CreatorProperty,
            CreationTimeProperty,
            LastModifiedTimeProperty,
            LastModifierProperty,
            NetworkAutoDetectionProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class DashboardCatalog
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eight slots: ID plus raw 1 to 7.
                    return ArrayList.Repeat(null, 8);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the descriptors in row order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check ahead of the helper.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // A wrong-length raw record fails in the helper with "DashboardCatalog" in the
                // message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "DashboardCatalog");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("DashboardCatalog", "DashboardCatalog");

            #region properties

            /// <summary>
            /// Same first four indices as Alea, with UpgradeVersion instead of VersionStamp at raw
            /// 4.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            static public readonly PropertyDescriptor UpgradeVersionProperty = new PropertyDescriptor("UpgradeVersion", 4);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6);
            /// <summary>
            /// Raw 7, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7);
            #endregion

            /// <summary>
            /// Eight entries matching InitialRecord's size, in the order 0 to 7.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectProperty,
            NameProperty,
            DescriptionProperty,
            UpgradeVersionProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class DashboardFolder
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Ten slots: ID and nine fields at raw 1 to 9.
                    return ArrayList.Repeat(null, 10);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the ten descriptors, ID first.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects a null raw record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper compares this class's ten slots plus the system-column count with the
                // raw record's length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "DashboardFolder");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("DashboardFolder", "DashboardFolder");

            #region properties

            /// <summary>
            /// The parent folder link is at raw 1 here, built with a true third argument, whereas
            /// Dashboard's field of the same name at raw 1 omits it.
            /// </summary>
            static public readonly PropertyDescriptor IDDashboardParentFolderProperty = new PropertyDescriptor("IDDashboardParentFolder", 1, true);
            /// <summary>
            /// Raw 2. The catalog link shifts Name to raw 3, one later than in Dashboard.
            /// </summary>
            static public readonly PropertyDescriptor IDDashboardCatalogProperty = new PropertyDescriptor("IDDashboardCatalog", 2);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 50);
            static public readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 4);
            static public readonly PropertyDescriptor IDDescProjectSharedStringProperty = new PropertyDescriptor("IDDescProjectSharedString", 5, true);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 6);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 7, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 8);
            /// <summary>
            /// Raw 9, the tenth and last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 9);
            #endregion

            /// <summary>
            /// Entries follow indices 0 to 9, so each raw column copies to the slot of the same
            /// number.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDDashboardParentFolderProperty,
            IDDashboardCatalogProperty,
            NameProperty,
            IDNameProjectSharedStringProperty,
            IDDescProjectSharedStringProperty,
            ChildOrderProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ManualGroup
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Six slots: ID plus raw 1 to 5.
                    return ArrayList.Repeat(null, 6);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the six descriptors in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check before the copy.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label "ManualGroup" is used only in the mismatch message, while ObjectType
                // reads "SsoManualGroup".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ManualGroup");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoManualGroup", "SsoManualGroup");

            #region properties

            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            /// <summary>
            /// The parent link at raw 3 points to another ManualGroup row. The copy treats it like
            /// any other column.
            /// </summary>
            static public readonly PropertyDescriptor IDParentManualGroupProperty = new PropertyDescriptor("IDParentManualGroup", 3, true);
            static public readonly PropertyDescriptor AccountDisabledProperty = new PropertyDescriptor("AccountDisabled", 4);
            /// <summary>
            /// Validity at raw 5 ends the row.
            /// </summary>
            static public readonly PropertyDescriptor ValidityProperty = new PropertyDescriptor("Validity", 5, true, 500);
            #endregion

            /// <summary>
            /// Six entries, in ascending index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            IDParentManualGroupProperty,
            AccountDisabledProperty,
            ValidityProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ManualUser
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Thirteen slots, not twenty-one. PasswordHistory, raw 20, sits past the
                    // system-column gap and takes slot 12, so the row has no slots for the skipped
                    // raw columns.
                    return ArrayList.Repeat(null, 13);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the thirteen descriptors, ending with PasswordHistory.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null raw records stop here.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must have thirteen plus NumberOfSystemColumns entries. The
                // message labels it "ManualUser", while ObjectType reads "SsoManualUser".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ManualUser");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoManualUser", "SsoManualUser");

            #region properties

            /// <summary>
            /// Raw 1. Indices 1 to 11 run on one after another and map to slots of the same number.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor PasswordProperty = new PropertyDescriptor("Password", 3, true, 2000);
            static public readonly PropertyDescriptor PasswordDateProperty = new PropertyDescriptor("PasswordDate", 4);
            static public readonly PropertyDescriptor ForcePasswordChangeProperty = new PropertyDescriptor("ForcePasswordChange", 5);
            static public readonly PropertyDescriptor PasswordLifetimeCheckDisabledProperty = new PropertyDescriptor("PasswordLifetimeCheckDisabled", 6);
            static public readonly PropertyDescriptor AccountDisabledProperty = new PropertyDescriptor("AccountDisabled", 7);
            static public readonly PropertyDescriptor BadLoginCountProperty = new PropertyDescriptor("BadLoginCount", 8);
            static public readonly PropertyDescriptor CultureProperty = new PropertyDescriptor("Culture", 9, true, 20);
            static public readonly PropertyDescriptor ValidityProperty = new PropertyDescriptor("Validity", 10, true, 500);
            /// <summary>
            /// UserSecurity at raw 11 is the last regular column, so the helper's previous slot is
            /// 11 when PasswordHistory is reached.
            /// </summary>
            static public readonly PropertyDescriptor UserSecurityProperty = new PropertyDescriptor("UserSecurity", 11, true, 500);
            /// <summary>
            /// After slot 11 the next free slot is 12. Raw 20 passes the gap test only when 12 plus
            /// NumberOfSystemColumns equals 20, and then moves into slot 12.
            /// </summary>
            static public readonly PropertyDescriptor PasswordHistoryProperty = new PropertyDescriptor("PasswordHistory", 20, true, 1073741823);
            #endregion

            /// <summary>
            /// PasswordHistory must stay last. If it came earlier, the previous-slot test would
            /// fail and raw 20 would overrun the thirteen-slot row.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            PasswordProperty,
            PasswordDateProperty,
            ForcePasswordChangeProperty,
            PasswordLifetimeCheckDisabledProperty,
            AccountDisabledProperty,
            BadLoginCountProperty,
            CultureProperty,
            ValidityProperty,
            UserSecurityProperty,
            PasswordHistoryProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ManualUserManualGroup
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and the two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Enumerates ID, IDManualUser and IDManualGroup.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Refuses a null record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label here differs from ObjectType's "SsoManualUserManualGroup" and appears
                // only in a failure message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ManualUserManualGroup");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoManualUserManualGroup", "SsoManualUserManualGroup");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDManualUserProperty = new PropertyDescriptor("IDManualUser", 1);
            /// <summary>
            /// Raw 2, the last slot of three.
            /// </summary>
            static public readonly PropertyDescriptor IDManualGroupProperty = new PropertyDescriptor("IDManualGroup", 2);
            #endregion

            /// <summary>
            /// Three entries in index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDManualUserProperty,
            IDManualGroupProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ManualUserProperty
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eleven slots. PasswordHistory at raw 18 takes slot 10, after the nine
                    // regular fields.
                    return ArrayList.Repeat(null, 11);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the eleven descriptors, PasswordHistory last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check ahead of the helper.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The wrong raw length fails with "ManualUserProperty" in the message, while
                // ObjectType reads "SsoManualUserProperty".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ManualUserProperty");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoManualUserProperty", "SsoManualUserProperty");

            #region properties

            /// <summary>
            /// Raw 1 to 9 match ManualUser's first nine columns, but Validity and UserSecurity are
            /// absent here.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor PasswordProperty = new PropertyDescriptor("Password", 3, true, 2000);
            static public readonly PropertyDescriptor PasswordDateProperty = new PropertyDescriptor("PasswordDate", 4);
            static public readonly PropertyDescriptor ForcePasswordChangeProperty = new PropertyDescriptor("ForcePasswordChange", 5);
            static public readonly PropertyDescriptor PasswordLifetimeCheckDisabledProperty = new PropertyDescriptor("PasswordLifetimeCheckDisabled", 6);
            static public readonly PropertyDescriptor AccountDisabledProperty = new PropertyDescriptor("AccountDisabled", 7);
            static public readonly PropertyDescriptor BadLoginCountProperty = new PropertyDescriptor("BadLoginCount", 8);
            /// <summary>
            /// Culture at raw 9 is the last regular slot. The helper's previous slot is 9 when
            /// PasswordHistory comes up.
            /// </summary>
            static public readonly PropertyDescriptor CultureProperty = new PropertyDescriptor("Culture", 9, true, 20);
            /// <summary>
            /// Raw 18 is tested against 10 plus NumberOfSystemColumns, and when they are equal it
            /// lands in slot 10, the last of eleven.
            /// </summary>
            static public readonly PropertyDescriptor PasswordHistoryProperty = new PropertyDescriptor("PasswordHistory", 18, true, 1073741823);
            #endregion

            /// <summary>
            /// The trailing PasswordHistory entry depends on Culture coming right before it in this
            /// list.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            PasswordProperty,
            PasswordDateProperty,
            ForcePasswordChangeProperty,
            PasswordLifetimeCheckDisabledProperty,
            AccountDisabledProperty,
            BadLoginCountProperty,
            CultureProperty,
            PasswordHistoryProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ModelingModel
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Ten slots: ID and nine fields at raw 1 to 9.
                    return ArrayList.Repeat(null, 10);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the ten descriptors in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null before the copy.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // A raw record of any length other than ten plus the system-column count throws in
                // the helper.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ModelingModel");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingModel", "ModelingModel");

            #region properties

            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            /// <summary>
            /// IDNameProjectSharedString at raw 3 comes before Description here, so Description
            /// sits at raw 4.
            /// </summary>
            static public readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
            static public readonly PropertyDescriptor OlapDatabaseProperty = new PropertyDescriptor("OlapDatabase", 5, true, 300);
            static public readonly PropertyDescriptor ModelTypeProperty = new PropertyDescriptor("ModelType", 6, true, 255);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 7, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 8);
            /// <summary>
            /// Raw 9, the tenth slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 9);
            #endregion

            /// <summary>
            /// Entries follow the indices 0 to 9 exactly.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectProperty,
            NameProperty,
            IDNameProjectSharedStringProperty,
            DescriptionProperty,
            OlapDatabaseProperty,
            ModelTypeProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ModelRoleAuthorizationObject
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and the two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields ID, IDRole and IDAuthorizationObject.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check before the helper.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label "ModelRoleAuthorizationObject" appears only if the raw record is the
                // wrong length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ModelRoleAuthorizationObject");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelRoleAuthorizationObject", "ModelRoleAuthorizationObject");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2);
            #endregion

            /// <summary>
            /// Three entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRoleProperty,
            IDAuthorizationObjectProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class Permission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Six slots. XMLDefinition at raw 13 lies past the system-column gap and takes
                    // slot 5.
                    return ArrayList.Repeat(null, 6);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the six descriptors, with XMLDefinition last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Refuses a null record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must have six plus NumberOfSystemColumns entries for
                // "Permission".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "Permission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Permission", "Permission");

            #region properties

            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor TypeProperty = new PropertyDescriptor("Type", 3);
            /// <summary>
            /// IDXMLDefinition at raw 4 is the last regular column, so the previous slot is 4 when
            /// XMLDefinition is reached.
            /// </summary>
            static public readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 4, true);
            /// <summary>
            /// Raw 13 is tested against 5 plus NumberOfSystemColumns. When they match, it moves to
            /// slot 5, the last of six.
            /// </summary>
            static public readonly PropertyDescriptor XMLDefinitionProperty = new PropertyDescriptor("XMLDefinition", 13, true, 1073741823);
            #endregion

            /// <summary>
            /// XMLDefinition must remain last so that the gap test sees slot 4 before it.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            TypeProperty,
            IDXMLDefinitionProperty,
            XMLDefinitionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class PreferredModelRoleAuthorizationObject
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Four slots: ID and three link columns.
                    return ArrayList.Repeat(null, 4);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the descriptors in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check ahead of the copy.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label used here is the second ObjectType argument. The first ObjectType
                // argument is left empty for this class, unlike classes whose two arguments match.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "PreferredModelRoleAuthorizationObject");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "PreferredModelRoleAuthorizationObject");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1);
            static public readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2);
            /// <summary>
            /// IDRole at raw 3 is the last slot. Its order relative to IDAuthorizationObject
            /// differs from ModelRoleAuthorizationObject, where IDRole is raw 1.
            /// </summary>
            static public readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 3);
            #endregion

            /// <summary>
            /// Four entries in ascending index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectOrModelProperty,
            IDAuthorizationObjectProperty,
            IDRoleProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class Project
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Five slots: ID plus raw 1 to 4.
                    return ArrayList.Repeat(null, 5);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the five descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks this five-slot row against the raw record's length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "Project");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Project", "Project");

            #region properties

            /// <summary>
            /// Name is at raw 1 here, right after ID.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor UpgradeVersionProperty = new PropertyDescriptor("UpgradeVersion", 3);
            /// <summary>
            /// Raw 4, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectStatusTypeProperty = new PropertyDescriptor("IDProjectStatusType", 4, true);
            #endregion

            /// <summary>
            /// Five entries matching InitialRecord, in order 0 to 4.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            UpgradeVersionProperty,
            IDProjectStatusTypeProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectContentConnectionSetting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Fourteen slots. XMLConfiguration at raw 21 lies past the system-column gap
                    // and takes slot 13.
                    return ArrayList.Repeat(null, 14);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the fourteen descriptors, XMLConfiguration last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check before the helper.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must have fourteen plus NumberOfSystemColumns entries, or the
                // helper throws with this class name.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectContentConnectionSetting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ProjectContentConnectionSetting", "ProjectContentConnectionSetting");

            #region properties

            /// <summary>
            /// Raw 1. Indices 1 to 12 run on one after another and keep their numbers as slots.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectContentConnectionProperty = new PropertyDescriptor("IDProjectContentConnection", 1);
            static public readonly PropertyDescriptor IDRoleOrAuthorizationProperty = new PropertyDescriptor("IDRoleOrAuthorization", 2, true);
            static public readonly PropertyDescriptor AutoConnectProperty = new PropertyDescriptor("AutoConnect", 3);
            static public readonly PropertyDescriptor LanguageIDProperty = new PropertyDescriptor("LanguageID", 4);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 5);
            static public readonly PropertyDescriptor UserNameProperty = new PropertyDescriptor("UserName", 6, true, 500);
            static public readonly PropertyDescriptor PasswordProperty = new PropertyDescriptor("Password", 7, true, 500);
            static public readonly PropertyDescriptor IDDatabaseAuthenticationTypeProperty = new PropertyDescriptor("IDDatabaseAuthenticationType", 8);
            static public readonly PropertyDescriptor IDXMLConfigurationDefinitionProperty = new PropertyDescriptor("IDXMLConfigurationDefinition", 9, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 10, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 11);
            /// <summary>
            /// IsProjectContentProtected at raw 12 is the last regular slot and sets the previous
            /// slot for the gap test.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 12);
            /// <summary>
            /// Raw 21 is compared with 13 plus NumberOfSystemColumns. When they match, it is pulled
            /// down into slot 13, the last of fourteen.
            /// </summary>
            static public readonly PropertyDescriptor XMLConfigurationProperty = new PropertyDescriptor("XMLConfiguration", 21, true, 1073741823);
            #endregion

            /// <summary>
            /// XMLConfiguration has to stay directly after IsProjectContentProtected. Any other
            /// position breaks the previous-slot chain.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectContentConnectionProperty,
            IDRoleOrAuthorizationProperty,
            AutoConnectProperty,
            LanguageIDProperty,
            ChildOrderProperty,
            UserNameProperty,
            PasswordProperty,
            IDDatabaseAuthenticationTypeProperty,
            IDXMLConfigurationDefinitionProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty,
            XMLConfigurationProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectDataSourceSetting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Twenty slots. XML at raw 27 takes slot 19, after the eighteen regular fields
                    // and ID.
                    return ArrayList.Repeat(null, 20);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the twenty descriptors in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Refuses a null record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label "ProjectDataSourceSetting" appears only in a length-mismatch failure.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectDataSourceSetting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ProjectDataSourceSetting", "ProjectDataSourceSetting");

            #region properties

            /// <summary>
            /// Raw 1. Indices run on through 18 without a gap.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectDataSourceProperty = new PropertyDescriptor("IDProjectDataSource", 1);
            static public readonly PropertyDescriptor IDRoleOrAuthorizationProperty = new PropertyDescriptor("IDRoleOrAuthorization", 2, true);
            static public readonly PropertyDescriptor UserNameProperty = new PropertyDescriptor("UserName", 3, true, 500);
            static public readonly PropertyDescriptor PasswordProperty = new PropertyDescriptor("Password", 4, true, 500);
            static public readonly PropertyDescriptor UseNTAuthentProperty = new PropertyDescriptor("UseNTAuthent", 5);
            static public readonly PropertyDescriptor StorePasswordProperty = new PropertyDescriptor("StorePassword", 6);
            static public readonly PropertyDescriptor StoreUserNameProperty = new PropertyDescriptor("StoreUserName", 7);
            static public readonly PropertyDescriptor DoConnectProperty = new PropertyDescriptor("DoConnect", 8);
            static public readonly PropertyDescriptor UseSAPClientProperty = new PropertyDescriptor("UseSAPClient", 9);
            static public readonly PropertyDescriptor UseSAPLanguageProperty = new PropertyDescriptor("UseSAPLanguage", 10);
            static public readonly PropertyDescriptor SAPClientProperty = new PropertyDescriptor("SAPClient", 11, true, 50);
            static public readonly PropertyDescriptor SAPLanguageProperty = new PropertyDescriptor("SAPLanguage", 12, true, 50);
            static public readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 13, true);
            static public readonly PropertyDescriptor SAPConnectionStringProperty = new PropertyDescriptor("SAPConnectionString", 14, true, 2000);
            static public readonly PropertyDescriptor IDDatabaseAuthenticationTypeProperty = new PropertyDescriptor("IDDatabaseAuthenticationType", 15, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 16, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 17);
            /// <summary>
            /// Raw 18 is the last regular slot. The helper carries 18 as the previous slot into the
            /// XML check.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 18);
            /// <summary>
            /// Raw 27 goes to slot 19 when 19 plus NumberOfSystemColumns equals 27. This is the
            /// same position as ReportingBook's XMLSettings.
            /// </summary>
            static public readonly PropertyDescriptor XMLProperty = new PropertyDescriptor("XML", 27, true, 1073741823);
            #endregion

            /// <summary>
            /// XML must remain the final entry for the gap test to hold.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectDataSourceProperty,
            IDRoleOrAuthorizationProperty,
            UserNameProperty,
            PasswordProperty,
            UseNTAuthentProperty,
            StorePasswordProperty,
            StoreUserNameProperty,
            DoConnectProperty,
            UseSAPClientProperty,
            UseSAPLanguageProperty,
            SAPClientProperty,
            SAPLanguageProperty,
            IDXMLDefinitionProperty,
            SAPConnectionStringProperty,
            IDDatabaseAuthenticationTypeProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty,
            XMLProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectOrModelRolePermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Six slots: ID plus raw 1 to 5.
                    return ArrayList.Repeat(null, 6);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the six descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check before the copy.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The first ObjectType argument is empty for this class, and the helper message
                // uses the class name passed here.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectOrModelRolePermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ProjectOrModelRolePermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1);
            static public readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 2);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4);
            /// <summary>
            /// Raw 5, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5);
            #endregion

            /// <summary>
            /// Six entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRoleProperty,
            IDPermissionProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectOrModelRoleSetting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Seven slots: ID plus raw 1 to 6.
                    return ArrayList.Repeat(null, 7);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the seven descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold seven plus the system-column count, or the helper
                // throws with this name.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectOrModelRoleSetting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ProjectOrModelRoleSetting");

            #region properties

            static public readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1);
            static public readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 2);
            /// <summary>
            /// Value at raw 3 sits between the setting link and the project content columns.
            /// </summary>
            static public readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 3, true, 2000);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 4, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 5);
            /// <summary>
            /// Raw 6, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 6);
            #endregion

            /// <summary>
            /// Seven entries following indices 0 to 6.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRoleProperty,
            IDSettingProperty,
            ValueProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectOrModelUserPermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Four slots: ID and three link columns.
                    return ArrayList.Repeat(null, 4);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns ID, IDPermission, IDAuthorizationObject and IDProjectOrModel.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here appears only in the helper's mismatch message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectOrModelUserPermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ProjectOrModelUserPermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 1);
            static public readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2);
            /// <summary>
            /// Raw 3, the last slot of four.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 3);
            #endregion

            /// <summary>
            /// Four entries in ascending index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDPermissionProperty,
            IDAuthorizationObjectProperty,
            IDProjectOrModelProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectOrModelUserSetting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eight slots: ID plus raw 1 to 7.
                    return ArrayList.Repeat(null, 8);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the eight descriptors in slot order.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects a null record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks eight slots plus NumberOfSystemColumns against the raw length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectOrModelUserSetting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ProjectOrModelUserSetting");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1);
            /// <summary>
            /// Unlike ProjectOrModelUserPermission, this class puts IDAuthorizationObject at raw 2
            /// and builds it with a true third argument.
            /// </summary>
            static public readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, true);
            static public readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 3);
            static public readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 4, true, 2000);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6);
            /// <summary>
            /// Raw 7, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7);
            #endregion

            /// <summary>
            /// Eight entries, ascending 0 to 7.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectOrModelProperty,
            IDAuthorizationObjectProperty,
            IDSettingProperty,
            ValueProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectVariableRoleValue
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Seven slots. Content at raw 14 takes slot 6.
                    return ArrayList.Repeat(null, 7);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the seven descriptors, Content last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // Raw length must equal seven plus NumberOfSystemColumns for
                // "ProjectVariableRoleValue".
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectVariableRoleValue");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ProjectVariableRoleValue", "ProjectVariableRoleValue");

            #region properties

            /// <summary>
            /// Raw 1. Indices 1 to 5 run on one after another.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectVariableProperty = new PropertyDescriptor("IDProjectVariable", 1);
            static public readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 2, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4);
            /// <summary>
            /// IsProjectContentProtected at raw 5 is the last regular slot before the gap.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5);
            /// <summary>
            /// Raw 14 is compared with 6 plus NumberOfSystemColumns. When they match, it moves to
            /// slot 6, the last of seven.
            /// </summary>
            static public readonly PropertyDescriptor ContentProperty = new PropertyDescriptor("Content", 14, true, 1073741823);
            #endregion

            /// <summary>
            /// Content must stay last so that the previous slot is 5 when it is reached.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectVariableProperty,
            IDRoleProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty,
            ContentProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ProjectVariableValue
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Four slots. Content at raw 11 takes slot 3.
                    return ArrayList.Repeat(null, 4);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns ID, IDUser, IDProjectVariable and Content.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // Fails in the helper when the raw record is not four plus the system-column count
                // long.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ProjectVariableValue");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ProjectVariableValue", "ProjectVariableValue");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDUserProperty = new PropertyDescriptor("IDUser", 1);
            /// <summary>
            /// Raw 2 is the last regular slot, so the helper's previous slot is 2 when Content
            /// comes next.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectVariableProperty = new PropertyDescriptor("IDProjectVariable", 2);
            /// <summary>
            /// Raw 11 moves to slot 3 when 3 plus NumberOfSystemColumns equals 11.
            /// </summary>
            static public readonly PropertyDescriptor ContentProperty = new PropertyDescriptor("Content", 11, true, 1073741823);
            #endregion

            /// <summary>
            /// Four entries. Content has to follow IDProjectVariable directly.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDUserProperty,
            IDProjectVariableProperty,
            ContentProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class RegisterredApplication
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Four slots: ID plus raw 1 to 3.
                    return ArrayList.Repeat(null, 4);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the four descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label "RegisterredApplication" is used only in a mismatch message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "RegisterredApplication");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("RegisterredApplication", "RegisterredApplication");

            #region properties

            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            /// <summary>
            /// Key at raw 3 is the last slot. It is built with a false third argument, unlike
            /// Description.
            /// </summary>
            static public readonly PropertyDescriptor KeyProperty = new PropertyDescriptor("Key", 3, false, 2000);
            #endregion

            /// <summary>
            /// Four entries in index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            KeyProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class RegisterredModelRolePermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the three descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The first ObjectType argument is empty here, and the helper message uses this
                // literal name.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "RegisterredModelRolePermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "RegisterredModelRolePermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDRolePermProperty = new PropertyDescriptor("IDRolePerm", 1);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDRegisterredApplicationProperty = new PropertyDescriptor("IDRegisterredApplication", 2);
            #endregion

            /// <summary>
            /// Three entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRolePermProperty,
            IDRegisterredApplicationProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class RegisterredRolePermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the three descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks three plus NumberOfSystemColumns against the raw length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "RegisterredRolePermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("RegisterredRolePermission", "RegisterredRolePermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDRepositoryRolePermissionProperty = new PropertyDescriptor("IDRepositoryRolePermission", 1);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDRegisterredApplicationProperty = new PropertyDescriptor("IDRegisterredApplication", 2);
            #endregion

            /// <summary>
            /// Three entries in order 0 to 2.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRepositoryRolePermissionProperty,
            IDRegisterredApplicationProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class Reporting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eleven slots. SettingXML at raw 18 takes slot 10.
                    return ArrayList.Repeat(null, 11);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the eleven descriptors, SettingXML last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects a null record.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // A wrong-length raw record fails with "Reporting" in the message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "Reporting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Reporting", "Reporting");

            #region properties

            /// <summary>
            /// Raw 1. Indices 1 to 9 are contiguous.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            static public readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 4, true);
            static public readonly PropertyDescriptor TypeProperty = new PropertyDescriptor("Type", 5);
            static public readonly PropertyDescriptor UpgradeVersionProperty = new PropertyDescriptor("UpgradeVersion", 6);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 7, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 8);
            /// <summary>
            /// Raw 9 is the last regular slot and the previous slot for the gap test.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 9);
            /// <summary>
            /// Raw 18 moves to slot 10 when 10 plus NumberOfSystemColumns equals 18.
            /// </summary>
            static public readonly PropertyDescriptor SettingXMLProperty = new PropertyDescriptor("SettingXML", 18, true, 1073741823);
            #endregion

            /// <summary>
            /// SettingXML must stay directly after IsProjectContentProtected.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectProperty,
            NameProperty,
            DescriptionProperty,
            IDXMLDefinitionProperty,
            TypeProperty,
            UpgradeVersionProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty,
            SettingXMLProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingBook
        {
            public static ArrayList InitialRecord
            {
                // The getter builds a new list on every call, so nothing is shared between copies.
                get
                {
                    // Twenty-two slots. The three trailing XML columns, raw 27 to 29, take slots
                    // 19 to 21. Descriptors lists twenty-two entries, and the copy checks that
                    // count against this length.
                    return ArrayList.Repeat(null, 22);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns all twenty-two descriptors, including the three trailing XML ones.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check before the helper.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold twenty-two plus NumberOfSystemColumns entries.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingBook");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingBook", "ReportingBook");

            #region properties

            /// <summary>
            /// Raw 1. Indices run on through 18 and keep their own numbers as slots.
            /// </summary>
            static public readonly PropertyDescriptor IDReportingParentBookFolderProperty = new PropertyDescriptor("IDReportingParentBookFolder", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            static public readonly PropertyDescriptor IDProjectNameSharedStringProperty = new PropertyDescriptor("IDProjectNameSharedString", 4, true);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 5);
            static public readonly PropertyDescriptor IsPrintableProperty = new PropertyDescriptor("IsPrintable", 6);
            static public readonly PropertyDescriptor IsSchedulableProperty = new PropertyDescriptor("IsSchedulable", 7);
            static public readonly PropertyDescriptor EditModeProperty = new PropertyDescriptor("EditMode", 8);
            static public readonly PropertyDescriptor IDXMLSettingsDefinitionProperty = new PropertyDescriptor("IDXMLSettingsDefinition", 9, true);
            static public readonly PropertyDescriptor IDXMLTocDefinitionProperty = new PropertyDescriptor("IDXMLTocDefinition", 10, true);
            static public readonly PropertyDescriptor IDXMLPageSettingsDefinitionProperty = new PropertyDescriptor("IDXMLPageSettingsDefinition", 11, true);
            static public readonly PropertyDescriptor IsDynamicProperty = new PropertyDescriptor("IsDynamic", 12);
            static public readonly PropertyDescriptor ReportLayoutModeProperty = new PropertyDescriptor("ReportLayoutMode", 13);
            static public readonly PropertyDescriptor IDReportingBookTypeProperty = new PropertyDescriptor("IDReportingBookType", 14);
            static public readonly PropertyDescriptor IDProjectDescSharedStringProperty = new PropertyDescriptor("IDProjectDescSharedString", 15, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 16, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 17);
            /// <summary>
            /// Raw 18 is the last regular slot. It is the previous slot the helper tests
            /// XMLSettings against.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 18);
            /// <summary>
            /// Passes the gap test against slot 18 and lands in 19. Each of the next two is then
            /// tested against the slot just filled.
            /// </summary>
            static public readonly PropertyDescriptor XMLSettingsProperty = new PropertyDescriptor("XMLSettings", 27, true, 1073741823);
            static public readonly PropertyDescriptor XMLTocProperty = new PropertyDescriptor("XMLToc", 28, true, 1073741823);
            /// <summary>
            /// The third XML column reaches slot 21 only because XMLToc filled 20 just before it.
            /// </summary>
            static public readonly PropertyDescriptor XMLPageSettingsProperty = new PropertyDescriptor("XMLPageSettings", 29, true, 1073741823);
            #endregion

            /// <summary>
            /// The three XML entries must stay last and in index order 27, 28, 29, or the chained
            /// remap breaks.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDReportingParentBookFolderProperty,
            NameProperty,
            DescriptionProperty,
            IDProjectNameSharedStringProperty,
            ChildOrderProperty,
            IsPrintableProperty,
            IsSchedulableProperty,
            EditModeProperty,
            IDXMLSettingsDefinitionProperty,
            IDXMLTocDefinitionProperty,
            IDXMLPageSettingsDefinitionProperty,
            IsDynamicProperty,
            ReportLayoutModeProperty,
            IDReportingBookTypeProperty,
            IDProjectDescSharedStringProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty,
            XMLSettingsProperty,
            XMLTocProperty,
            XMLPageSettingsProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingBookFolder
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Twelve slots: ID plus raw 1 to 11.
                    return ArrayList.Repeat(null, 12);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the twelve descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here is used only in the helper's failure message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingBookFolder");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingBookFolder", "ReportingBookFolder");

            #region properties

            /// <summary>
            /// The parent link is at raw 1 and is the first field after ID.
            /// </summary>
            static public readonly PropertyDescriptor IDReportingParentBookFolderProperty = new PropertyDescriptor("IDReportingParentBookFolder", 1, true);
            static public readonly PropertyDescriptor IDReportingProperty = new PropertyDescriptor("IDReporting", 2);
            static public readonly PropertyDescriptor IDProjectNameSharedStringProperty = new PropertyDescriptor("IDProjectNameSharedString", 3, true);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 5);
            static public readonly PropertyDescriptor IDReportingBookFolderTypeProperty = new PropertyDescriptor("IDReportingBookFolderType", 6);
            /// <summary>
            /// Name sits late here, at raw 7, and the Descriptors list places it between the folder
            /// type and the description string.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 7, true, 50);
            static public readonly PropertyDescriptor IDProjectDescSharedStringProperty = new PropertyDescriptor("IDProjectDescSharedString", 8, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 9, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 10);
            /// <summary>
            /// Raw 11, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 11);
            #endregion

            /// <summary>
            /// Entries follow the indices 0 to 11, which is why Name appears eighth.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDReportingParentBookFolderProperty,
            IDReportingProperty,
            IDProjectNameSharedStringProperty,
            DescriptionProperty,
            ChildOrderProperty,
            IDReportingBookFolderTypeProperty,
            NameProperty,
            IDProjectDescSharedStringProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingFolder
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eighteen slots: ID plus raw 1 to 17.
                    return ArrayList.Repeat(null, 18);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the eighteen descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks eighteen plus NumberOfSystemColumns against the raw length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingFolder");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingFolder", "ReportingFolder");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectLanguageProperty = new PropertyDescriptor("IDProjectLanguage", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, true, 100);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            static public readonly PropertyDescriptor IDReportingParentFolderProperty = new PropertyDescriptor("IDReportingParentFolder", 4, true);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 5);
            static public readonly PropertyDescriptor IDProjectNameSharedStringProperty = new PropertyDescriptor("IDProjectNameSharedString", 6, true);
            static public readonly PropertyDescriptor IDReportingProperty = new PropertyDescriptor("IDReporting", 7, true);
            static public readonly PropertyDescriptor IDReportingPOVAreaBackgroundProperty = new PropertyDescriptor("IDReportingPOVAreaBackground", 8, true);
            static public readonly PropertyDescriptor IsAdhocProperty = new PropertyDescriptor("IsAdhoc", 9);
            static public readonly PropertyDescriptor IsListDependentProperty = new PropertyDescriptor("IsListDependent", 10);
            static public readonly PropertyDescriptor IsPrivateProperty = new PropertyDescriptor("IsPrivate", 11);
            static public readonly PropertyDescriptor IsTemplateProperty = new PropertyDescriptor("IsTemplate", 12);
            static public readonly PropertyDescriptor IDReportingFolderTypeProperty = new PropertyDescriptor("IDReportingFolderType", 13);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 14, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 15);
            /// <summary>
            /// IDProjectDescSharedString sits at raw 16, between ProjectContentState and
            /// IsProjectContentProtected, and Descriptors keeps that order.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectDescSharedStringProperty = new PropertyDescriptor("IDProjectDescSharedString", 16, true);
            /// <summary>
            /// Raw 17, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 17);
            #endregion

            /// <summary>
            /// Eighteen entries. The order must follow the raw indices, so
            /// IDProjectDescSharedString is listed before IsProjectContentProtected.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectLanguageProperty,
            NameProperty,
            DescriptionProperty,
            IDReportingParentFolderProperty,
            ChildOrderProperty,
            IDProjectNameSharedStringProperty,
            IDReportingProperty,
            IDReportingPOVAreaBackgroundProperty,
            IsAdhocProperty,
            IsListDependentProperty,
            IsPrivateProperty,
            IsTemplateProperty,
            IDReportingFolderTypeProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IDProjectDescSharedStringProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingObjectRolePermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Seven slots: ID plus raw 1 to 6.
                    return ArrayList.Repeat(null, 7);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Yields the seven descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The first ObjectType argument is empty here, and the helper labels failures with
                // this literal.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingObjectRolePermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ReportingObjectRolePermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDFolderReportProperty = new PropertyDescriptor("IDFolderReport", 1);
            static public readonly PropertyDescriptor IDModelRoleProperty = new PropertyDescriptor("IDModelRole", 2);
            static public readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 3);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 4, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 5);
            /// <summary>
            /// Raw 6, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 6);
            #endregion

            /// <summary>
            /// Seven entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDFolderReportProperty,
            IDModelRoleProperty,
            IDPermissionProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingObjectUserPermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Four slots: ID and three link columns.
                    return ArrayList.Repeat(null, 4);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the four descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here is used only for a length mismatch.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingObjectUserPermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ReportingObjectUserPermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDFolderReportProperty = new PropertyDescriptor("IDFolderReport", 1);
            static public readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2);
            /// <summary>
            /// Raw 3, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 3);
            #endregion

            /// <summary>
            /// Four entries in index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDFolderReportProperty,
            IDAuthorizationObjectProperty,
            IDPermissionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingObjectUserSetting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Five slots: ID plus raw 1 to 4.
                    return ArrayList.Repeat(null, 5);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the five descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks five plus NumberOfSystemColumns against the raw record's
                // length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingObjectUserSetting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor(String.Empty, "ReportingObjectUserSetting");

            #region properties

            static public readonly PropertyDescriptor IDFolderReportProperty = new PropertyDescriptor("IDFolderReport", 1);
            /// <summary>
            /// IDAuthorizationUser at raw 2 is built with a true third argument, the same form as
            /// the matching field in ProjectOrModelUserSetting.
            /// </summary>
            static public readonly PropertyDescriptor IDAuthorizationUserProperty = new PropertyDescriptor("IDAuthorizationUser", 2, true);
            static public readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 3);
            /// <summary>
            /// Raw 4, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 4, true, 2000);
            #endregion

            /// <summary>
            /// Five entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDFolderReportProperty,
            IDAuthorizationUserProperty,
            IDSettingProperty,
            ValueProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingReport
        {
            public static ArrayList InitialRecord
            {
                // Allocates a new thirty-slot list on each access.
                get
                {
                    // Thirty slots, matching the thirty Descriptors entries. Raw 31 to 37 map to slots
                    // 23 to 29.
                    return ArrayList.Repeat(null, 30);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns all thirty descriptors, including the seven past the gap.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check before the helper.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold thirty plus NumberOfSystemColumns entries.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingReport");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingReport", "ReportingReport");

            #region properties

            /// <summary>
            /// Raw 1. Indices run on through 22 with no gap.
            /// </summary>
            static public readonly PropertyDescriptor IDReportingParentFolderProperty = new PropertyDescriptor("IDReportingParentFolder", 1);
            static public readonly PropertyDescriptor IDReportingReportTypeProperty = new PropertyDescriptor("IDReportingReportType", 2);
            static public readonly PropertyDescriptor IDProjectLanguageDefaultProperty = new PropertyDescriptor("IDProjectLanguageDefault", 3);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 4, true, 100);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 5, true, 200);
            static public readonly PropertyDescriptor IDProjectNameSharedStringProperty = new PropertyDescriptor("IDProjectNameSharedString", 6, true);
            static public readonly PropertyDescriptor IDProjectSharedMediaProperty = new PropertyDescriptor("IDProjectSharedMedia", 7, true);
            static public readonly PropertyDescriptor IDReportingPOVAreaBackgroundProperty = new PropertyDescriptor("IDReportingPOVAreaBackground", 8, true);
            /// <summary>
            /// ReportStream at raw 9 is an ordinary contiguous column, so it copies to slot 9 with
            /// no shift, even though its fourth argument matches FileStream's.
            /// </summary>
            static public readonly PropertyDescriptor ReportStreamProperty = new PropertyDescriptor("ReportStream", 9, true, 2147483647);
            static public readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 10);
            static public readonly PropertyDescriptor IDXMLReportDefinitionProperty = new PropertyDescriptor("IDXMLReportDefinition", 11, true);
            static public readonly PropertyDescriptor IDXMLObjectDefinitionProperty = new PropertyDescriptor("IDXMLObjectDefinition", 12, true);
            static public readonly PropertyDescriptor IDLinkedReportProperty = new PropertyDescriptor("IDLinkedReport", 13, true);
            static public readonly PropertyDescriptor OldNameProperty = new PropertyDescriptor("OldName", 14, true, 50);
            static public readonly PropertyDescriptor IDReportTemplateProperty = new PropertyDescriptor("IDReportTemplate", 15, true);
            static public readonly PropertyDescriptor IDXMLContextDefinitionProperty = new PropertyDescriptor("IDXMLContextDefinition", 16, true);
            static public readonly PropertyDescriptor IDXMLTemplateDefinitionProperty = new PropertyDescriptor("IDXMLTemplateDefinition", 17, true);
            static public readonly PropertyDescriptor IDXMLTemplateContextDefProperty = new PropertyDescriptor("IDXMLTemplateContextDef", 18, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 19, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 20);
            static public readonly PropertyDescriptor IDProjectDescSharedStringProperty = new PropertyDescriptor("IDProjectDescSharedString", 21, true);
            /// <summary>
            /// Raw 22 is the last regular slot and the starting point for the chained remap of the
            /// trailing seven.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 22);
            /// <summary>
            /// Tested against slot 22, it lands in 23. Each following entry is then tested against
            /// the slot just filled.
            /// </summary>
            static public readonly PropertyDescriptor FileStreamProperty = new PropertyDescriptor("FileStream", 31, true, 2147483647);
            static public readonly PropertyDescriptor XMLReportProperty = new PropertyDescriptor("XMLReport", 32, true, 1073741823);
            static public readonly PropertyDescriptor XMLObjectRefProperty = new PropertyDescriptor("XMLObjectRef", 33, true, 1073741823);
            static public readonly PropertyDescriptor KeyStreamProperty = new PropertyDescriptor("KeyStream", 34, true, 2147483647);
            static public readonly PropertyDescriptor XMLContextProperty = new PropertyDescriptor("XMLContext", 35, true, 1073741823);
            static public readonly PropertyDescriptor XMLTemplateProperty = new PropertyDescriptor("XMLTemplate", 36, true, 1073741823);
            /// <summary>
            /// The seventh trailing column reaches slot 29, the last, only because each of the six
            /// before it filled the slot just ahead.
            /// </summary>
            static public readonly PropertyDescriptor XMLTemplateContextProperty = new PropertyDescriptor("XMLTemplateContext", 37, true, 1073741823);
            #endregion

            /// <summary>
            /// The seven trailing entries must stay last and in index order 31 to 37, or the chain
            /// breaks.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDReportingParentFolderProperty,
            IDReportingReportTypeProperty,
            IDProjectLanguageDefaultProperty,
            NameProperty,
            DescriptionProperty,
            IDProjectNameSharedStringProperty,
            IDProjectSharedMediaProperty,
            IDReportingPOVAreaBackgroundProperty,
            ReportStreamProperty,
            ChildOrderProperty,
            IDXMLReportDefinitionProperty,
            IDXMLObjectDefinitionProperty,
            IDLinkedReportProperty,
            OldNameProperty,
            IDReportTemplateProperty,
            IDXMLContextDefinitionProperty,
            IDXMLTemplateDefinitionProperty,
            IDXMLTemplateContextDefProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IDProjectDescSharedStringProperty,
            IsProjectContentProtectedProperty,
            FileStreamProperty,
            XMLReportProperty,
            XMLObjectRefProperty,
            KeyStreamProperty,
            XMLContextProperty,
            XMLTemplateProperty,
            XMLTemplateContextProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class ReportingReportVariableValue
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Seven slots. Content at raw 14 takes slot 6.
                    return ArrayList.Repeat(null, 7);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the seven descriptors, Content last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label "ReportingReportVariableValue" differs from ObjectType's
                // "ReportingReportVariableVar" and appears only in a failure message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "ReportingReportVariableValue");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ReportingReportVariableVar", "ReportingReportVariableVar");

            #region properties

            /// <summary>
            /// Raw 1. Indices 1 to 5 are contiguous.
            /// </summary>
            static public readonly PropertyDescriptor IDReportingReportVariableProperty = new PropertyDescriptor("IDReportingReportVariable", 1);
            static public readonly PropertyDescriptor IDRoleOrAuthorizationProperty = new PropertyDescriptor("IDRoleOrAuthorization", 2, true);
            static public readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 3, true);
            static public readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 4);
            /// <summary>
            /// Raw 5 is the last regular slot before Content.
            /// </summary>
            static public readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 5);
            /// <summary>
            /// Raw 14 goes to slot 6 when 6 plus NumberOfSystemColumns equals 14, the same layout
            /// as ProjectVariableRoleValue.
            /// </summary>
            static public readonly PropertyDescriptor ContentProperty = new PropertyDescriptor("Content", 14, true, 1073741823);
            #endregion

            /// <summary>
            /// Content must stay directly after IsProjectContentProtected.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDReportingReportVariableProperty,
            IDRoleOrAuthorizationProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty,
            ContentProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class RepositoryRole
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID, Name and Description.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the three descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here is used only in the mismatch message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "RepositoryRole");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("RepositoryRole", "RepositoryRole");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            #endregion

            /// <summary>
            /// Three entries in index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class RepositoryRolePermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the three descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks three plus NumberOfSystemColumns against the raw length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "RepositoryRolePermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("RepositoryRolePermission", "RepositoryRolePermission");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDRepositoryRoleProperty = new PropertyDescriptor("IDRepositoryRole", 1);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 2);
            #endregion

            /// <summary>
            /// Three entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDRepositoryRoleProperty,
            IDPermissionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class Setting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Twelve slots. Two columns past the gap, DefaultValue and XMLDefinition, take
                    // slots 10 and 11.
                    return ArrayList.Repeat(null, 12);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the twelve descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold twelve plus NumberOfSystemColumns entries.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "Setting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Setting", "Setting");

            #region properties

            /// <summary>
            /// Raw 1. Indices 1 to 9 are contiguous.
            /// </summary>
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            static public readonly PropertyDescriptor IDSettingTypeProperty = new PropertyDescriptor("IDSettingType", 3);
            static public readonly PropertyDescriptor IDSettingDataTypeProperty = new PropertyDescriptor("IDSettingDataType", 4);
            static public readonly PropertyDescriptor FromVersionProperty = new PropertyDescriptor("FromVersion", 5, true, 14);
            static public readonly PropertyDescriptor ToVersionProperty = new PropertyDescriptor("ToVersion", 6, true, 14);
            static public readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 7, true);
            static public readonly PropertyDescriptor IDParentSettingProperty = new PropertyDescriptor("IDParentSetting", 8, true);
            /// <summary>
            /// Raw 9 is the last regular slot, so the previous slot is 9 when DefaultValue is
            /// reached.
            /// </summary>
            static public readonly PropertyDescriptor IDSettingAuthenticationLevelProperty = new PropertyDescriptor("IDSettingAuthenticationLevel", 9);
            /// <summary>
            /// Raw 18 moves to slot 10 when 10 plus NumberOfSystemColumns equals 18.
            /// </summary>
            static public readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 18, true, 2000);
            /// <summary>
            /// Tested against slot 10 just filled, raw 19 moves to slot 11.
            /// </summary>
            static public readonly PropertyDescriptor XMLDefinitionProperty = new PropertyDescriptor("XMLDefinition", 19, true, 1073741823);
            #endregion

            /// <summary>
            /// DefaultValue and XMLDefinition must stay last and in that order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            IDSettingTypeProperty,
            IDSettingDataTypeProperty,
            FromVersionProperty,
            ToVersionProperty,
            IDXMLDefinitionProperty,
            IDParentSettingProperty,
            IDSettingAuthenticationLevelProperty,
            DefaultValueProperty,
            XMLDefinitionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class SsoCustomGroupManualGroup
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Three slots: ID and two link columns.
                    return ArrayList.Repeat(null, 3);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the three descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here is used only for a length mismatch.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "SsoCustomGroupManualGroup");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoCustomGroupManualGroup", "SsoCustomGroupManualGroup");

            #region properties

            /// <summary>
            /// Raw 1, slot 1.
            /// </summary>
            static public readonly PropertyDescriptor IDCustomGroupProperty = new PropertyDescriptor("IDCustomGroup", 1);
            /// <summary>
            /// Raw 2, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDManualGroupProperty = new PropertyDescriptor("IDManualGroup", 2);
            #endregion

            /// <summary>
            /// Three entries in index order.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDCustomGroupProperty,
            IDManualGroupProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class SsoPermission
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Five slots. XMLDefinition at raw 12 takes slot 4.
                    return ArrayList.Repeat(null, 5);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the five descriptors, XMLDefinition last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must have five plus NumberOfSystemColumns entries.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "SsoPermission");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoPermission", "SsoPermission");

            #region properties

            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
            /// <summary>
            /// Raw 3 is the last regular slot before the gap.
            /// </summary>
            static public readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 3, true);
            /// <summary>
            /// Raw 12 moves to slot 4 when 4 plus NumberOfSystemColumns equals 12.
            /// </summary>
            static public readonly PropertyDescriptor XMLDefinitionProperty = new PropertyDescriptor("XMLDefinition", 12, true, 1073741823);
            #endregion

            /// <summary>
            /// XMLDefinition must follow IDXMLDefinition directly.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            DescriptionProperty,
            IDXMLDefinitionProperty,
            XMLDefinitionProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class SsoProviderEntry
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eight slots. Assembly at raw 15 takes slot 7.
                    return ArrayList.Repeat(null, 8);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the eight descriptors, Assembly last.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // A wrong-length record fails with "SsoProviderEntry" in the message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "SsoProviderEntry");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoProviderEntry", "SsoProviderEntry");

            #region properties

            static public readonly PropertyDescriptor SSOTypeProperty = new PropertyDescriptor("SSOType", 1);
            static public readonly PropertyDescriptor PathProperty = new PropertyDescriptor("Path", 2, false, 500);
            static public readonly PropertyDescriptor VersionProperty = new PropertyDescriptor("Version", 3, false, 30);
            /// <summary>
            /// Parameter at raw 4 is a contiguous column, so it stays in slot 4 despite its large
            /// fourth argument.
            /// </summary>
            static public readonly PropertyDescriptor ParameterProperty = new PropertyDescriptor("Parameter", 4, true, 1073741823);
            static public readonly PropertyDescriptor InformationProperty = new PropertyDescriptor("Information", 5, false, 2147483647);
            /// <summary>
            /// Raw 6 is the last regular slot, so the previous slot is 6 when Assembly is tested.
            /// </summary>
            static public readonly PropertyDescriptor IDVersionProperty = new PropertyDescriptor("IDVersion", 6);
            /// <summary>
            /// Raw 15 moves to slot 7 when 7 plus NumberOfSystemColumns equals 15.
            /// </summary>
            static public readonly PropertyDescriptor AssemblyProperty = new PropertyDescriptor("Assembly", 15, false, 2147483647);
            #endregion

            /// <summary>
            /// Assembly has to stay last, right after IDVersion.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            SSOTypeProperty,
            PathProperty,
            VersionProperty,
            ParameterProperty,
            InformationProperty,
            IDVersionProperty,
            AssemblyProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class SsoSetting
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Eighteen slots: ID plus raw 1 to 17.
                    return ArrayList.Repeat(null, 18);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the eighteen descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The helper checks eighteen plus NumberOfSystemColumns against the raw length.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "SsoSetting");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("SsoSetting", "SsoSetting");

            #region properties

            /// <summary>
            /// Raw 1. Every index up to 17 is contiguous, so no column is shifted.
            /// </summary>
            static public readonly PropertyDescriptor SSOGuidProperty = new PropertyDescriptor("SSOGuid", 1);
            static public readonly PropertyDescriptor TicketTimeoutProperty = new PropertyDescriptor("TicketTimeout", 2);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 200);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
            static public readonly PropertyDescriptor PasswordMinimumLengthProperty = new PropertyDescriptor("PasswordMinimumLength", 5);
            static public readonly PropertyDescriptor PasswordMaximumLengthProperty = new PropertyDescriptor("PasswordMaximumLength", 6);
            static public readonly PropertyDescriptor PasswordLifeTimeProperty = new PropertyDescriptor("PasswordLifeTime", 7);
            static public readonly PropertyDescriptor PasswordMaximumHistorySizeProperty = new PropertyDescriptor("PasswordMaximumHistorySize", 8);
            static public readonly PropertyDescriptor MaximumBadLoginsProperty = new PropertyDescriptor("MaximumBadLogins", 9);
            static public readonly PropertyDescriptor MaximumRepeatedCharsProperty = new PropertyDescriptor("MaximumRepeatedChars", 10);
            static public readonly PropertyDescriptor PasswordCaseSensitiveProperty = new PropertyDescriptor("PasswordCaseSensitive", 11);
            static public readonly PropertyDescriptor UseLowerCharProperty = new PropertyDescriptor("UseLowerChar", 12);
            static public readonly PropertyDescriptor UserUpperCharProperty = new PropertyDescriptor("UserUpperChar", 13);
            static public readonly PropertyDescriptor UseNumberCharProperty = new PropertyDescriptor("UseNumberChar", 14);
            static public readonly PropertyDescriptor UseSpecialCharProperty = new PropertyDescriptor("UseSpecialChar", 15);
            static public readonly PropertyDescriptor AllowNameAsPasswordProperty = new PropertyDescriptor("AllowNameAsPassword", 16);
            /// <summary>
            /// Raw 17, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor DisablePasswordPolicyProperty = new PropertyDescriptor("DisablePasswordPolicy", 17);
            #endregion

            /// <summary>
            /// Eighteen entries in the order 0 to 17.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            SSOGuidProperty,
            TicketTimeoutProperty,
            NameProperty,
            DescriptionProperty,
            PasswordMinimumLengthProperty,
            PasswordMaximumLengthProperty,
            PasswordLifeTimeProperty,
            PasswordMaximumHistorySizeProperty,
            MaximumBadLoginsProperty,
            MaximumRepeatedCharsProperty,
            PasswordCaseSensitiveProperty,
            UseLowerCharProperty,
            UserUpperCharProperty,
            UseNumberCharProperty,
            UseSpecialCharProperty,
            AllowNameAsPasswordProperty,
            DisablePasswordPolicyProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class VisualFramework
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Five slots: ID plus raw 1 to 4.
                    return ArrayList.Repeat(null, 5);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the five descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Rejects null.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The label passed here is used only in the mismatch message.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "VisualFramework");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("VisualFramework", "VisualFramework");

            #region properties

            /// <summary>
            /// Raw 1, slot 1. The layout matches ApplicationBookingStore's fields, but at different
            /// indices.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1);
            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            /// <summary>
            /// Raw 4, the last slot.
            /// </summary>
            static public readonly PropertyDescriptor IDProjectSharedStringProperty = new PropertyDescriptor("IDProjectSharedString", 4, true);
            #endregion

            /// <summary>
            /// Five entries, ascending.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            IDProjectProperty,
            NameProperty,
            DescriptionProperty,
            IDProjectSharedStringProperty
            };
        }


        /// <summary>
        /// Object Descriptor
        /// </summary>
        public static class XMLType
        {
            public static ArrayList InitialRecord
            {
                get
                {
                    // Six slots. XSD and DefaultXML at raw 12 and 13 take slots 4 and 5.
                    return ArrayList.Repeat(null, 6);

                }
            }

            /// <summary>
            /// Get all the property descriptor of the object.
            /// </summary>
            public static IEnumerable<PropertyDescriptor> PropertyDescriptors
            {
                get
                {
                    // Returns the six descriptors.
                    return Descriptors;
                }
            }

            /// <summary>
            /// Copy the initial record.
            /// </summary>
            public static ArrayList CopyFromSystemRecord(ArrayList sysRow)
            {
                // Null check.
                ArgumentValidator.IsNotNull<ArrayList>("sysRow", sysRow);

                // The raw record must hold six plus NumberOfSystemColumns entries.
                return ObjectDescriptors.CopyFromSystemRecord(InitialRecord, sysRow, Descriptors, "XMLType");
            }

            /// <summary>
            /// The object type in string format.
            /// </summary>
            static public readonly ObjectDescriptor ObjectType = new ObjectDescriptor("XMLType", "XMLType");

            #region properties

            static public readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
            static public readonly PropertyDescriptor VersionProperty = new PropertyDescriptor("Version", 2, false, 5);
            /// <summary>
            /// Raw 3 is the last regular slot before the gap.
            /// </summary>
            static public readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
            /// <summary>
            /// Raw 12 moves to slot 4 when 4 plus NumberOfSystemColumns equals 12.
            /// </summary>
            static public readonly PropertyDescriptor XSDProperty = new PropertyDescriptor("XSD", 12, false, 1073741823);
            /// <summary>
            /// Tested against slot 4 just filled, raw 13 moves to slot 5.
            /// </summary>
            static public readonly PropertyDescriptor DefaultXMLProperty = new PropertyDescriptor("DefaultXML", 13, true, 1073741823);
            #endregion

            /// <summary>
            /// XSD and DefaultXML must remain last and in that order for the chained remap.
            /// </summary>
            static private readonly PropertyDescriptor[] Descriptors =
            {
                IdProperty,
            NameProperty,
            VersionProperty,
            DescriptionProperty,
            XSDProperty,
            DefaultXMLProperty
            };
        }

    }
}
