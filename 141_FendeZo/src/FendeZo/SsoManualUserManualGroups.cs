//
// WARNUNG: Diese Datei wird bei jedem Aufruf von Wizard >>.NET COM Interop Framework generieren<< neu
//          erzeugt und bestehende Anpassungen werden ohne Nachfrage ueberschrieben!!
// #########################################################################################################

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using QuateTo.Tools;



namespace FendeZo
{
    /// <summary>
    /// Klasse zur Aufnahme von <CODE>SsoManualUserManualGroup</CODE>-Objekten mit Addierfunktion.
    /// </summary>
    [ComVisible(true), Guid("e1eb54d9-6772-409a-b5ea-6d7832feb2ff"), Description("The collection object for data type SsoManualUserManualGroup"),
        ClassInterface(ClassInterfaceType.AutoDual)]  
    public class SsoManualUserManualGroups : DataCollectionBase
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        protected internal SsoManualUserManualGroups(DataObjectBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {

        }
        
        /// <summary>
        /// Runs CheckTimeStamp and OnAccess before wrapping an enumerator over m_Collection.Values,
        /// so every typed walk in this class, Item included, passes the same checks. Only the
        /// values are visited, in the order the underlying collection yields them.
        /// </summary>
        internal SsoManualUserManualGroupsEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoManualUserManualGroupsEnumerator(m_Collection.Values.GetEnumerator());
        }

       


        /// <summary>
        /// Liefert das Element mit dem Schlüssel <CODE>key</CODE>
        /// </summary>
        [Description("Returns a SsoManualUserManualGroup object by key. the function returns an exception if the key does not exist."),DispId(50000)]
        public SsoManualUserManualGroup ItemByGuid(string key)
        {
            // The string overload parses key with new Guid, so null or malformed text throws here.
            // That exception, like the not-found one below, reaches the caller wrapped in
            // COMTreeException.
            try
            {
                CheckTimeStamp();
                OnAccess();              
                object obj=m_Collection[new System.Guid(key)];
                // A lookup that yields null, such as a key that is not present, becomes
                // MemberDoesNotExistOrIsNotAccessibleException instead of a null return.
                if (obj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoManualUserManualGroup)obj;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }

        }
        /// <summary>
        /// Liefert das Element mit dem Schlüssel <CODE>key</CODE>
        /// </summary>
        internal SsoManualUserManualGroup ItemByGuid(System.Guid key)
        {
            // Same lookup for callers that already hold a Guid. It skips the parse step but
            // performs the same checks and the same wrapping.
            try
            {
                CheckTimeStamp();
                OnAccess();             
                object obj=m_Collection[key];
                if (obj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoManualUserManualGroup)obj;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }

        }

        /// <summary>
        /// Liefert ein Element an der Position<CODE>Index</CODE>
        /// </summary>
        [Description("Returns a SsoManualUserManualGroup object by numeric index. The function returns null if no SsoManualUserManualGroup object with the given index was found."),DispId(50001)]
        
        public SsoManualUserManualGroup Item(int Index)
        {
            try
            {
                // Positions count from zero: i starts at -1 and is incremented before the compare,
                // so Index 0 returns the first enumerated value and Index 2 the third.
                int i = -1;
                SsoManualUserManualGroup rObject = null;
                SsoManualUserManualGroupsEnumerator _enum = GetStrongEnumerator();
                while (_enum.MoveNext())
                {
                    ++i;
                    rObject = _enum.Current;

                    if (i == Index)
                    {
                        return rObject;
                    }
                }
                // Reached for a negative Index or for one at or beyond the number of values. Every
                // call walks the collection linearly from the start.
                return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
      

        /// <summary>
        /// Liefert Sammlung mit den gelöschten Objekten zurück. Ein CheckIn löscht diese endgültig.
        /// </summary>
        [DispId(50005),Description("Returns the deleted SsoManualUserManualGroups which were moved to the trashcan. A checkin empties the trashcan.")]
        public SsoManualUserManualGroups Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The result is a separate read-only collection with no parent, marked as trash
                // and given this collection's Root.
                SsoManualUserManualGroups trashs = new SsoManualUserManualGroups(null, true);
                trashs.m_isTrash = true;
                trashs.SetRoot(this.Root);
                foreach (System.Collections.DictionaryEntry kv in m_trashcan)
                {

                    SsoManualUserManualGroup obj = (SsoManualUserManualGroup)kv.Value;
                    // Entries of m_trashcan whose value is null are skipped. The others are keyed
                    // by their Identification in the new collection.
                    if (obj != null)
                        trashs.m_Collection.Add(obj.Identification(), obj);
                }

                // The server is asked only when nothing was cached locally. Whatever Refresh(true)
                // loads is written back into m_trashcan, so a later call finds it without another
                // fetch.
                if (trashs.Count == 0)
                {
                    try
                    {
                        // Daten vom Server holen
                        trashs.Refresh(true);
                        // in den Papierkorb verschieben.
                        foreach (DataObjectBase obj in trashs)
                            m_trashcan[obj.Identification()] = obj;
                    }
                    catch (Exception ex)
                    {
                        // A failed fetch is logged and not rethrown, so the method goes on with
                        // whatever the trash collection holds.
                        LOG.WriteError(ex);
                    }
                }
                // An empty trash yields null rather than an empty collection.
                if (trashs.Count > 0)
                    return trashs;
                else
                    return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Liefert den Typnamen des Objektes
        /// </summary>
		
		[ComVisible(false)]

        public override string ObjectType()
        {
            // This name is passed to the not-found and read-only exceptions raised in this class.
            return "SsoManualUserManualGroup";
        }

        internal override string IdentificationColumn()
        {
            // CreateMember reads each member's Guid from the column named here.
            return "ID";
        }

        /// <summary>
        /// This override and the next two only return fixed true values; nothing in this file reads
        /// them.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return true;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }
        internal override  bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// Add compares the runtime type of this parent to decide which back-reference the new
        /// member gets.
        /// </summary>
        internal DataObjectBase Parent
        {
            get 
            { 
                return m_Parent;
            }
        }

        /// <summary>
        /// Erzeugt ein neues Objekt im Memory. Das Objekt wird nicht in die Collection aufgenommen.
        /// </summary>
        /// <param name="dr">Zeile in der DataTable</param>
		
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The key column is read as text and parsed, so a missing column or a value that is
            // not a Guid throws before the factory is called.
            System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
            SsoManualUserManualGroup obj = Root.Factory.CreateSsoManualUserManualGroup(id, this, IsReadOnly);

            
            // Row data is applied only to an object that is invalid or not checked out, so a
            // checked-out object keeps its local state instead of being overwritten by the row.
            if (obj != null)
            {
                // beim Laden der Collection wird nie die Sicht IS geladen,
                // da hier bereits bMustRefresh==false gesetzt wird.
                if (obj.IsValid == false || !obj.IsCheckedout)
                    obj.Refresh(dr);
            }
            
            // Auch den Status Checked-in setzen
            try
            {
                // StampStatus is converted to int and cast to EObjectStatus. If this throws, for
                // example on DBNull or a missing column, the empty catch skips both InitStatus and
                // PostInitialize, and the object is still returned.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(status, false);
                // AfterAdd nicht aufrufen.
                obj.PostInitialize();
            }
            catch (Exception)
            {
            }
            
            return obj;
        }

        /// <summary>
        /// Neues Element im Memory anlegen und der Liste hinzufügen
        /// </summary>
        [DispId(50010),Description("Create a new SsoManualUserManualGroup object and add it to the collection")]
        
        public SsoManualUserManualGroup Add()
        {
            try
            {
                // Unlike the lookups, Add calls OnAccess but not CheckTimeStamp.
                OnAccess();
                SsoManualUserManualGroup newObj = null;
                // prüfe ob eine neues Objekt angelegt werden kann (z.B. ReadOnly)
                if (!IsReadOnly)
                {
                    // eine neue ID ermitteln

                    System.Guid newId = System.Guid.NewGuid();
                    
                    

                    // ein neues Memberobjekt erzeugen
                    newObj = Root.Factory.CreateSsoManualUserManualGroup(newId, this, IsReadOnly);

                    // If the factory returns null, nothing is initialised or added and null goes
                    // back to the caller. Otherwise InitStatus gets Inserted with true, whereas
                    // members built from rows in CreateMember get false.
                    if (newObj != null)
                    {
                        // Status des neuen Objektes wird auf New gesetzt.
                        newObj.InitStatus(EObjectStatus.Inserted, true);
                        // This is an exact type comparison, not an is test, so a parent of a
                        // derived type matches neither branch. The two checks run independently,
                        // and a parent of any other type leaves both references unset.
                        if (m_Parent.GetType() == typeof(SsoManualUser))
                            newObj.SsoManualUser = (SsoManualUser)(object)m_Parent;
                        if (m_Parent.GetType() == typeof(SsoManualGroup))
                            newObj.SsoManualGroup = (SsoManualGroup)(object)m_Parent;
                        #region Ereignis PostInitialize 
                        // PostInitialize runs after the status and parent link are set and before
                        // AddMemberToCollection, so it sees the object fully set up but not yet in
                        // the collection.
                        newObj.PostInitialize();
                        #endregion
                        // das neue Objekt der Collection hinzufügen
                        AddMemberToCollection(newObj);
                    }
                }
                else
                {
                    // A read-only collection never creates objects; this exception is wrapped by
                    // the catch below like any other failure.
                    throw new CollectionIsReadOnlyException(ObjectType());
                }
                return newObj;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }



        /// <summary>
        /// Typed wrapper over a plain IEnumerator. Current casts each value, so a value of another
        /// type would throw InvalidCastException. MoveNext and Reset simply delegate.
        /// </summary>
        internal class SsoManualUserManualGroupsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public SsoManualUserManualGroupsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoManualUserManualGroup Current
            {
                get
                {
                    object myObject = baseEnumerator.Current;
                    return (SsoManualUserManualGroup)myObject;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
