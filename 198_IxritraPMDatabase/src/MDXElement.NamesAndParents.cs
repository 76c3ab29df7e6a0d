namespace Ixritra.PM.Database
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    /// <summary>
    /// Base class for all Ixritra.PM.Database metadata tree objects.
    /// </summary>
    public partial class MDXElement
    {
        private string _caption;

        private string _description;

        /// <summary>
        /// A string here; MDXDimension declares its own int Index that hides it.
        /// </summary>
        private string _index;

        private string _name;

        private string _status;

        private string _type;

        private string _defaultMember;

        private string _uniqueName;

        /// <summary>
        /// Set only by callers. No link is kept between this and ParentLevel or ParentHierarchy.
        /// </summary>
        private MDXElement _parentElement;

        /// <summary>
        /// Kept apart from _parentHierarchy. Setting one does not update the other.
        /// </summary>
        private MDXLevel _parentLevel;

        private MDXHierarchy _parentHierarchy;

        /// <summary>
        /// Gets or sets the unique name for this metadata object.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return this._uniqueName;
            }

            set
            {
                this._uniqueName = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption for this metadata object.
        /// </summary>
        public string Caption
        {
            get
            {
                return this._caption;
            }

            set
            {
                this._caption = value;
            }
        }

        /// <summary>
        /// Gets or sets the description for this metadata object.
        /// </summary>
        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                this._description = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of this metadata object.
        /// </summary>
        public string Index
        {
            get
            {
                return this._index;
            }

            set
            {
                this._index = value;
            }
        }

        /// <summary>
        /// Gets or sets the name for this metadata object.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of this metadata object.
        /// </summary>
        public string Type
        {
            get
            {
                return this._type;
            }

            set
            {
                this._type = value;
            }
        }

        /// <summary>
        /// Gets or sets the status for this metadata object.
        /// </summary>
        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                this._status = value;
            }
        }

        /// <summary>
        /// Gets or sets the default member of this object if it is a dimension or hierarchy.
        /// </summary>
        public string DefaultMember
        {
            get
            {
                return this._defaultMember;
            }

            set
            {
                this._defaultMember = value;
            }
        }

        /// <summary>
        /// Gets or sets the dimension.
        /// </summary>
        [Browsable(false)]
        public MDXDimension ParentDimension
        {
            // There is no setter. The dimension always comes from ParentHierarchy and is null
            // while that is unset.
            get
            {
                if (this._parentHierarchy != null)
                {
                    return this._parentHierarchy.ParentDimension;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the element of higher granularity.
        /// </summary>
        [Browsable(false)]
        public MDXElement ParentElement
        {
            get
            {
                return this._parentElement;
            }

            set
            {
                this._parentElement = value;
            }
        }

        /// <summary>
        /// Gets or sets the level in which this metadata object is contained.
        /// </summary>
        [Browsable(false)]
        public MDXLevel ParentLevel
        {
            get
            {
                return this._parentLevel;
            }

            set
            {
                this._parentLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets the hierarchy in which this metadata object is contained.
        /// </summary>
        [Browsable(false)]
        public MDXHierarchy ParentHierarchy
        {
            get
            {
                return this._parentHierarchy;
            }
            // Setting this also changes what ParentDimension returns.
            set
            {
                this._parentHierarchy = value;
            }
        }
    }
}
