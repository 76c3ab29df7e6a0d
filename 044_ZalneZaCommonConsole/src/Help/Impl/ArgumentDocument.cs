/*
 * Holds the help description of one command-line argument: its id, whether it is mandatory and its
 * default value, plus the description and notes inherited from Document.
 */
namespace ZalneZa.Common.Console.Help.Impl
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal class ArgumentDocument : Document, IArgumentDocument
    {
        private readonly ArgId _id;

        /// <summary>
        /// The only field that can change after construction, through the IsMandatory setter.
        /// </summary>
        private bool _isMandatory;

        private readonly bool _isDefaultValue;

        private readonly string _defaultValue;

        /// <summary>
        /// A null description string is passed on as null, which the base turns into an empty
        /// TextUnits; otherwise the string is wrapped in one.
        /// </summary>
        internal ArgumentDocument(ArgId id, string description, bool isDefaultValue, string defaultValue)
            : this(id, description != null ? new TextUnits(description) : null, isDefaultValue, defaultValue)
        {
        }

        internal ArgumentDocument(ArgId id, TextUnits description, bool isDefaultValue, string defaultValue)
            : base(description)
        {
            _id = id;
            _isDefaultValue = isDefaultValue;
            _defaultValue = defaultValue;
        }

        public ArgId Id
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _id; }
        }

        public bool IsMandatory
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _isMandatory; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _isMandatory = value; }
        }

        /// <summary>
        /// Says whether DefaultValue applies; both are stored as given and not checked against each
        /// other.
        /// </summary>
        public bool IsDefaultValue
        {
            get { return _isDefaultValue; }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return string.Format("arg = '{0}', Mandatory? = {1}, NotesCount = {2}",
                    Id.AsString, IsMandatory ? "Yes" : "No", Notes.Count);
            }
        }
    }
}
