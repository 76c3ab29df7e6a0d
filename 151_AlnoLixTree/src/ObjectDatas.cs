/*
 * Converts tree objects into ObjectData snapshots and back, using reflection on private fields
 * named "m_" plus each member name. AddObject copies every member that DataMembers lists, turning
 * the nullable wrapper structs into either null or their plain value. AddReport copies five fixed
 * fields unchanged. GetObject rebuilds the object at a list position: CreateObject resolves the
 * stored class name and calls its (DataCollectionBase, bool) constructor, then UpdateObjectData
 * rewraps the plain values into whichever wrapper each target field holds. Callers can also read
 * or replace the snapshot list through Objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using AlnoLix.Tree;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
    public class ObjectDatas
    {
        /// <summary>
        /// Snapshots in the order they were added; GetObject indexes into this list.
        /// </summary>
        private List<ObjectData> m_Objects = new List<ObjectData>();

        public ObjectDatas()
        {

        }

        public bool AddObject(DataObjectBase obj, int level)
        {
            bool bRet = false;
            if (obj != null)
            {
                Type t = obj.GetType();
                // Records the runtime type's full name, the object's ObjectType and the caller's
                // level with the values, so CreateObject can find the class again later.
                ObjectData data = new ObjectData(t.FullName,obj.ObjectType(), level);


                Type _type = obj.GetType();
                StringCollection sc = obj.DataMembers();
                for (int i = 0; i < sc.Count; i++)
                {
                    // Each name needs a private instance field m_<name> declared on the runtime
                    // type itself, since GetField does not return private fields of base classes;
                    // without it fi is null and GetValue throws.
                    FieldInfo fi = _type.GetField("m_" + sc[i], BindingFlags.Instance | BindingFlags.NonPublic);
                    object oValue = fi.GetValue(obj);
                    if (oValue != null)
                    {
                        // Exact type tests: a wrapper becomes null when its Null flag is set,
                        // otherwise its boxed plain value, e.g. an IntValue holding 5 is stored as
                        // the int 5. Any other type is stored as it is.
                        if (oValue.GetType() == typeof(AlnoLix.Tree.IntValue))
                        {
                            IntValue oInt = (AlnoLix.Tree.IntValue)oValue;
                            if (oInt.Null)
                                oValue = null;
                            else
                                oValue = oInt.Value;
                        }
                        else if (oValue.GetType() == typeof(AlnoLix.Tree.Int64Value))
                        {
                            Int64Value oInt = (AlnoLix.Tree.Int64Value)oValue;
                            if (oInt.Null)
                                oValue = null;
                            else
                                oValue = oInt.Value;
                        }
                        else if (oValue.GetType() == typeof(AlnoLix.Tree.BoolValue))
                        {
                            BoolValue oBool = (AlnoLix.Tree.BoolValue)oValue;
                            if (oBool.Null)
                                oValue = null;
                            else
                                oValue = oBool.Value;
                        }
                        else if (oValue.GetType() == typeof(AlnoLix.Tree.LongValue))
                        {
                            LongValue oLong = (AlnoLix.Tree.LongValue)oValue;
                            if (oLong.Null)
                                oValue = null;
                            else
                                oValue = oLong.Value;
                        }
                        else if (oValue.GetType() == typeof(AlnoLix.Tree.DoubleValue))
                        {
                            DoubleValue oShort = (AlnoLix.Tree.DoubleValue)oValue;
                            if (oShort.Null)
                                oValue = null;
                            else
                                oValue = oShort.Value;
                        }
                        else if (oValue.GetType() == typeof(AlnoLix.Tree.FloatValue))
                        {
                            FloatValue oFloat = (AlnoLix.Tree.FloatValue)oValue;
                            if (oFloat.Null)
                                oValue = null;
                            else
                                oValue = oFloat.Value;
                        }
                        else if (oValue.GetType() == typeof(AlnoLix.Tree.DateTimeValue))
                        {
                            DateTimeValue oDateTime = (AlnoLix.Tree.DateTimeValue)oValue;
                            if (oDateTime.Null)
                                oValue = null;
                            else
                                oValue = oDateTime.Value;
                        }

                    }

                    // Null values are stored too, so every listed member gets an entry.
                    data.AddData(sc[i], oValue);
                }
                // False comes only from a null obj; otherwise the snapshot is appended.
                bRet = true;
                m_Objects.Add(data);
            }
            return bRet;
        }

        public bool AddReport(DataObjectBase obj, int level)
        {
            bool bRet = false;
            if (obj != null)
            {
                Type t = obj.GetType();
                ObjectData data = new ObjectData(t.FullName, obj.ObjectType(), level);
                Type _type = obj.GetType();
                // A fixed field list for reports replaces DataMembers here; values are stored
                // without unwrapping, so any wrapper struct stays boxed as it is.
                StringCollection sc = new StringCollection();
                sc.Add("ID");
                sc.Add("Name");
                sc.Add("Description");
                sc.Add("IDReportingParentFolder");
                sc.Add("IDReportingReportType");
                for (int i = 0; i < sc.Count; i++)
                {
                    FieldInfo fi = _type.GetField("m_" + sc[i], BindingFlags.Instance | BindingFlags.NonPublic);
                    object oValue = fi.GetValue(obj);
                    data.AddData(sc[i], oValue);                    
                }
                bRet = true;
                m_Objects.Add(data);
            }
            return bRet;
        }

        public List<ObjectData> Objects
        {
            get { return m_Objects; }
            set { m_Objects = value; }
        }
        public DataObjectBase GetObject(int index)
        {
            // Out-of-range or negative positions return null instead of throwing.
            if ((index >= 0) && (index < m_Objects.Count))
            {
                ObjectData dt = m_Objects[index];
                // CreateObject can return null; UpdateObjectData then does nothing and null is
                // returned.
                DataObjectBase obj = CreateObject(dt);
                UpdateObjectData(ref obj, dt);
                return obj;
            }
            return null;
        }
        private DataObjectBase CreateObject(AlnoLix.Replication.ObjectData data)
        {
            DataObjectBase ret = null;
            // ClassName is a FullName without an assembly name, so Type.GetType resolves it only
            // from the calling assembly or the core library.
            Type t = Type.GetType(data.ClassName);
            
            Type[] types = new Type[2];
            types[0] = typeof(AlnoLix.Tree.DataCollectionBase);
            types[1] = typeof(bool);            
            object[] objs = new object[2];
            objs[0] = null;
            objs[1] = true;
            
            // Needs a constructor taking (DataCollectionBase, bool), public or not; it is called
            // with a null collection and true. Without one the method returns null.
            ConstructorInfo ci = t.GetConstructor(BindingFlags.Public|BindingFlags.NonPublic | BindingFlags.Instance , null, types, null);

            if (ci != null)
                ret = (DataObjectBase)ci.Invoke(BindingFlags.Public|BindingFlags.NonPublic, null, objs, null);
                      
            return ret;
        }
        private void UpdateObjectData(ref DataObjectBase obj, AlnoLix.Replication.ObjectData data)
        {
            if (obj != null)
            {
                Type _type = obj.GetType();
                StringCollection sc = obj.DataMembers();
                for (int i = 0; i < sc.Count; i++)
                {
                    FieldInfo fi = _type.GetField("m_" + sc[i], BindingFlags.Instance | BindingFlags.NonPublic);
                    // The stored plain value is looked up by name; the field's current value
                    // decides how it is rewrapped.
                    object oValue = data.GetObject(sc[i]);
                    object oCurrentValue = fi.GetValue(obj);
                    // Only a non-null current value shows the wrapper type; when the current value
                    // is null, the stored value is assigned directly.
                    if (oCurrentValue != null)
                    {
                        // The casts below unbox, so the stored type must match exactly: an
                        // IntValue needs a boxed int, while Int64Value and LongValue need a boxed
                        // long. A null stored value gives a wrapper with Null set, e.g. an
                        // IntValue with Null true and Value 0.
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.IntValue))
                        {
                            IntValue oInt = new IntValue();
                            if (oValue == null)
                                oInt.SetNull();
                            else
                                oInt.Value = (int)oValue;
                            oValue = oInt;
                        }
                        // These are plain ifs, not else-ifs, but the current value's type does not
                        // change between them, so at most one branch rewraps.
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.Int64Value))
                        {
                            Int64Value oInt = new Int64Value();
                            if (oValue == null)
                                oInt.SetNull();
                            else
                                oInt.Value = (long)oValue;
                            oValue = oInt;
                        }
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.BoolValue))
                        {
                            BoolValue oBool = new BoolValue();
                            if (oValue == null)
                                oBool.SetNull();
                            else
                                oBool.Value = (bool)oValue;
                            oValue = oBool;
                        }
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.LongValue))
                        {
                            LongValue oLong = new LongValue();
                            if (oValue == null)
                                oLong.SetNull();
                            else
                                oLong.Value = (long)oValue;
                            oValue = oLong;
                        }
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.DoubleValue))
                        {
                            DoubleValue oShort = new DoubleValue();
                            if (oValue == null)
                                oShort.SetNull();
                            else
                                oShort.Value = (double)oValue;
                            oValue = oShort;
                        }
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.FloatValue))
                        {
                            FloatValue oFloat = new FloatValue();
                            if (oValue == null)
                                oFloat.SetNull();
                            else
                                oFloat.Value = (float)oValue;
                            oValue = oFloat;
                        }
                        if (oCurrentValue.GetType() == typeof(AlnoLix.Tree.DateTimeValue))
                        {
                            DateTimeValue oDateTime = new DateTimeValue();
                            if (oValue == null)
                                oDateTime.SetNull();
                            else
                                oDateTime.Value = (DateTime)oValue;
                            oValue = oDateTime;
                        }
                    }
                    // Sets the field on obj to either the rewrapped struct or the plain value.
                    fi.SetValue(obj, oValue);
                }
            }
        }

    }
}
