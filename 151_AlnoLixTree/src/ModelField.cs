using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Diese Klasse stellt einen ModelField-Datensatz da.
    /// Die Klasse enthällt Funktionen, um Meta-Daten in der Datenbank zu speichern, 
    /// Daten zu prüfen und zu löschen udn abzurufen.
    /// <para>Die Klasse enthällt Klassenmember und ihre Eigenschaften. wie Name, ID, Beschreibung, IstRootObjekt, .. etc..</para>
    /// <para>Die Klasse enthällt die Parentcollection (<see cref="ModelFields"/>).</para>
    /// </summary>
    [Serializable()]
    public class ModelField : DataObjectBase
    {
        #region object constants
        internal const string CLASSNAME = "ModelField";
        internal const string OBJECT_TYPE = "ModelField";
        internal const bool OBJECTGROUP_SSO = false;
        #endregion

        #region member constants
        // membernames/-identifiers
        internal const string MEMBER_ID = "ID"; //Pk
        /// <summary>
        /// These strings are both the DataRow column names and the property names returned by the
        /// Property_ accessors; renaming one breaks the row binding.
        /// </summary>
        internal const string MEMBER_IDTABLE = "IDTable"; //Fk
        internal const string MEMBER_IDDATATYPE = "IDDataType"; //fk
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ALLOWNULL = "AllowNull";
        internal const string MEMBER_MANDATORY = "Mandatory";
        internal const string MEMBER_DEFAULTVALUE = "DefaultValue";
        internal const string MEMBER_WIDTH = "Width";
        internal const string MEMBER_PRECISION = "Precision";



        //property names
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_IDTable
        {
            get
            {
                return MEMBER_IDTABLE;
            }
        }

        public static string Property_IDDataType
        {
            get
            {
                return MEMBER_IDDATATYPE;
            }
        }
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }
        public static string Property_AllowNull
        {
            get
            {
                return MEMBER_ALLOWNULL;
            }
        }
        public static string Property_Mandatory
        {
            get
            {
                return MEMBER_MANDATORY;
            }
        }
        public static string Property_DefaultValue
        {
            get
            {
                return MEMBER_DEFAULTVALUE;
            }
        }
        public static string Property_Width
        {
            get
            {
                return MEMBER_WIDTH;
            }
        }
        public static string Property_Precision
        {
            get
            {
                return MEMBER_PRECISION;
            }
        }

        // memberlist
        internal override StringCollection DataMembers()
        {
            // Member names used for reading and writing; UpdateMember must fill the same set.
            return new StringCollection()
            {
                    MEMBER_ID,
                    MEMBER_IDTABLE,
                    MEMBER_IDDATATYPE,
                    MEMBER_NAME,
                    MEMBER_DESCRIPTION,
                    MEMBER_ALLOWNULL,
                    MEMBER_MANDATORY,
                    MEMBER_DEFAULTVALUE,
                    MEMBER_WIDTH,
                    MEMBER_PRECISION
            };
        }
        #endregion

        #region fields
        Guid m_ID;
        Guid m_IDTable;
        Guid m_IDDataType;
        /// <summary>
        /// Name and DefaultValue start empty, not null; Clear restores that.
        /// </summary>
        string m_Name = string.Empty;
        string m_Description;
        bool m_AllowNull;
        bool m_Mandatory;
        string m_DefaultValue = string.Empty;
        int m_Width;
        int m_Precision;
        #endregion

        #region static members


        #endregion

        #region constructor/destructor

        /// <summary>
        /// Konstruktor für die Klasse <see cref="ModelField"/>,
        /// mit einem Parent-Objekt und einer Readonly-Angabe.
        /// Initialisiert die Bezieung zum Parent-Objekt
        /// </summary>
        /// <param name="Parent">Parent-Objekt dieses Models</param>
        /// <param name="ReadOnly"><c>true</c> wenn das Model nur zum Lesen geöffnet werden soll, sont <c>false</c>.</param>
        protected internal ModelField(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region identification
        /// <summary>
        /// Methode um die ID des <see cref="ModelField"/>-Objektes abzufragen.
        /// </summary>
        /// <returns>ID des <see cref="ModelField"/>-Objektes</returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Methode um die ID des <see cref="ModelField"/>-Objektes zu setzen.
        /// </summary>
        /// <param name="ID">ID des <see cref="ModelField"/>-Objektes</param>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        /// <summary>
        /// Methode um den Namen des <see cref="ModelField"/>-Objektes als die PK-Spalte.
        /// </summary>
        /// <returns>Name des <see cref="ModelField"/>-Objektes</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }


        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Always true for this type.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Methode um den Namen des <see cref="ModelField"/>-Objektes abzufragen.
        /// </summary>
        /// <returns>Name des <see cref="ModelField"/>-Objektes</returns>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        #endregion

        #region object locating
        /// <summary>
        /// Methode um den Typ des <see cref="ModelField"/>-Objektes abzugfragen.
        /// </summary>
        /// <returns>Typ des <see cref="ModelField"/>-Objektes</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Statische Methode um den Typ des <see cref="ModelField"/>-Objektes abzufragen.
        /// </summary>
        /// <returns>Typ des <see cref="ModelField"/>-Objektes</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion

        #region methods
        // handle childcollectionobject membervalues
        /// <summary>
        /// Diese Methode aktualisiert die gebundenen Collectionsobjekte,
        /// wenn  dieses ein neues Objekt und die Objekte-ID leer ist bzw NULL,
        /// wird sie mit einer neuen ID gefüllt.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Methode zur Feststellung ob sich der Name des <see cref="ModelField"/>-Objektes vom Original unterscheidet
        /// </summary>
        /// <returns>True, wenn der Name des <see cref="ModelField"/>-Objektes verändert wurde</returns>
        protected override bool MakeNameUnique()
        {
            // Always false; names are not made unique for fields.
            return false;
        }

        #endregion

        #region subclass access
        #endregion

        #region serialization methods
        /// <summary>
        /// Überschreibt die Methode Clear der Basisklasse,
        /// parameterlose Methode alle Felder mit Initialwerten zu belegen.
        /// Wird von allen Konstruktoren der Klasse aufgerufen.
        /// </summary>
        protected internal override void Clear()
        {

            // Base state is reset first, then every field except m_ID, so the identity survives
            // Clear.
            base.Clear();

            m_IDTable = Guid.Empty;
            m_IDDataType = Guid.Empty;
            m_Name = string.Empty;
            m_Description = null;
            m_AllowNull = false;
            m_Mandatory = false;
            m_DefaultValue = string.Empty;
            m_Width = 0;
            m_Precision = 0;
        }
        /// <summary>
        /// Überschriebener Methode von <see cref="IMember"/><c>ISerializable</c> <c> / OnSerializable</c> <c>/OnRead</c>
        /// wird aufgerufen wenn sich der State des <see cref="IMember"/>-Wertes
        /// von Leer nach Geladen ändert.  Ermöglicht das Nachladen von Teilwerten bzw XMLCollections
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // No lazy loading: every value is read in RefreshMember.
            return false;
        }

        /// <summary>
        /// Methode zum setzen der Datenwerte der Klasse <see cref="ModelField"/><c>ReferesToColumn</c> Name.
        /// Aufgerufen beim Refresh und ndwere nicht XMLCollection
        /// verknüpften Membern
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        internal override void RefreshMember(DataRow dr)
        {
            // coolumn/member binding
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Guid columns are passed as strings to DWConvertion.ToGuid.
            m_IDTable = DWConvertion.ToGuid(dr[MEMBER_IDTABLE].ToString());
            m_IDDataType = DWConvertion.ToGuid(dr[MEMBER_IDDATATYPE].ToString());
            // Name and DefaultValue are cast directly, so a NULL in either column throws
            // InvalidCastException.
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            // Width and Precision go through Convert.ToInt32, which throws on DBNull.
            m_AllowNull = DWConvertion.ToBoolean(dr[MEMBER_ALLOWNULL]);
            m_Mandatory = DWConvertion.ToBoolean(dr[MEMBER_MANDATORY]);
            m_DefaultValue = (string)dr[MEMBER_DEFAULTVALUE];
            m_Width = Convert.ToInt32(dr[MEMBER_WIDTH]);
            m_Precision = Convert.ToInt32(dr[MEMBER_PRECISION]);

        }

        /// <summary>
        /// Methode zum setzen der Datenwerte der Klasse <see cref="ModelField"/><c>ReferesToColumn</c> Name.
        /// Aufgerufen vor dem Update, Insert oder Delete.
        /// </summary>
        /// <param name="dt"><see cref="DataTable"/></param>
        /// <param name="arr"><see cref="Array"/> Objekte</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value lands in the slot of the column with the same name; IndexOf returns -1
            // for a missing column, which makes the assignment throw.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDTABLE)] = m_IDTable;
            arr[dt.Columns.IndexOf(MEMBER_IDDATATYPE)] = m_IDDataType;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // A null Description is written as null into the array.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ALLOWNULL)] = m_AllowNull;
            arr[dt.Columns.IndexOf(MEMBER_MANDATORY)] = m_Mandatory;
            arr[dt.Columns.IndexOf(MEMBER_DEFAULTVALUE)] = m_DefaultValue;
            arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = m_Width;
            arr[dt.Columns.IndexOf(MEMBER_PRECISION)] = m_Precision;
        }

        /// <summary>
        /// Wird nach dem Update,Insert,Delete aufgerufen
        /// </summary>
        protected override void UpdateMemberFinished()
        {

        }

        /// <summary>
        /// Methode zum Laden der nicht geladenen, sondern zurückgestellten Daten
        /// wird aufgerufen wenn der Lesezugriff reflektierend auf eine Eigenschaft des Objektes ist
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        /// <param name="refresh">Wenn Objekt neu geladen wird: <c>true</c> sonst <c>false</c></param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // Empty: nothing is loaded lazily.
            if (IsValid) { }
        }

        /// <summary>
        /// Eigene Implementation des Freigebens nicht geänderter Daten
        /// Wird um zurückgestellte Objekteigenschaften, wie BinaryData oder andere Datenfelder zu refreshen.
        /// </summary>
        /// <param name="recursive">Rekursiver Aufruf über submember Collections: <c>true</c> sonst <c>false</c></param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        #endregion

        #region child access
        /// <summary>
        /// Speichert das <see cref="ModelField"/>-Objekt, wenn es gültig und ausgecheckt oder neu ist.
        /// </summary>
        /// <param name="recursive">Rekursiver Aufruf über submember Collections: <c>true</c> sonst <c>false</c></param>
        /// <param name="throwException">Fehler als Exception weitergeben: <c>true</c> sonst <c>false</c></param>
        /// <returns><c>false</c>, wenn das Speichern fehlgeschlagen ist, sonst <c>true</c></returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Invalid objects, or those neither checked out nor new, are skipped and still report
            // success.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion

        #region checks
        #endregion

        #region member access
        ///<summary>
        /// Liefert die ID des <see cref="ModelField"/>-Objektes.
        ///Member <c>ID</c> vom Typ <c>Guid</c>.
        ///</summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Liefert die Elternkollektion des <see cref="ModelField"/>-Objektes.
        /// </summary>
        public ModelFields Parent
        {
            get
            {
                OnAccess();
                return (ModelFields)m_Parent;
            }
        }

        /// <summary>
        /// Liefert die Änderungs-Tabelle des <see cref="ModelField"/>-Objektes abzufragen.
        /// </summary>
        /// <returns>ModelFieldHistory</returns>
        public ModelFieldHistories History
        {
            get
            {
                // Each read builds a new histories object through the factory; cache the result
                // rather than reading repeatedly.
                ModelFieldHistories _ModelFieldHistories = Root().Factory.CreateModelFieldHistories(this.Root(), this);
                return _ModelFieldHistories;
            }
        }

        #region ModelTable
        ///<summary>
        /// Die Eigenschaft IDTable in der Eltern Tabelle
        ///Member <c>IDTable</c> vom Typ <c>Guid</c>. Bezieht sich auf die Id des Model-Objektes
        ///</summary>
        public System.Guid IDTable
        {
            get
            {
                OnAccess();
                return m_IDTable;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    m_IDTable = value;
                    SetChanged();
                };
            }
        }

        public ModelTable Table
        {
            get
            {
                // Like the other getters this one calls OnAccess first.
                OnAccess();
                if (m_IDTable != Guid.Empty)
                {
                    // Uses the cached ModelTable when present; otherwise loads it with a query on
                    // its upper-case ID.
                    ITreeBase tmpObj = Root().Cache.GetObject(m_IDTable);
                    if (tmpObj is ModelTable)
                    {
                        return ((ModelTable)tmpObj);
                    }
                    else
                    {
                        ModelTables tmpTable = Root().Factory.CreateModelTables(null, IsReadOnly);
                        tmpTable.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDTable.ToString().ToUpper() + "'");
                        // Returns whatever the collection yields for that ID if no row matched.
                        return tmpTable[m_IDTable];
                    }
                }
                else //Emptyreferenz
                {
                    return null;
                }

            }

        }

        #endregion ModelTable
        #region DataType

        public Guid DataTypeID
        {
            get
            {
                return m_IDDataType;
            }

            // Writes the ID directly, without CanChange or SetChanged, so the change is not
            // flagged.
            internal set
            {
                m_IDDataType = value;
            }
        }

        ///<summary>
        /// Die Eigenschaft IDDataType in der Eltern Tabelle
        ///Member <c>IDDataType</c> vom Typ <c>Guid</c>. Bezieht sich auf die Id des Model-Objektes
        ///</summary>
        public DatabaseProviderDataType DataType
        {
            get
            {
                OnAccess();
                // An empty data-type ID throws EmptyMemberPropertyException instead of returning
                // null.
                if (m_IDDataType != Guid.Empty)
                {
                    ITreeBase tmpObj = Root().Cache.GetObject(m_IDDataType);
                    if (tmpObj is DatabaseProviderDataType)
                    {
                        return ((DatabaseProviderDataType)tmpObj);
                    }
                    else
                    {
                        // On a cache miss, loads the data type by a filter on its upper-case ID.
                        DatabaseProviderDataTypes tmpTable = Root().Factory.CreateDatabaseProviderDataTypes(null, IsReadOnly);
                        tmpTable.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDataType.ToString().ToUpper() + "'");
                        return tmpTable[m_IDDataType];
                    }
                }
                else //Emptyreferenz
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DataType");
                }
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    // A null value throws DWCoreEmptyArgumentException.
                    if (value is DatabaseProviderDataType)
                    {
                        // The data type must belong to the same Root; otherwise both CosIDs are
                        // reported in the exception.
                        if (Root() == value.Root())
                        {
                            m_IDDataType = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("DataType");
                    }

                    // Runs only after a valid ID was stored, since both failure paths throw first.
                    SetChanged();
                };
            }
        }

        #endregion DataType
        ///<summary>
        /// Die Eigenschaft <c>Name</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Name.
        ///Member <c>Name</c> vom Typ <c>string</c>.
        ///</summary>
        public string Name
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_Name;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    // No validation: null or empty names are accepted as given.
                    m_Name = value;
                    SetChanged();
                };
            }

        }
        ///<summary>
        /// Die Eigenschaft <c>Description</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Description.
        ///Member <c>Description</c> vom Typ <c>string</c>.
        ///</summary>
        public string Description
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_Description;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                };
            }
        }

        ///<summary>
        /// Die Eigenschaft <c>AllowNull</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Reanktion.
        ///Member <c>AllowNull</c> vom Typ <c>bool</c>.
        ///</summary>
        public bool AllowNull
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_AllowNull;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    m_AllowNull = value;
                    SetChanged();
                };
            }
        }

        ///<summary>
        /// Die Eigenschaft <c>Mandatory</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Reanktion.
        ///Member <c>Mandatory</c> vom Typ <c>bool</c>.
        ///</summary>
        public bool Mandatory
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_Mandatory;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    m_Mandatory = value;
                    SetChanged();
                };
            }
        }


        ///<summary>
        /// Die Eigenschaft <c>DefaultValue</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Deafult.
        ///Member <c>DefaultValue</c> vom Typ <c>string</c>.
        ///</summary>
        public string DefaultValue
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_DefaultValue;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    // Accepts null, though the field starts as an empty string after Clear.
                    m_DefaultValue = value;
                    SetChanged();
                };
            }
        }

        ///<summary>
        /// Die Eigenschaft <c>Width</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Re-Hierarchie.
        ///Member <c>Width</c> vom Typ <c>int</c>.
        ///</summary>
        public int Width
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_Width;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    // Width and Precision accept any int, including zero or negatives; no range is
                    // checked here.
                    m_Width = value;
                    SetChanged();
                };
            }
        }

        ///<summary>
        /// Die Eigenschaft <c>Precision</c> des <see cref="ModelField"/>-Objektes.
        /// referenziert auf <c>DataMember</c> Re-Hierarchie.
        ///Member <c>Precision</c> vom Typ <c>int</c>.
        ///</summary>
        public int Precision
        {
            get
            {
                OnAccess();
                //Method follows getter mode rules
                return m_Precision;
            }
            set
            {
                // if setter mode is true then OnAccess is fired
                // es kann dabei aber auf den explicit memBER access by using "m_member" ECHTGRIFFiNNAMEN"
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                //wenn die Eigenschaft verändert werden darf dann 
                if (CanChange(true))
                {
                    m_Precision = value;
                    SetChanged();
                };
            }
        }
        #endregion
    }
}
