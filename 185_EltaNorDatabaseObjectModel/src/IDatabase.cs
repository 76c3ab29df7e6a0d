/*
 * Declares the common contract of every database in this model: a name, a descriptor, a connection
 * string, connect and disconnect, catalog information, intrinsic member properties and the last
 * login time. Disposal comes from IDisposable.
 */
using System;
using System.Collections.Generic;

using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;


namespace EltaNor.DatabaseObjectModel
{
    public interface IDatabase : IDisposable
    {
        string Name { get; }

        DatabaseDescriptor Descriptor { get; }

        ConnectionString ConnectionString { get; set; }
        bool IsConnected { get; }
        bool Reconnecting { get; set; }
        string CatalogName { get; }
        List<CatalogDescriptor> CatalogNames { get; }

        bool Connect();
        bool Disconnect();

        Olap.IMemberProperties IntrinsicMemberProperties { get; }
        DateTime LastLoginTime { get; }
    }
}
