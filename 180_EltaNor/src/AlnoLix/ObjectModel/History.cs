using System;
using System.Collections.Generic;
using AlnoLix.Tree;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// One version of an object: the repository history records that make it up (the primary one
    /// gives the stamp) and the versions of its child objects taken at the same time.
    /// </summary>
    public class History : IHistory
    {
        private readonly HistoryCollection parent;
        private readonly List<HistoryBase> records = new List<HistoryBase>();
        private readonly List<IHistory> children = new List<IHistory>();

        public History(HistoryCollection _parent)
        {
            parent = _parent;
        }

        public List<HistoryBase> Records
        {
            get { return records; }
        }

        public List<IHistory> Children
        {
            get { return children; }
        }

        /// <summary>
        /// The index in <see cref="Records"/> of the record whose stamp this version shows.
        /// </summary>
        public int PrimaryRecord { get; set; }

        private HistoryBase Primary
        {
            get { return records[PrimaryRecord]; }
        }

        public int Version
        {
            get { return Primary.StampVersion; }
        }

        public DateTime Time
        {
            get { return Primary.StampTime; }
        }

        public string User
        {
            get { return Primary.StampActor; }
        }

        public HistoryActionType Action
        {
            get
            {
                switch (Primary.StampReason)
                {
                    case EReasonType.Inserted:
                        return HistoryActionType.Create;
                    case EReasonType.Checkedout:
                        return HistoryActionType.CheckIn;
                    case EReasonType.Deleted:
                        return HistoryActionType.Delete;
                    default:
                        return HistoryActionType.Normal;
                }
            }
        }

        public string Comment
        {
            get { return Primary.StampComment; }
        }

        public bool Rollback()
        {
            return parent.Rollback(this);
        }
    }
}
