/*
 * Keeps a client-side copy of a server record in sync with the server. Init and Update load a
 * contract through UpdateLocal and clear the modified flag, while SetValue sets that flag only on
 * a real change. Save either adds the record on first save, taking the Id the server returns, or
 * sends the changes when ShouldSave allows. Remove reaches DoRemove only once the object counts as
 * saved on the server. ClientObjectEx keeps the contract in a lazily loaded, lock-guarded field,
 * records LastRefresh whenever it loads or refreshes, and throws NotSupportedException for add and
 * remove.
 */
using System;
using System.Threading.Tasks;

namespace ZalneZa.Common.Collections
{
    public abstract class ClientObject<TId, TContract> : IStorableObject, IStorableObjectAsync, IRemovableObject, IRemovableObjectAsync
        where TContract : class
    {
        public abstract TId Id { get; set; }

        public abstract TContract CreateContract();

        protected abstract TId DoAdd(TContract contract, object context);
        protected abstract void DoSave(TContract contract, object context);
        protected abstract void DoRemove(TId id, object context);
        protected abstract bool UpdateLocal(TContract contract, object context);

        protected bool IsSavedOnServer { get; private set; }
        protected bool IsModified { get; set; }

        protected ClientObject()
        {
        }

        protected ClientObject(TId id, TContract data, bool isSavedOnServer = true)
        {
            this.Init(id, data, isSavedOnServer);
        }

        public void Init(TId id, TContract data, bool isSavedOnServer = true)
        {
            this.Id = id;
            this.Update(data);
            this.IsSavedOnServer = isSavedOnServer;
        }

        public void Remove()
        {
            this.Remove(null);
        }

        public void Remove(object context)
        {
            // An object never saved has nothing on the server, so removing it does nothing.
            if (!IsSavedOnServer)
            {
                return;
            }

            this.DoRemove(Id, context);
        }

        public Task RemoveAsync()
        {
            return this.RemoveAsync(null);
        }

        public async Task RemoveAsync(object context)
        {
            if (!IsSavedOnServer)
            {
                return;
            }

            await this.DoRemoveAsync(this.Id, context);
        }

        public void Save()
        {
            Save(null);
        }

        public Task SaveAsync()
        {
            return SaveAsync(null);
        }

        public async Task SaveAsync(object context)
        {
            // The contract is built before the branch, so the add path and the update path both
            // send the same snapshot.
            TContract contract = CreateContract();

            if (!IsSavedOnServer)
            {
                // The first save always sends the contract, whatever ShouldSave returns, and
                // replaces Id with the value the add returns.
                Id = await this.DoAddAsync(contract, context);
                IsSavedOnServer = true;
            }
            else if (ShouldSave(contract))
            {
                try
                {
                    await DoSaveAsync(contract, context);
                    // The flag is cleared only after a successful save, so a failed save leaves
                    // the changes pending for the next call.
                    IsModified = false;
                }
                catch (Exception exception)
                {
                    // refresh if necessary should return true to handle here instead of throwing
                    if (!this.Refresh(exception))
                    {
                        throw;
                    }
                }
            }
        }

        public void Save(object context)
        {
            TContract contract = CreateContract();

            if (!IsSavedOnServer)
            {
                Id = this.DoAdd(contract, context);
                IsSavedOnServer = true;
            }
            else if (ShouldSave(contract))
            {
                try
                {
                    DoSave(contract, context);
                    IsModified = false;
                }
                catch (Exception exception)
                {
                    // When Refresh returns true, the exception is swallowed and IsModified stays
                    // true, so a later Save sends the changes again.
                    if (!this.Refresh(exception))
                    {
                        throw;
                    }
                }
            }
        }

        public bool Update(TContract contract)
        {
            return this.Update(contract, null);
        }

        public bool Update(TContract contract, object context)
        {
            bool result = UpdateLocal(contract, context);
            // An Update takes in fresh state, so pending changes are dropped even when UpdateLocal
            // returns false.
            IsModified = false;

            return result;
        }

        protected virtual Task<TId> DoAddAsync(TContract contract, object context)
        {
            // By default the async hooks run the sync ones on the calling thread; override them to
            // do real asynchronous I/O.
            return Task.FromResult(this.DoAdd(contract, context));
        }

        protected virtual Task DoSaveAsync(TContract contract, object context)
        {
            DoSave(contract, context);
            return Task.FromResult(true);
        }

        protected virtual Task DoRemoveAsync(TId id, object context)
        {
            DoRemove(id, context);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Refresh if necessary. True if exception handled.
        /// </summary>
        protected virtual bool Refresh(Exception exception)
        {
            return false;
        }

        protected virtual bool ShouldSave(TContract contract)
        {
            // By default only a change recorded by SetValue triggers a save.
            return IsModified;
        }

        protected bool SetValue<T>(Action<T> setter, T newValue, T oldvalue)
        {
            // Object.Equals treats two nulls as equal, so setting null over null returns false and
            // leaves IsModified unchanged.
            if (Object.Equals(oldvalue, newValue))
            {
                return false;
            }

            setter(newValue);
            IsModified = true;
            return true;
        }

        protected bool SetValue<T>(ref T field, T newValue)
        {
            if (Object.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            IsModified = true;
            return true;
        }
    }

    public abstract class ClientObjectEx<TId, TContract> : ClientObject<TId, TContract>, ILoadAsync, IRefreshable
        where TContract : class
    {
        protected abstract TContract LoadData();

        /// <summary>
        /// A null value means the data is not loaded; the Data getter then loads it on first
        /// access.
        /// </summary>
        private TContract _data;
        private readonly object _syncRoot = new object();

        protected ClientObjectEx(TContract data = null)
        {
            _data = data;
        }

        protected ClientObjectEx(TId id, TContract data, bool isSavedOnServer = true) : base(id, data, isSavedOnServer)
        {
        }

        public virtual DateTime? LastRefresh { get; protected set; }

        protected TContract Data
        {
            // The first read calls DoLoadData under _syncRoot and caches the result; later reads
            // return the cached contract.
            get
            {
                // lazy load once and store in _data
                return ZalneZa.Common.Threading.ThreadHelper.EnsureInitialized(ref _data, DoLoadData, _syncRoot);
            }
            set
            {
                lock (_syncRoot)
                {
                    _data = value;
                }
            }
        }

        protected bool DataLoaded
        {
            // This is also false after Refresh or after LoadData returns null, so the next Data
            // read loads again.
            get { return _data != null; }
        }

        public virtual bool IsLoaded { get { return DataLoaded; } }

        public virtual async Task LoadAsync()
        {
            // load data async and then lock and update.
            if (!DataLoaded)
            {
                // The load runs outside the lock, so concurrent calls can each load, and the last
                // assignment wins.
                TContract contract = await LoadDataAsync();
                this.Data = contract;
                this.LastRefresh = DateTime.UtcNow;
            }
        }

        public virtual void Refresh()
        {
            // Clearing the field makes the next Data read reload through LoadData, which stamps
            // LastRefresh again.
            this.Data = null;
            this.LastRefresh = DateTime.UtcNow;
        }

        public override TContract CreateContract()
        {
            // Save receives the cached contract instance itself, and reading Data here loads it
            // first if it is missing.
            return this.Data;
        }

        protected virtual Task<TContract> LoadDataAsync()
        {
            return Task.FromResult<TContract>(LoadData());
        }

        protected override void DoRemove(TId id, object context)
        {
            throw new NotSupportedException();
        }

        protected override TId DoAdd(TContract contract, object context)
        {
            throw new NotSupportedException();
        }

        protected override bool UpdateLocal(TContract contract, object context)
        {
            lock (_syncRoot)
            {
                // Writing the field directly does not change LastRefresh.
                _data = contract;
            }

            return true;
        }

        private TContract DoLoadData()
        {
            // DoLoadData is the factory given to EnsureInitialized, so each lazy load also records
            // the time.
            TContract value = this.LoadData();
            this.LastRefresh = DateTime.UtcNow;
            return value;
        }
    }
}
