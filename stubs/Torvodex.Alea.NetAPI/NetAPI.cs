// Stands in for the Alea server's .NET API (Torvodex.Alea.NetAPI): the members the Alea driver
// (179) calls, written from its calls. No Alea client is installed here, so the client's store
// registers no servers and creates none.
using System.Collections.Generic;

namespace Torvodex.Alea.NetAPI
{
    /// <summary>A named collection of the server's objects.</summary>
    public interface INamedCollection<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[string name] { get; }
        /// <summary>The member of that name, or null.</summary>
        T TryGetMember(string name);
    }

    public interface ICubes : INamedCollection<ICube> { }

    public interface IDimensions : INamedCollection<IDimension> { }

    public interface ISubsets : INamedCollection<ISubset> { }

    public interface IElements : INamedCollection<IElement>
    {
        IElement this[int index] { get; }
    }

    public enum CubeType
    {
        Standard,
        Attribute,
        System
    }

    public interface ICubeInformation
    {
        CubeType CubeType { get; }
    }

    public interface ICubeInformation2 : ICubeInformation
    {
        bool Visible { get; }
    }

    public interface ICube
    {
        string Name { get; }
        ICubeInformation CubeInformation { get; }
        IDimensions Dimensions { get; }
    }

    public interface IDimensionInformation
    {
        int ElementsCount { get; }
    }

    public interface IDimension
    {
        string Name { get; }
        IDimensionInformation DimensionInformation { get; }
        ISubsets Subsets { get; }
        IElements Elements { get; }
        /// <summary>The root elements of the dimension's hierarchy.</summary>
        IElements HierarchyElements { get; }
    }

    public interface ISubset
    {
        string Name { get; }
        string LongName { get; }
        IElements Elements { get; }
    }

    public interface IElementInformation
    {
        int ChildCount { get; }
    }

    public interface IElement
    {
        string Name { get; }
        int ElementLevel { get; }
        IElementInformation ElementInformation { get; }
        IElements Parents { get; }
    }

    public interface IXmlRequestOutput
    {
    }

    public interface IXmlRequestWriter
    {
        /// <summary>Sends the request; the server's answer, or null.</summary>
        IXmlRequestOutput Send();
    }

    /// <summary>One server and database the client knows, and its session.</summary>
    public interface IServer
    {
        string Name { get; }
        string ServerName { get; }
        string DatabaseName { get; }
        bool IsConnected { get; }
        int ServerHandle { get; }
        ICubes Cubes { get; }
        IDimensions Dimensions { get; }
        void Connect();
        void Connect(string userName, string password);
        void ConnectTicket(string ticket);
        bool Disconnect();
        IXmlRequestWriter BuildXmlRequest(string className, string method, string requestId);
    }

    /// <summary>
    /// The Alea client's store: the servers registered on this machine and the client slot the
    /// process holds. No Alea client is installed here: it registers none.
    /// </summary>
    public class AleaStore
    {
        private readonly List<IServer> servers = new List<IServer>();

        public IList<IServer> Servers
        {
            get { return servers; }
        }

        public int ClientSlot
        {
            get { return 0; }
        }

        /// <summary>A new session object for the registered server of that name, or null.</summary>
        public IServer CreateServer(string name)
        {
            return null;
        }
    }
}
