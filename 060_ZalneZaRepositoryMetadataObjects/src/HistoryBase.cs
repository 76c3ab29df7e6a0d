namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;

    /// <summary>
    /// Base clas for Expression Analytics history classes.
    /// </summary>
    public abstract class HistoryBase {

        private readonly DataObjectBase _parent;

        /// <summary>
        /// Initializes a new instance of the ZalneZa.Repository.Metadata.Objects.HistoryBase class.
        /// </summary>
        internal HistoryBase(DataObjectBase parent) {
            _parent = parent;
            // RawData exists from construction, but it holds no values until the stamp data is
            // assigned and the history data is loaded.
            RawData = new ObjectHistoryRawData(this);
        }

        /// <summary>
        /// Gets repository which is owner of this history object.
        /// </summary>
        internal Repository Repository { get; private set; }

        /// <summary>
        /// Gets parent object of this history object.
        /// </summary>
        internal DataObjectBase Parent { get { return _parent; } }

        /// <summary>
        /// Gets DAO object containing raw data of this history object.
        /// </summary>
        internal ObjectHistoryRawData RawData { get; private set; }

        internal void LoadStampData(System.Collections.ArrayList stampData) {
            // Must run before StampVersion is read; LoadHistoryData passes StampVersion to the
            // store to select this version.
            RawData.BaseData = stampData;
        }

        internal void Init(Repository repository) {
            // Repository stays null until Init is called. Any getter that reaches LoadHistoryData
            // before then throws a null reference.
            Repository = repository;
        }

        internal void OnAccess() {
            // The load is skipped once HistoryLoaded is set, so each version is fetched from the
            // store at most once.
            if(!RawData.HistoryLoaded) {
                LoadHistoryData();
            }
        }

        #region Loading

        private void LoadHistoryData() {
            try {
                // The query is keyed by the parent's type and Id plus this stamp's version, so
                // several history objects of one parent each load their own row.
                ArrayList data = Repository.Data.SelectObjectHistory(_parent.GetObjectType(), _parent.Id, StampVersion);
                if (data != null) {
                    // A null result leaves HistoryData unassigned, so later getters read from
                    // whatever RawData holds without it.
                    RawData.HistoryData = data;
                }
            }
            catch (Exception) {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Gets the Expression Analytics object Id.
        /// </summary>
        public ObjectId Id {
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectProperties.IdProperty); }
        }

        /// <summary>
        /// Gets the version number of deleted object.
        /// </summary>
        public int StampVersion {
            // Stamp properties read the base stamp data and never call OnAccess, so they cost no
            // store round trip.
            get { return RawData.GetBaseValue<int>(ObjectProperties.HistoryStampVersionProperty); }
        }

        /// <summary>
        /// Gets the user name of user who deleted the object.
        /// </summary>
        public string StampActor {
            get { return RawData.GetBaseValue<string>(ObjectProperties.HistoryStampActorProperty); }
        }

        /// <summary>
        /// Gets the Expression Analytics Unified API service time of deletion operation with
        /// UTC timezone. The value is server local time.
        /// </summary>
        public DateTime StampTime {
            get { return RawData.GetBaseValue<DateTime>(ObjectProperties.HistoryStampTimeProperty); }
        }

        /// <summary>
        /// Gets the deletion status.
        /// </summary>
        public int StampStatus {
            get { return RawData.GetBaseValue<int>(ObjectProperties.HistoryStampStatusProperty); }
        }

        /// <summary>
        /// Gets the comment of deletion operation.
        /// </summary>
        public string StampComment {
            get { return RawData.GetBaseValue<string>(ObjectProperties.HistoryStampCommentProperty); }
        }

        /// <summary>
        /// Gets the deletion reason.
        /// </summary>
        public EReasonType StampReason {
            get { return RawData.GetBaseValue<EReasonType>(ObjectProperties.HistoryStampStatusProperty); }
        }
    }
}
