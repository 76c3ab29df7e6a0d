using System;
using Ixritra.PM;
using Ixritra.PM.Olap.Constants;
using Ixritra.PM.Diagnostics;

// This file was renamed from OlapServerComVisible to OlapServerInterop 
// so that we have no problem with the two assemblies called CubeBuilder that are built from
// this project.

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// OLAP server interop class
    /// </summary>
    public class OlapServerInterop : OlapServer, IOlapServerInterop
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public OlapServerInterop()
        {
            TraceFormat.SetupTracing(false, false, false, "OlapServerInterop");
            TraceFormat.DetailedTraceListener.Level = System.Diagnostics.TraceLevel.Verbose;
        }

        #region IOlapServerInterop Members

        /// <summary>
        /// Connect to OLAP Server using the specified connection string
        /// </summary>
        /// <param name="olapConnectString">The connect string</param>
        public void OlapConnect(string olapConnectString)
        {
            base.OlapConnect(olapConnectString);
        }

        /// <summary>
        /// Disconnect from OLAP Server
        /// </summary>
        public void OlapDisconnect()
        {
            base.OlapDisconnect();
        }

        /// <summary>
        /// Lock partition.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="cubeName">Name of the cube.</param>
        /// <param name="partitionName">Name of the partition.</param>
        /// <param name="lockType">Type of the lock.</param>
        public void LockPartition(string databaseName, string cubeName, string partitionName, LockType lockType)
        {
            base.LockPartition(databaseName, cubeName, partitionName, lockType);
        }

        /// <summary>
        /// Unlock partition.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="cubeName">Name of the cube.</param>
        /// <param name="partitionName">Name of the partition.</param>
        public void UnlockPartition(string databaseName, string cubeName, string partitionName)
        {
            base.UnlockPartition(databaseName, cubeName, partitionName);
        }

        #region MPC interfaces

        /// <summary>
        /// Processes the MPC partition incremental.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="cubeName">Name of the cube.</param>
        /// <param name="partitionName">Name of the partition.</param>
        /// <param name="filter">The filter.</param>
        public void ProcessMpcPartitionIncremental(string databaseName, string cubeName, string partitionName, string filter)
        {
            base.ProcessMpcPartitionIncremental(databaseName, cubeName, partitionName, filter);
        }

        #endregion MPC interfaces

        #endregion
    }
}
