/*
 * Handles the refresh, save, delete, check-out/check-in, reordering and service-lookup side of the
 * point-of-view wrapper over a stored ReportingPOV record. Update, Delete and the write phase of
 * Move run inside DWCoreObjectUpdater.ExecuteNoCheckIn, and then raise the matching event if
 * anyone has subscribed. A view whose parent collection sits in the root folder also owns the
 * shared name string, so Update, CheckOut and CheckIn carry that string along with the record.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    using QuateTo.ObjectModel;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.Common;
    using System;
    using System.Collections.Generic;

    internal abstract partial class PointOfViewBase
    {
        #region IUpdatable Members

        public bool Refresh()
        {
            // Reloads the record, its shared name string and its setting before any cached state
            // is dropped.
            this.pov.Refresh( true );
             this.Name.Refresh();
            this.Setting.Refresh( true );

            // Clearing these caches makes the History and ContextObject getters build fresh
            // wrappers on their next read.
            this.history = null;
            this.contextObject = null;

            if( this.Refreshed != null )
            {
                this.Refreshed( this, EventArgs.Empty );
            }

            return true;
        }

        public bool Update()
        {
            DWCoreObjectUpdater.ExecuteNoCheckIn( delegate()
            {
                this.UpdateInternal();

                // Only a root-folder view owns the shared name string, so only that view saves it.
                if( this.IsRootSetting )
                {
                     this.Name.Update();
                }
            } );

            if( this.Updated != null )
            {
                this.Updated( this, EventArgs.Empty );
            }

            return true;
        }

        public bool Delete()
        {
            DWCoreObjectUpdater.ExecuteNoCheckIn( this.DeleteInternal );

            if( this.Deleted != null )
            {
                this.Deleted( this, EventArgs.Empty );
            }

            return true;
        }

        public event EventHandler<EventArgs> Refreshed;

        public event EventHandler<EventArgs> Updated;

        public event EventHandler<EventArgs> Deleted;
        #endregion

        #region ICheckable Members

        public bool CanCheckOut( CheckOutFlag flag )
        {
            // The flag argument is ignored; check-out is allowed unless another person holds the
            // record.
            return !this.pov.IsCheckedOutByOtherPerson;
        }

        public bool CheckOut()
        {
            this.CheckOutInternal();

            if( this.IsRootSetting )
            {
                 this.Name.CheckOut();
            }

            return true;
        }

        public bool CheckIn()
        {
            return this.CheckIn( null );
        }

        public bool CheckIn( string comment )
        {
            // The name is fetched before CheckInInternal runs, and GetName searches the project's
            // shared-string trash can when Name is null, so the string can still be checked in
            // after Name stops returning it.
            IString name = this.IsRootSetting ?
                this.GetName() :
                null;

            this.CheckInInternal( comment );

            if( name != null )
            {
                 name.CheckIn( comment );
            }

            return true;
        }

        public bool UndoCheckOut()
        {
            return this.UndoCheckOutInternal();
        }
        #endregion

        #region ISortableAndReparentableTreeObject implementation

        public bool Move( int newPosition )
        {
            // Only positions 1 to 10 are accepted; anything else returns false with nothing
            // changed.
            if( newPosition <= 0 ||
                newPosition > 10 )
            {
                return false;
            }

            List<IPointOfView> povs = new List<IPointOfView>();

            // Moving up from 5 to 2 shifts the siblings at 2, 3 and 4 to 3, 4 and 5; the
            // conditions exclude this view itself.
            if( newPosition < this.Position )
            {
                foreach( PointOfViewBase p in this.parent )
                {
                    if( p.Position >= newPosition &&
                        p.Position < this.Position )
                    {
                        p.pov.ChildOrder++;
                        povs.Add( p );
                    }
                }
            }
            else
                if( newPosition > this.Position )
                {
                    // Moving down from 2 to 5 shifts the siblings at 3, 4 and 5 to 2, 3 and 4.
                    foreach( PointOfViewBase p in this.parent )
                    {
                        if( p.Position > this.Position &&
                            p.Position <= newPosition )
                        {
                            p.pov.ChildOrder--;
                            povs.Add( p );
                        }
                    }
                }
                else
                {
                    // Same position: nothing to shift or save.
                    return true;
                }

            DWCoreObjectUpdater.ExecuteNoCheckIn( delegate()
            {
                // Parking this view at 11, outside the accepted 1 to 10 range, keeps its order
                // distinct from every shifted sibling while they are saved one by one; the final
                // position is written last.
                this.pov.ChildOrder = 11;
                this.UpdateInternal();

                foreach( PointOfViewBase p in povs )
                {
                    p.UpdateInternal();
                }

                this.pov.ChildOrder = newPosition;
                this.UpdateInternal();
            } );

            return true;
        }

        #endregion

        #region IRepositoryObjectServiceProvider Members

        public T Service<T>()
            where T : class
        {
            // Services are resolved by the updater against the underlying record, keyed to the
            // ReportingPOV type.
            return DWCoreObjectUpdater.StandardServices<T>(
               this.pov,
               typeof( ReportingPOV ) );
        }
        #endregion
    }
}
