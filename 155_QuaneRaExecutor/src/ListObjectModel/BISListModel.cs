/*
 * Holds the settings of a list definition tied to an alias and an export service, and converts it
 * to and from XML with the standard XmlSerializer under a root element named BISList. Several
 * properties create a default the first time they are read, so a fresh model reports a page size
 * and row limit of "-1" and both flags as false. Columns, Sorting and Parameters stay null until
 * assigned. Serialize writes the model to a string, the internal static Deserialize rebuilds one
 * from an XML reader, and both wrap any failure in an InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// XmlRoot makes the root element BISList instead of the class name, so Serialize output and
    /// the XML given to Deserialize both use that element name.
    /// </summary>
    [XmlRoot("BISList")]
    public class BISListModel : ListModel
    {
        #region Property Fields

        private TypedString aliasUName;
        private TypedString serviceUName;

        private TypedString pageSize;
        private TypedBool rowNumberAsIndex;
        private TypedBool showColumnNames;
        private TypedString rowLimit;

        private ListModelColumns columns;
        private ListModelParameters parameters;
        private BISListModelSorting sorting;
        #endregion

        #region Constructor

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor and calls it when
        /// deserializing, so values read from the XML are applied after Version has been set to
        /// "2".
        /// </summary>
        public BISListModel()
        {
            this.Version = "2";
        }

        #endregion

        #region Properties

        [ListProperty(ListPropertyValueType.Alias)]        
        public TypedString Alias
        {
            // Creates an empty TypedString on first read and keeps it, so callers never get null
            // and later reads return the same instance.
            get
            {
                if (this.aliasUName == null)
                {
                    this.aliasUName = new TypedString();
                }

                return this.aliasUName;
            }
            set { this.aliasUName = value; }
        }

        [ListProperty(ListPropertyValueType.ExportService)]        
        public TypedString ExportService
        {
            get
            {
                if (this.serviceUName == null)
                {
                    this.serviceUName = new TypedString();                   
                }

                return this.serviceUName;
            }
            set { this.serviceUName = value; }
        }

        [ListProperty(ListPropertyValueType.Generic)]        
        public TypedString PageSize
        {
            get
            {
                // "-1" is the page size when nothing was set. XmlSerializer reads public
                // properties while serializing, so this default is created and written out even if
                // no caller touched PageSize.
                if (this.pageSize == null)
                {
                    this.pageSize = new TypedString("-1");

                }

                return this.pageSize;
            }
            set { this.pageSize = value; }

        }

        [ListProperty(ListPropertyValueType.Generic)]        
        public ListModelColumns Columns
        {
            // Unlike the defaulted properties, Columns, Sorting and Parameters have no fallback
            // and return null until assigned.
            get { return columns; }
            set { columns = value; }
        }


        [ListProperty(ListPropertyValueType.Generic)]        
        public BISListModelSorting Sorting
        {
            get { return sorting; }
            set { sorting = value; }
        }


        [ListProperty(ListPropertyValueType.Generic)]        
        public ListModelParameters Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
        [ListProperty(ListPropertyValueType.Generic)]        
        public TypedBool ShowColumnNames
        {
            get 
            {
                if (this.showColumnNames == null)
                {
                    // A model that never set this flag reads and serializes it as false. The same
                    // holds for RowNumberAsIndex below.
                    this.showColumnNames = new TypedBool(false);
                }

                return this.showColumnNames; 
            }
            set { this.showColumnNames = value;  }
        }

        [ListProperty(ListPropertyValueType.Generic)]        
        public TypedBool RowNumberAsIndex
        {
            get
            {
                if (this.rowNumberAsIndex == null)
                {
                    this.rowNumberAsIndex = new TypedBool(false);
                }

                return this.rowNumberAsIndex;
            }
            set { this.rowNumberAsIndex = value; }
        }

        [ListProperty(ListPropertyValueType.Generic)]        
        public TypedString RowLimit
        {
            get
            {
                if (this.rowLimit == null)
                {
                    this.rowLimit = new TypedString("-1");
                }

                return this.rowLimit;
            }
            set { this.rowLimit = value; }
        }


        #endregion

        #region Public Methods
        public override String Serialize()
        {
            // A new serializer is built on each call. Any exception is rethrown wrapped, with the
            // original kept as InnerException, and the buffered XML text is returned only on
            // success.
            TextWriter StrWriter = new StringWriter();

            try
            {
                XmlSerializer ListSerializer = new XmlSerializer(typeof(BISListModel));
                ListSerializer.Serialize(StrWriter, this);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("BIS list serialization failed.", e);
            }

            return StrWriter.ToString();
        }
        #endregion
        #region Internal Methods
        internal static BISListModel Deserialize(XmlTextReader reader)
        {
            BISListModel ListModel = null;

            try
            {
                XmlSerializer ListDeSerializer = new XmlSerializer(typeof(BISListModel));
                // The as cast would yield null rather than throw if the result were not a
                // BISListModel. Malformed XML, or a reader not positioned on a BISList element,
                // ends in the InvalidOperationException below.
                ListModel = ListDeSerializer.Deserialize(reader) as BISListModel;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("BIS list deserialization failed.", e);
            }

            return ListModel;
        }
        #endregion
    }
}
