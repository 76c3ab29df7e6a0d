using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// The message id ranges of a log filter; a log entry passes when one range holds its id.
    /// </summary>
    public class IDs : IEnumerable<ID>
    {
        private List<ID> _ids = new List<ID>();

        public int Count
        {
            get { return _ids.Count; }
        }

        /// <summary>
        /// The IDs as the log filter forms show them: each ID's DisplayValue, joined with ';'; set,
        /// the text is split on ';' and each part parsed (empty parts are skipped).
        /// </summary>
        public string DisplayName
        {
            get { return string.Join(";", _ids.Select(id => id.DisplayValue).ToArray()); }
            set
            {
                _ids.Clear();
                foreach (string part in value.Split(';'))
                {
                    if (part.Trim().Length == 0)
                        continue;
                    int from = 0, to = 0;
                    ID.TryParse(part.Trim(), ref from, ref to);
                    _ids.Add(new ID(from, to));
                }
            }
        }

        public ID this[int index]
        {
            get { return _ids[index]; }
        }

        public void Add(ID id)
        {
            _ids.Add(id);
        }

        public void Remove(ID id)
        {
            _ids.Remove(id);
        }

        public void Clear()
        {
            _ids.Clear();
        }

        public IEnumerator<ID> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal IDs DeepCopy()
        {
            IDs copy = new IDs();
            foreach (ID id in _ids)
                copy.Add(id.DeepCopy());
            return copy;
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("IDs");
            foreach (ID id in _ids)
                id.Save(builder);
            builder.EndElement();
        }

        /// <summary>A range that ID.Load reports as invalid is dropped.</summary>
        internal void Load(XmlLoader loader)
        {
            _ids.Clear();
            if (loader.SelectElement("IDs"))
            {
                loader.ForEachChildElement(() =>
                {
                    ID id = new ID();
                    if (id.Load(loader))
                        _ids.Add(id);
                });
                loader.UnselectElement();
            }
        }
    }
}
