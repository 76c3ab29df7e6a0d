/*
 * Holds a formula as a list of records and turns it into text that starts with "=". Each record is
 * an object reference, a named item such as a property or function, or a delimiter that marks an
 * argument or the end of a function call. Interpret walks the list in order and emits one of two
 * forms. The localized form uses context names and the culture's list separator. The persistent
 * form uses object IDs and ';'. Object records also feed Dependencies, and their IDs can be
 * remapped in place through UpdateDependencies. Records compare by their original text offset, so
 * sorting the list puts them back in source order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using EltaNor.Common;

namespace EvroLix.Application
{
    /// <summary>
    /// Pairs a position with a property text; both are fixed at construction.
    /// </summary>
    class PropertyParseHelper
    {
        private int _pos;
        private string _property;

        public PropertyParseHelper(int pos, string property)
        {
            _pos = pos;
            _property = property;
        }

        public int Pos
        {
            get { return _pos; }
        }

        public string Property
        {
            get { return _property; }
        }
    }

    /// <summary>
    /// Base record that keeps where it came from in the source text. Unless a subclass overrides
    /// them, both output forms return that source text unchanged.
    /// </summary>
    abstract class FormulaRecord : IComparable<FormulaRecord>
    {
        private int _originalOffset;
        private string _originalText;

        public FormulaRecord(int originalOffset, string originalText)
        {
            _originalOffset = originalOffset;
            _originalText = originalText;
        }

        public virtual bool IsDelimiter
        {
            get { return false; }
        }

        public abstract FormulaRecordType Type { get; }

        public virtual string LocalizedValue
        {
            get { return _originalText; }
        }

        public virtual string PersistentValue
        {
            get { return _originalText; }
        }

        /// <summary>
        /// Orders records by source offset only, so two records with the same offset compare as
        /// equal.
        /// </summary>
        public int CompareTo(FormulaRecord other)
        {
            return _originalOffset.CompareTo(other._originalOffset);
        }
    }

    /// <summary>
    /// Refers either to a live context object or to a stored ID. The ID is kept only when no object
    /// is given, so at most one of the two is set.
    /// </summary>
    class ObjectFormulaRecord : FormulaRecord
    {
        private IContextObject _contextObject;
        private ContextObjectID _idObject;

        public ObjectFormulaRecord(int originalOffset, string originalText, IContextObject contextObject,
                                   ContextObjectID idObject)
            : base(originalOffset, originalText)
        {
            _contextObject = contextObject;
            if (contextObject == null)
                _idObject = idObject;
        }

        public override FormulaRecordType Type
        {
            get { return FormulaRecordType.Object; }
        }

        public override string LocalizedValue
        {
            // Falls back in turn from the object's context name to the stored ID to the original
            // text. The last case covers a record with neither object nor ID.
            get
            {
                if (_contextObject != null)
                    return _contextObject.ContextName;
                else if (_idObject != null)
                    return _idObject.ToString();
                else
                    return base.LocalizedValue;
            }
        }

        public override string PersistentValue
        {
            get
            {
                if (_contextObject != null)
                    return _contextObject.ID.ToString();
                else if (_idObject != null)
                    return _idObject.ToString();
                else
                    return base.PersistentValue;
            }
        }

        public ContextObjectID ID
        {
            get
            {
                return (_contextObject != null ? _contextObject.ID : _idObject);
            }
            // The assignment is dropped when a live object is present, because that object's own
            // ID always wins in the getter.
            set
            {
                if (_contextObject == null)
                    _idObject = value;
            }
        }

        public IContextObject Object
        {
            get { return _contextObject; }
        }
    }

    class IdentifierFormulaRecord : FormulaRecord
    {
        private FormulaRecordType _type;

        public IdentifierFormulaRecord(FormulaRecordType type, int originalOffset, string originalText)
            : base(originalOffset, originalText)
        {
            _type = type;
        }

        public override FormulaRecordType Type
        {
            get { return _type; }
        }
    }

    class DelimiterFormulaRecord : FormulaRecord
    {
        private FormulaRecordType _type;

        /// <summary>
        /// Delimiters carry no text. Interpret looks only at their type and never appends their
        /// value.
        /// </summary>
        public DelimiterFormulaRecord(FormulaRecordType type, int originalOffset)
            : base(originalOffset, string.Empty)
        {
            _type = type;
        }

        public override FormulaRecordType Type
        {
            get { return _type; }
        }

        public override bool IsDelimiter
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Формула
    /// </summary>
    internal class Formula : IFormula
    {
        /// <summary>
        /// '\0' means the separator has not been looked up yet; ListSeparatorChar replaces it on
        /// first use.
        /// </summary>
        private static char _listSeparator = '\0';

        private IContextObject _context;
        private List<FormulaRecord> _records;

        public static char ListSeparatorChar
        {
            get
            {
                // The culture's separator is read once and then cached for the process, so later
                // culture changes are not seen.
                if (_listSeparator == '\0')
                    _listSeparator = GetListSeparatorChar();
                return _listSeparator;
            }
        }

        public IContextObject Context
        {
            get { return _context; }
        }

        public ICollection<FormulaRecord> Records
        {
            get { return _records; }
        }

        public Formula(IContextObject localContext)
        {
            _records = new List<FormulaRecord>();
            // Climbs the parent chain to the nearest ReportCatalog object. If there is no such
            // ancestor, the loop runs out at null and Context stays null.
            if (localContext != null)
            {
                while (localContext != null && localContext.Type != ContextObjectType.ReportCatalog)
                {
                    localContext = localContext.Parent;
                }
                _context = localContext;
            }
        }

        private static char GetListSeparatorChar()
        {
            // ';' is kept whenever the culture gives an empty separator or the lookup throws. Only
            // the first character of a longer separator is used.
            char result = ';';
            try
            {
                string ls = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                if (!string.IsNullOrEmpty(ls))
                    result = ls[0];
            }
            catch
            {
            }
            return result;
        }

        public string LocalizedDefinition
        {
            get { return Interpret(false); }
        }

        public string PersistentDefinition
        {
            get { return Interpret(true); }
        }

        public IEnumerable<IContextObject> Dependencies
        {
            get
            {
                foreach (FormulaRecord record in _records)
                    if (record.Type == FormulaRecordType.Object)
                    {
                        IContextObject obj = (record as ObjectFormulaRecord).Object;
                        if (obj != null)
                            yield return obj;
                    }
            }
        }

        /// <summary>
        /// The ID manager may change the ID through the ref parameter. The result is written back
        /// through the ID setter, which only affects records that have no live object.
        /// </summary>
        public void UpdateDependencies(ContextObjectIDManager idManager)
        {
            foreach (FormulaRecord record in _records)
                if (record.Type == FormulaRecordType.Object)
                {
                    ObjectFormulaRecord r = (record as ObjectFormulaRecord);
                    ContextObjectID id = r.ID;
                    idManager.Update(ref id);
                    r.ID = id;
                }
        }

        /// <summary>
        /// Returns null for an empty formula rather than a bare "=".
        /// </summary>
        private string Interpret(bool useUniqueNames)
        {
            if (_records == null || _records.Count == 0)
                return null;

            StringBuilder sb = new StringBuilder(64);
            sb.Append("=");
            int argumentsCount = 0;
            // Each function call saves its parent's argument count on this stack, so separators
            // are counted per nesting level.
            Stack<int> outerArgumentsCounts = new Stack<int>();
            // True right after an object, a property or a closing ")". The next non-property item
            // is then joined with "&". For example, two object records in a row produce "=A&B".
            bool prevObjectOrProperty = false;
            foreach (FormulaRecord record in _records)
            {
                if (!record.IsDelimiter)
                {
                    // A property is attached with "." and does not reset the flag, so "A.P"
                    // followed by object B gives "A.P&B".
                    if (record.Type == FormulaRecordType.Property)
                        sb.Append(".");
                    else if (prevObjectOrProperty)
                    {
                        prevObjectOrProperty = false;
                        sb.Append("&");
                    }

                    if (useUniqueNames)
                        sb.Append(record.PersistentValue);
                    else
                        sb.Append(record.LocalizedValue);

                    if (record.Type == FormulaRecordType.Function)
                    {
                        outerArgumentsCounts.Push(argumentsCount);
                        argumentsCount = 0;
                        sb.Append("(");
                    }

                    if (record.Type == FormulaRecordType.Object || record.Type == FormulaRecordType.Property)
                        prevObjectOrProperty = true;
                }
                else
                {
                    prevObjectOrProperty = false;
                    if (record.Type == FormulaRecordType.Argument)
                    {
                        argumentsCount++;
                        // The first argument marker opens the list without a separator, and later
                        // ones add "sep ". Example: Function SUM, Arg, Object A, Arg, Object B,
                        // FunctionExec becomes "=SUM(A; B)" in the persistent form.
                        if (argumentsCount > 1)
                        {
                            sb.Append(useUniqueNames ? ';' : ListSeparatorChar);
                            sb.Append(" ");
                        }
                    }
                    else if (record.Type == FormulaRecordType.FunctionExec)
                    {
                        // Restores the enclosing call's argument count so the outer argument list
                        // keeps its numbering. Unmatched closings fall back to 0.
                        argumentsCount = outerArgumentsCounts.Count > 0 ? outerArgumentsCounts.Pop() : 0;
                        sb.Append(")");
                        prevObjectOrProperty = true;
                    }
                }
            }

            return sb.ToString();
        }
    }
}
