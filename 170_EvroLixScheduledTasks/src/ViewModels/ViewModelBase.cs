/*
 * Base view model that keeps a list of commands whose CanExecute state must be refreshed, plus a
 * counting lock. Setting IsLocked changes the lock count, and each real change raises a property
 * notification and re-invalidates every registered command. Commands such as one gated on IsLocked
 * therefore update whenever the lock is taken or released.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.Common.Services;
using Dorveren.Common.Controls.ViewModels;
using EvroLix.ScheduledTasks.Common.Commands;

namespace EvroLix.ScheduledTasks.ViewModels
{
    public class ViewModelBase : ModuleContainerViewModelBase
    {
        /// <summary>
        /// Created lazily by Commands. Derived view models add their commands to it.
        /// </summary>
        private List<IInvalidateCommand> _commands;

	    private object _lock = new object();
        /// <summary>
        /// Number of outstanding lock requests. It never goes below zero, and it is guarded by
        /// _lock.
        /// </summary>
        private int _lockCount;

        protected IEventAggregator EventAggregator { get; set; }
        protected IUnityContainer Container { get; set; }

		protected ViewModelBase(RegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer container)
            : base (regionManager)
        {
			Log.Info("Entered ViewModelBase.ctor");
            
            EventAggregator = eventAggregator;
		    Container = container;
            RegionManager = regionManager;
        }

        /// <summary>
        /// Contains this viewmodel's commands, which need invalidation functions (i.e. CanExecute)
        /// </summary>
        public List<IInvalidateCommand> Commands
        {
            get
            {
                if (_commands == null)
                    _commands = new List<IInvalidateCommand>();

                return _commands;
            }
        }

        /// <summary>
        /// Calls Invalidate on each command registered in Commands, in list order. It does nothing
        /// if none are registered.
        /// </summary>
        public virtual void InvalidateCommands()
        {
            foreach (IInvalidateCommand command in Commands)
            {
                command.Invalidate();
            }
        }

        public bool IsLocked
        {
            get
            {
                lock (_lock)
                {
                    return _lockCount > 0;                    
                }
            }
            // Setting true adds a lock and setting false removes one, so locks nest. For example,
            // setting true, true, then false leaves a count of 1, and IsLocked stays true.
            set
            {
                lock (_lock)
                {
                    int count = _lockCount;

                    if (value)
                    {
                        _lockCount++;
                    }
                    else
                    {
                        // Releasing at zero is ignored, so the count never goes below zero.
                        if(_lockCount > 0)
                            _lockCount--;
                    }

                    // Notification and invalidation happen only when the count changed, including
                    // 1 to 2, where IsLocked was already true. They run while _lock is still held.
                    if (count != _lockCount)
                    {
                        NotifyPropertyChanged("IsLocked");
                        InvalidateCommands();
                    }
                }
            }
        }
	
		#region Implementation of IDispose

        /// <summary>
        /// No cleanup is performed on close.
        /// </summary>
        public override void Close(object obj)
        {
        }

		#endregion
	}
}
