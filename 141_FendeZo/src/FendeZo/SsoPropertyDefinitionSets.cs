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
    /// Klasse zur Aufnahme von <CODE>SsoPropertyDefinitionSet</CODE>-Objekten mit Addierfunktion.
    /// </summary>
    [ComVisible(true), Guid("cd2a900a-d926-4c9c-8f7d-c267983b9572"),   
    ClassInterface(ClassInterfaceType.AutoDual),
    Description("The collection object for data type SsoPropertyDefinitionSet")]
       
    public class SsoPropertyDefinitionSets : DataCollectionBase
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        protected internal SsoPropertyDefinitionSets(DataObjectBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {

        }
        
        /// <summary>
        /// Performs CheckTimeStamp and OnAccess, then wraps an enumerator over the stored values
        /// only. Item, Name and, through Name, ItemByName and ContainsName all walk the collection
        /// through here.
        /// </summary>
        internal SsoPropertyDefinitionSetsEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoPropertyDefinitionSetsEnumerator(m_Collection.Values.GetEnumerator());
        }

       


        /// <summary>
        /// Liefert das Element mit dem Schlüssel <CODE>key</CODE>
        /// </summary>
        [Description("Returns a SsoPropertyDefinitionSet object by key. the function returns an exception if the key does not exist."),DispId(50000)]
        public SsoPropertyDefinitionSet ItemByGuid(string key)
        {
            // new Guid(key) throws for null or badly formed text. The catch below turns that
            // failure, like the not-found case, into a COMTreeException.
            try
            {
                CheckTimeStamp();
                OnAccess();              
                object obj=m_Collection[new System.Guid(key)];
                // A missing entry arrives as null and is reported as
                // MemberDoesNotExistOrIsNotAccessibleException carrying the type name and the key
                // text.
                if (obj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoPropertyDefinitionSet)obj;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }

        }
        /// <summary>
        /// Liefert das Element mit dem Schlüssel <CODE>key</CODE>
        /// </summary>
        internal SsoPropertyDefinitionSet ItemByGuid(System.Guid key)
        {
            // Internal variant taking a ready Guid. The checks, lookup and wrapping match the
            // string overload, minus the parse.
            try
            {
                CheckTimeStamp();
                OnAccess();             
                object obj=m_Collection[key];
                if (obj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (SsoPropertyDefinitionSet)obj;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }

        }

        /// <summary>
        /// Liefert ein Element an der Position<CODE>Index</CODE>
        /// </summary>
        [Description("Returns a SsoPropertyDefinitionSet object by numeric index. The function returns null if no SsoPropertyDefinitionSet object with the given index was found."),DispId(50001)]
        
        public SsoPropertyDefinitionSet Item(int Index)
        {
            try
            {
                // i begins at -1 and is raised before each compare, so the first value enumerated
                // sits at Index 0. For example, Index 1 returns the second.
                int i = -1;
                SsoPropertyDefinitionSet rObject = null;
                SsoPropertyDefinitionSetsEnumerator _enum = GetStrongEnumerator();
                while (_enum.MoveNext())
                {
                    ++i;
                    rObject = _enum.Current;

                    if (i == Index)
                    {
                        return rObject;
                    }
                }
                // Negative indexes and indexes past the last value end here with null; no
                // exception is raised for them.
                return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        /// <summary>
        /// Liefert ein Element mit dem Namen <CODE>memberName</CODE>
        /// </summary>
        [Description("Returns a SsoPropertyDefinitionSet by name. Returns an exception if no SsoPropertyDefinitionSet object with name memberName was found."),DispId(50002)]
        
        public SsoPropertyDefinitionSet ItemByName(string memberName)
        {
            try
            {
                // CheckTimeStamp and OnAccess run here and again inside Name through
                // GetStrongEnumerator, so one call performs each check twice.
                CheckTimeStamp();
                OnAccess();
                SsoPropertyDefinitionSet member=Name(memberName);
                // When nothing matches, including a null memberName,
                // MemberDoesNotExistOrIsNotAccessibleException is raised and then wrapped by the
                // catch.
                if (member == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return member;
           }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }
        /// <summary>
        /// Prüft ob das Objekt mit dem Namen <CODE>name</CODE> enthalten ist.
        /// </summary>
        [Description("Tests if the member with the name is contained in this collection."),DispId(50003)]
		
        public bool ContainsName(string name)
        {
            // Follows Name's rules, so a null name yields false. It has no try block, so a failure
            // from the checks inside GetStrongEnumerator reaches the caller unwrapped.
            return Name(name) != null;
        }

        

        /// <summary>
        /// Case-insensitive linear search that compares ToUpper forms under the current culture, so
        /// "abc" finds a member named "ABC". A null argument returns null at once, members with a
        /// null Name are skipped, and the first match in enumeration order wins.
        /// </summary>
        private SsoPropertyDefinitionSet Name(string membername)
        {
            if (membername == null)
                return null;
            SsoPropertyDefinitionSet rObject = null;
            SsoPropertyDefinitionSetsEnumerator _enum = GetStrongEnumerator();
            while (_enum.MoveNext())
            {
                rObject = _enum.Current;
                if ((rObject != null) && (rObject.Name != null) && (rObject.Name.ToUpper().Equals(membername.ToUpper())))
                    return rObject;
            }
            return null;
        }



        /// <summary>
        /// Liefert Sammlung mit den gelöschten Objekten zurück. Ein CheckIn löscht diese endgültig.
        /// </summary>
        [DispId(50005),Description("Returns the deleted SsoPropertyDefinitionSets which were moved to the trashcan. A checkin empties the trashcan.")]
        public SsoPropertyDefinitionSets Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // Builds a stand-alone read-only collection without a parent, flagged as trash and
                // bound to this collection's Root.
                SsoPropertyDefinitionSets trashs = new SsoPropertyDefinitionSets(null, true);
                trashs.m_isTrash = true;
                trashs.SetRoot(this.Root);
                foreach (System.Collections.DictionaryEntry kv in m_trashcan)
                {

                    SsoPropertyDefinitionSet obj = (SsoPropertyDefinitionSet)kv.Value;
                    // Null values in m_trashcan are left out. Each other entry is added under its
                    // Identification.
                    if (obj != null)
                        trashs.m_Collection.Add(obj.Identification(), obj);
                }

                // A server fetch happens only when the local trash is empty, and its results are
                // stored back in m_trashcan for later calls.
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
                        // Errors from the fetch are written to the log and swallowed, and the
                        // method continues with the collection's current content.
                        LOG.WriteError(ex);
                    }
                }
                // Callers receive null, not an empty collection, when no deleted objects exist.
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
            // Used as the type name in the not-found and read-only exceptions thrown by this
            // class.
            return "SsoPropertyDefinitionSet";
        }

        internal override string IdentificationColumn()
        {
            // Names the column from which CreateMember parses each member's Guid.
            return "ID";
        }

        /// <summary>
        /// This override and the two after it return constant true values; this file does not read
        /// them itself.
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
        /// Erzeugt ein neues Objekt im Memory. Das Objekt wird nicht in die Collection aufgenommen.
        /// </summary>
        /// <param name="dr">Zeile in der DataTable</param>
		
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // Reading the ID column as text and parsing it means a missing column or a non-Guid
            // value throws before any object is created.
            System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
            SsoPropertyDefinitionSet obj = Root.Factory.CreateSsoPropertyDefinitionSet(id, this, IsReadOnly);
            
            // Only objects that are invalid or not checked out take values from the row, so a
            // checked-out object is not overwritten.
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
                // The StampStatus value is converted to int and cast to EObjectStatus. Any
                // exception here, such as for DBNull, skips InitStatus and PostInitialize through
                // the empty catch, and the object is returned anyway.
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
        [DispId(50010),Description("Create a new SsoPropertyDefinitionSet object and add it to the collection")]
        
        public SsoPropertyDefinitionSet Add()
        {
            try
            {
                // Add calls OnAccess only; CheckTimeStamp is not called on this path.
                OnAccess();
                SsoPropertyDefinitionSet newObj = null;
                // prüfe ob eine neues Objekt angelegt werden kann (z.B. ReadOnly)
                if (!IsReadOnly)
                {
                    // eine neue ID ermitteln

                    System.Guid newId = System.Guid.NewGuid();
                    
                    

                    // ein neues Memberobjekt erzeugen
                    newObj = Root.Factory.CreateSsoPropertyDefinitionSet(newId, this, IsReadOnly);

                    // When the factory returns null, the method returns null without touching the
                    // collection. Otherwise no parent back-reference is set: the object is marked
                    // Inserted, PostInitialize runs, and then it is added, in that order.
                    if (newObj != null)
                    {
                        // Status des neuen Objektes wird auf New gesetzt.
                        newObj.InitStatus(EObjectStatus.Inserted, true);
                        #region Ereignis PostInitialize 
                        newObj.PostInitialize();
                        #endregion
                        // das neue Objekt der Collection hinzufügen
                        AddMemberToCollection(newObj);
                    }
                }
                else
                {
                    // A read-only collection refuses creation; this exception is then wrapped in
                    // COMTreeException by the catch.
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
        /// Minimal typed enumerator: MoveNext and Reset pass through, and Current casts the
        /// underlying value, throwing InvalidCastException for any value that is not an
        /// SsoPropertyDefinitionSet.
        /// </summary>
        internal class SsoPropertyDefinitionSetsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public SsoPropertyDefinitionSetsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoPropertyDefinitionSet Current
            {
                get
                {
                    object myObject = baseEnumerator.Current;
                    return (SsoPropertyDefinitionSet)myObject;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
