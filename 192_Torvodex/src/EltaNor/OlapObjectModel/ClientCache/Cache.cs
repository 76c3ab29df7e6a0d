namespace EltaNor.OlapObjectModel.ClientCache
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using EltaNor.Common;

    /// <summary>
    /// The client cache of OLAP metadata: a store of objects keyed by the current context (user,
    /// alias, dimension, ...), active when the client settings enable it.
    /// </summary>
    public abstract class Cache
    {
        private readonly Torvodex.Olap.ObjectModel.IOlapSubSystemCallback _callback;

        protected Cache(IApplicationLog log, Torvodex.Olap.ObjectModel.IOlapSubSystemCallback olapSubSystemCallback)
        {
            Log = log;
            _callback = olapSubSystemCallback;
        }

        protected IApplicationLog Log { get; private set; }

        /// <summary>
        /// The entry that the next create or retrieve works on.
        /// </summary>
        public CachedContext Context { get; set; }

        public bool Active
        {
            get { return _callback != null && _callback.ClientCacheEnabled; }
        }

        protected abstract bool InternalCreateObject(out Stream stream);

        protected abstract bool InternalRetreiveObject(out Stream stream);

        /// <summary>
        /// Removes the objects whose last access the function accepts; answers how many.
        /// </summary>
        public abstract int RemoveUnusedObjects(Func<DateTime, bool> func);
    }

    /// <summary>
    /// Reads texts one after another as their UTF-8 bytes, so they can be hashed as one stream.
    /// </summary>
    internal sealed class TextsReader : MemoryStream
    {
        public TextsReader(IEnumerable<string> texts)
            : base(Encoding.UTF8.GetBytes(string.Concat(texts)), false)
        {
        }
    }
}
