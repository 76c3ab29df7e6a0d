// auto generated file c5cc8fc0-98c3-4fd7-9b83-a98935c6fcb8
namespace AlnoLix.Tree
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Data;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Keeps an ordered list of ObjectData snapshots. AddObject and AddReport read an object's
	/// private "m_" fields by reflection into a snapshot. GetObject later builds a fresh object
	/// from a snapshot and writes the values back into the same fields.
	/// </summary>
	public class ObjectDatas
	{
        /// <summary>
        /// Snapshots are kept in the order they were added. GetObject's index refers to this order.
        /// </summary>
        private List<AlnoLix.Replication.ObjectData> m_Objects = new List<AlnoLix.Replication.ObjectData>();

		public ObjectDatas()
		{
		}

        public bool AddObject(DataObjectBase obj, int level)
        {
            // Returns false only when obj is null. Otherwise the snapshot is added and true is
            // returned, unless a reflection step throws first.
            bool result = false;
            if (obj != null)
            {
                Type type = obj.GetType();
                // The full type name stored here is what CreateObject later passes to
                // Type.GetType. The level is stored as given, without checks.
                AlnoLix.Replication.ObjectData objData = new AlnoLix.Replication.ObjectData(type.FullName, obj.ObjectType(), level);

                Type t = obj.GetType();
                // DataMembers decides which fields are captured. For ReportingBookType that is ID,
                // Name, Description and Enum, read from m_ID, m_Name, m_Description and m_Enum.
                StringCollection memberList = obj.DataMembers();
                
                for (int i = 0; i < memberList.Count; i++)
                {
                    // Each member name needs an instance field named "m_" plus that name. With
                    // these binding flags, a private field declared only in a base class is not
                    // found, so the field must be declared on the runtime type itself.
                    System.Reflection.FieldInfo fi = t.GetField("m_" + memberList[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    object val = fi.GetValue(obj); // append "m_", because there is no Using(nonpublicfield) available for attributes        

                    // A null field, such as an unset string, is stored as null with no conversion.
                    // Other non-wrapper values, such as a Guid or a plain int, pass through
                    // unchanged.
                    if (val != null)
                    {
                        // Nullable wrappers are unwrapped so the snapshot holds plain values. An
                        // IntValue holding 2020 is stored as the boxed int 2020, and one in its
                        // null state is stored as null. Each branch below does the same for its
                        // own wrapper type, matched by exact type.
                        if (val.GetType() == typeof(IntValue))
                        {
                            IntValue intVal = (IntValue)val;
                            if (intVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = intVal.Value;
                            }
                        }
                        else if (val.GetType() == typeof(Int64Value))
                        {
                            Int64Value intVal = (Int64Value)val;
                            if (intVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = intVal.Value;
                            }
                        }
                        else if (val.GetType() == typeof(BoolValue))
                        {
                            BoolValue boolVal = (BoolValue)val;
                            if (boolVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = boolVal.Value;
                            }
                        }
                        else if (val.GetType() == typeof(LongValue))
                        {
                            LongValue longVal = (LongValue)val;
                            if (longVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = longVal.Value;
                            }
                        }
                        else if (val.GetType() == typeof(DoubleValue))
                        {
                            DoubleValue doubleVal = (DoubleValue)val;
                            if (doubleVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = doubleVal.Value;
                            }
                        }
                        else if (val.GetType() == typeof(FloatValue))
                        {
                            FloatValue floatVal = (FloatValue)val;
                            if (floatVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = floatVal.Value;
                            }
                        }
                        else if (val.GetType() == typeof(DateTimeValue))
                        {
                            DateTimeValue dtVal = (DateTimeValue)val;
                            if (dtVal.Null)
                            {
                                val = null;
                            }
                            else
                            {
                                val = dtVal.Value;
                            }
                        }
                    }

                    // Every listed member is recorded, whether null or not, so UpdateObjectData
                    // can restore nulls as well.
                    objData.AddData(memberList[i], val);
                }
                result = true;
                m_Objects.Add(objData);
            }
            return result;
        }

        /// <summary>
        /// Captures only five fixed members: ID, Name, Description, IDReportingParentFolder and
        /// IDReportingReportType, whatever DataMembers returns. The object's type must declare all
        /// five "m_" fields. Values are stored as they are, with no wrapper unwrapping.
        /// </summary>
        public bool AddReport(DataObjectBase obj, int level)
        {
            bool result = false;
            if (obj != null)
            {
                Type type = obj.GetType();
                AlnoLix.Replication.ObjectData objData = new AlnoLix.Replication.ObjectData(type.FullName, obj.ObjectType(), level);

                Type t = obj.GetType();
                StringCollection memberList = new StringCollection();
                memberList.Add("ID");
                memberList.Add("Name");
                memberList.Add("Description");
                memberList.Add("IDReportingParentFolder");
                memberList.Add("IDReportingReportType");

                for (int i = 0; i < memberList.Count; i++)
                {
                    System.Reflection.FieldInfo fi = t.GetField("m_" + memberList[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    object val = fi.GetValue(obj); // append "m_", because there is no Using(nonpublicfield) available for attributes        

                    objData.AddData(memberList[i], val);
                }
                result = true;
                m_Objects.Add(objData);
            }
            return result;
        }

        /// <summary>
        /// Exposes the live list itself. Assigning a new list replaces it, so later snapshots and
        /// GetObject indexes refer to the new list.
        /// </summary>
        public List<AlnoLix.Replication.ObjectData> Objects { get => m_Objects; set => m_Objects = value; }

        public DataObjectBase GetObject(int index)
        {
            // An index outside 0..Count-1 returns null instead of throwing. Each call builds a new
            // object, so two calls with the same index return two distinct instances.
            if( (index >= 0) && (index < m_Objects.Count))
            {
                AlnoLix.Replication.ObjectData curObjData = m_Objects[index];
                // If CreateObject finds no matching constructor it returns null. UpdateObjectData
                // skips a null object, so GetObject then returns null.
                DataObjectBase newObject = CreateObject(curObjData);
                UpdateObjectData(ref newObject, curObjData);
                return newObject;
            }
            return null;
        }

        private DataObjectBase CreateObject(AlnoLix.Replication.ObjectData data)
        {
            DataObjectBase obj = null;
            // ClassName holds the type's full name without an assembly name. Type.GetType
            // therefore resolves it only from the calling assembly or the core library.
            Type type = Type.GetType(data.ClassName);

            // Looks for an instance constructor, public or non-public, taking an
            // IDataCollectionBase and a bool. If none matches, obj stays null.
            Type[] types = new Type[2];
            types[0] = typeof(IDataCollectionBase);
            types[1] = typeof(bool);

            object[] args = new object[2];
            args[0] = null;
            // The object is built with null as the first argument and true as the second, so it is
            // given no parent collection by this call.
            args[1] = true;

            System.Reflection.ConstructorInfo cInfo = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, types, null);
            if (cInfo != null)
            {
                obj = (DataObjectBase)cInfo.Invoke(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, args, null);
            }
            return obj;
        }

        /// <summary>
        /// Writes the snapshot values back into the object's "m_" fields. The current field value
        /// decides the target type: for a wrapper, a null snapshot value becomes the wrapper's null
        /// state, a value already of the field's type is kept, and any other value is cast to the
        /// wrapped type.
        /// </summary>
        private void UpdateObjectData(ref DataObjectBase obj, AlnoLix.Replication.ObjectData data)
        {
            if (obj != null)
            {
                Type type = obj.GetType();
                StringCollection memberList = obj.DataMembers();

                for (int i = 0; i < memberList.Count; i++)
                {
                    // Uses the new object's own DataMembers and the same "m_" naming as AddObject,
                    // so the snapshot must have been taken from a type listing the same member
                    // names.
                    System.Reflection.FieldInfo fi = type.GetField("m_" + memberList[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    object val_new = data.GetObject(memberList[i]);
                    // The value the constructor left in the field is used only to tell which
                    // wrapper type, if any, the field holds.
                    object val_org = fi.GetValue(obj); // append "m_", because there is no Using(nonpublicfield) available for attributes        

                    // Conversion runs only when the field currently holds a non-null value and the
                    // snapshot value is null or of a different type. Example: the field holds an
                    // IntValue and the snapshot holds the boxed int 5; the types differ, so an
                    // IntValue with Value 5 is built. If the field is null at this point, such as
                    // a string field, the snapshot value is assigned directly.
                    if (val_org != null && (val_new == null || val_new.GetType() != val_org.GetType()))
                    {
                        if (val_org.GetType() == typeof(IntValue))
                        {
                            IntValue val = default(IntValue);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                // This is an unboxing cast, so the snapshot value must be a boxed
                                // int. That holds for values AddObject took from an IntValue; a
                                // boxed long here would throw InvalidCastException.
                                val.Value = (int)val_new;
                            }
                            val_new = val;
                        }
                        // These checks are separate ifs rather than else-if, but each one tests
                        // the type of val_org, so at most one of them matches.
                        if (val_org.GetType() == typeof(Int64Value))
                        {
                            Int64Value val = default(Int64Value);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                val.Value = (Int64)val_new;
                            }
                            val_new = val;
                        }
                        if (val_org.GetType() == typeof(BoolValue))
                        {
                            BoolValue val = default(BoolValue);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                val.Value = (bool)val_new;
                            }
                            val_new = val;
                        }
                        if (val_org.GetType() == typeof(LongValue))
                        {
                            LongValue val = default(LongValue);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                val.Value = (long)val_new;
                            }
                            val_new = val;
                        }
                        if (val_org.GetType() == typeof(DoubleValue))
                        {
                            DoubleValue val = default(DoubleValue);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                val.Value = (double)val_new;
                            }
                            val_new = val;
                        }
                        if (val_org.GetType() == typeof(FloatValue))
                        {
                            FloatValue val = default(FloatValue);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                val.Value = (float)val_new;
                            }
                            val_new = val;
                        }
                        if (val_org.GetType() == typeof(DateTimeValue))
                        {
                            DateTimeValue val = default(DateTimeValue);
                            if (val_new == null)
                            {
                                val.SetNull();
                            }
                            else
                            {
                                val.Value = (DateTime)val_new;
                            }
                            val_new = val;
                        }
                    }

                    // Also runs when no conversion was needed. For an unwrapped field such as a
                    // Guid, the snapshot value must already have that type or SetValue throws
                    // ArgumentException.
                    fi.SetValue(obj, val_new);
                }
            }
        }
    }
}
