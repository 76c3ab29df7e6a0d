using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Contains the list of IDs used for filtering.
	/// </summary>
    public class IDs : IEnumerable<ID>
    {
        #region Fields

        private List<ID> _ids;

        #endregion
        #region Properties

        /// <summary>
        /// Gets the number of IDs in the list.
        /// </summary>
        public int Count
        {
            get { return _ids.Count; }
        }

        /// <summary>
        /// Gets or sets the display name of the IDs list.
        /// </summary>
        public string DisplayName 
        {
            get
            {
                if (_ids.Count > 0)
                {
                    // Entries are joined with ';', the same separator the setter splits on, so the
                    // text reads back as the same list.
                    return _ids.Select(id => id.DisplayValue).Aggregate((s, value) => s + ";" + value);
                }
                return string.Empty;
            }
            set
            {
                // The whole text is checked before the list is cleared, so invalid input throws
                // and leaves the current IDs in place.
                Validate(value);
                Load(value);
            }
        }

        /// <summary>
        /// Gets the ID at the specified index.
        /// </summary>
        /// <param name="index">Index of the ID to get.</param>
        /// <returns>ID at the specified index.</returns>
        public ID this[int index]
        {
            get { return _ids[index]; }
        }

        #endregion
        #region Ctor

        internal IDs()
        {
            _ids = new List<ID>();
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Adds a new ID to the IDs list.
        /// </summary>
        /// <param name="id">ID to add.</param>
        public void Add(ID id)
        {
            _ids.Add(id);
        }

        /// <summary>
        /// Removes the specified ID from the IDs list.
        /// </summary>
        /// <param name="id">ID to remove.</param>
        public void Remove(ID id)
        {
            _ids.Remove(id);
        }

        /// <summary>
        /// Removes all IDs from the list.
        /// </summary>
        public void Clear()
        {
            _ids.Clear();
        }

        #endregion
        #region IEnumerable implementation

        /// <summary>
        /// Returns an enumerator that iterates through the IDs.
        /// </summary>
        /// <returns>Enumerator of the IDs.</returns>
        public IEnumerator<ID> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
        #region Internal methods

        internal IDs DeepCopy()
        {
            var ret = new IDs();
            foreach (var id in _ids)
            {
                ret._ids.Add(id.DeepCopy());
            }
            return ret;
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("IDs");
            foreach (var id in _ids)
            {
                id.Save(builder);
            }
            builder.EndElement();
        }

        internal void Load(XmlLoader loader)
        {
            if (loader.SelectElement("IDs"))
            {
                loader.ForEachChildElement(() =>
                {
                    ID id = new ID();
                    if (id.Load(loader))
                    {
                        _ids.Add(id);
                    }
                });
                loader.UnselectElement();
            }
        }
        #endregion
        #region Private methods

        private void Validate(string ids)
        {
            if (ids.IsNullOrEmptyAfterTrim())
            {
                ConfigurationExceptionThrower.BadLogFilterValue(GetType());
            }

            ids = ids.Trim();
            // Only digits, '-', '*' and ';' are allowed; spaces inside the text are rejected,
            // though the ends are trimmed.
            Match unsupportedChars = Regex.Match(ids, @"[^0-9\-\*;]+");
            if (unsupportedChars.Success)
            {
                ConfigurationExceptionThrower.BadLogFilterMatch(GetType());
            }

            int usedFrom = 0;
            int usedTo = 0;
            foreach (string line in ids.Split(';'))
            {
                // Empty parts from ";;" or a trailing ';' are skipped rather than treated as
                // invalid.
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                ID.TryParse(line, ref usedFrom, ref usedTo);
                // The ID constructor checks the pair as Load does, so a negative ID such as "-5"
                // throws before Load clears the list.
                new ID(usedFrom, usedTo);
            }
        }

        private void Load(string ids)
        {
            _ids.Clear();

            int usedFrom;
            int usedTo;
            foreach (string idsLine in ids.Split(';'))
            {
                if (idsLine.IsNullOrEmptyAfterTrim())
                {
                    continue;
                }

                // Reset for each part so a single ID does not inherit the To of the previous
                // range.
                usedFrom = 0;
                usedTo = 0;
                ID.TryParse(idsLine, ref usedFrom, ref usedTo);
                // The ID constructor checks the pair again, so a reversed range like "9-3" is
                // rejected here.
                _ids.Add(new ID(usedFrom, usedTo));
            }
        }
        #endregion
    }
}
