namespace ZalneZa.Repository.Replication
{
    using System;
    using System.IO;
    using Connector;

    /// <summary>
    /// One replication job between a source connection and a target connection. The job owns
    /// resources and must be disposed.
    /// </summary>
    public interface IReplication : IDisposable
    {
        /// <summary>
        /// Gets or sets the source data point.
        /// </summary>
        IReplicationConnect SourceConnection { get; set; }

        /// <summary>
        /// Gets or sets the target data point.
        /// </summary>
        IReplicationConnect TargetConnection { get; set; }

        /// <summary>
        /// Copy the data from the source to the target connection.
        /// </summary>
        void Copy();

        /// <summary>
        /// Export the data from the source connection.
        /// </summary>
        /// <returns>A stream containing the data.</returns>
        Stream Export();

        /// <summary>
        /// Import the data to the target connection.
        /// </summary>
        /// <param name="stream">The stream containning the data to import.</param>
        void Import(Stream stream);

        /// <summary>
        /// The method used by the ProcessCustomObject event to process a custom object.
        /// </summary>
        /// <param name="objectData">The XMl repersentation of the custom object.</param>
        void AddCustomObject(string objectData);

        /// <summary>
        /// The method used by the ProcessCustomObject event to process a array of custom objects.
        /// </summary>
        /// <param name="objectsData">An array of XMl repersentations of the custom object.</param>
        void AddCustomObjects(string[] objectsData);

        /// <summary>
        /// We provide the users the ability to customize objects as they are added by the import. This event 
        /// provides that flexablity. 
        /// </summary>
        event EventHandler<ProcessCustomObjectEventArgs> ProcessCustomObject;
    }
}
