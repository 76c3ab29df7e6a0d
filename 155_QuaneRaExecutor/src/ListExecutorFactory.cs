/*
 * Creates list executors and a list transformer for each kind of data source. Every call builds a
 * new object, and each executor receives the root model and callback held by the factory, plus any
 * database, hierarchy or root member passed in. The maximum-element setting goes through a static
 * call on ListTransformer rather than through this instance.
 */
using System.Collections.Generic;

using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Custom;
using EltaNor.DatabaseObjectModel.Olap;
using QuaneRa.Executor.ListToMdx;
using EltaNor.Common;
using AlnoLix.Tools;
using EltaNor.DatabaseObjectModel.BIS;
using EltaNor.DatabaseObjectModel.DataLink;

namespace QuaneRa.Executor
{
    public class ListExecutorFactory
    {
        /// <summary>
        /// Handed unchanged to every executor and transformer this factory creates.
        /// </summary>
        private IObjectModelRoot root;
        private IListExecutorCallback callback;

        public ListExecutorFactory(IObjectModelRoot _root, IListExecutorCallback _callback)
        {
            root = _root;
            callback = _callback;
        }

        public IListExecutor GetServerListExecutor(IOlapDatabase database)
        {
            return new ServerListExecutor(root, database, callback);
        }

        public IListTransformer GetServerListTransformer(IOlapDatabase database)
        {
            // The transformer takes no callback, unlike the executors.
            return new ListTransformer(root, database);
        }

        public IListExecutor GetCustomListExecutor(ICustomHierarchy hierarchy)
        {
            // Executor over a custom hierarchy. Its members come from the hierarchy's member
            // collection.
            return new CustomListExecutor(root, hierarchy, callback);
        }

        public IListExecutor GetOlapMetaDataListExecutor(IOlapMetaDataMember rootMember)
        {
            // Executor over an OLAP metadata tree that starts at the given root member.
            return new OlapMetaDataListExecutor(root, rootMember, callback);
        }

        public IListExecutor GetClientListExecutor()
        {
            return new ClientListExecutor(root, callback);
        }

        public IListExecutor GetRelationalListExecutor()
        {
            return new RelationalListExecutor(root, callback);
        }

        public IListExecutor GetDataLinkListExecutor(IDataLinkDatabase database)
        {
            return new DataLinkListExecutor(root, database, callback);
        }

        public IListExecutor GetBISListExecutor(IBISDatabase database)
        {
            return new BISListExecutor(root, database, callback);
        }

        /// <summary>
        /// Static call on ListTransformer, so it is not tied to this factory instance. The
        /// arguments are passed as (use, maximum), reversed from this method's own order.
        /// </summary>
        public void SetMaximumListElements(int maximum, bool use)
        {
            ListTransformer.SetMaxNumberOfElements(use, maximum);
        }
    }
}
