/*
 * Holds a copy of an object's raw data: its status, actor and actor id, public and private time
 * stamps, and public and private lists of regular, lazy and custom data, all as untyped ArrayList
 * values.
 */
using System;
using System.Collections;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    internal class ObjectRawDataBackup
    {
        public RawDataStatus Status { get; set; }
        public string Actor { get; set; }
        public ObjectId ActorId { get; set; }
        public DateTime PublicTimeStamp { get; set; }
        public DateTime PrivateTimeStamp { get; set; }
        public ArrayList PublicData { get; set; }
        public ArrayList PublicLazyData { get; set; }
        public ArrayList PublicCustomData { get; set; }
        public ArrayList PrivateData { get; set; }
        public ArrayList PrivateLazyData { get; set; }
        public ArrayList PrivateCustomData { get; set; }
    }
}
