/*
 * A top-level point of view whose own setting is also its root setting, so it neither inherits nor
 * creates separate settings. Check-out locks the point of view and its setting separately, while
 * check-in and undo act recursively on the point of view alone. Update writes the setting before
 * the point of view. Delete runs in one transaction and closes the gap it leaves in the sibling
 * order.
 */
using System.Linq;

using QuateTo.Tools;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    internal sealed class RootPointOfView : PointOfViewBase
    {
        private ReportingPOVSetting rootSetting;

        public RootPointOfView(PointOfViews _parent, ReportingPOV _pov, ReportingPOVSetting _setting)
            : base(_parent, _pov)
        {
            rootSetting = _setting;
        }

        public override ReportingPOVSetting RootSetting
        {
            get { return rootSetting; }
        }

        public override ReportingPOVSetting Setting
        {
            get { return rootSetting; }
        }

        protected override bool Inherited
        {
            get { return false; }
        }

        public override bool CheckOutInternal()
        {
            DWCoreObjectUpdater.CheckOut(pov);
            DWCoreObjectUpdater.CheckOut(rootSetting);
            return true;
        }

        protected override bool CheckInInternal(string comment)
        {
            DWCoreObjectUpdater.CheckInRecursive(pov);
            return true;
        }

        protected override bool UndoCheckOutInternal()
        {
            DWCoreObjectUpdater.UndoCheckOutRecursive(pov);
            return true;
        }

        public override bool UpdateInternal()
        {
            DWCoreObjectUpdater.Update(rootSetting);
            DWCoreObjectUpdater.Update(pov);
            return true;
        }

        public override void DeleteInternal()
        {
            // Position and name are read before anything is deleted, then used after the records
            // are gone. The settings are copied with ToList so the loop does not enumerate the
            // live collection it deletes from.
            DWCoreObjectUpdater.ExecuteInTransaction(pov.Root(), PreclaimList, delegate()
            {
                int position = Position;
                IString name = GetName();

                foreach (ReportingPOVSetting setting in pov.ReportingPOVSettings.Values<ReportingPOVSetting>().ToList())
                {
                    DWCoreObjectUpdater.Delete(setting, PreclaimList);
                }

                DWCoreObjectUpdater.Delete(pov, PreclaimList);
                name.Delete();

                // Each later sibling moves up one place: deleting position 2 among positions 0 to
                // 4 turns 3 and 4 into 2 and 3, and each one is saved.
                parent.OnDeletePov(this);
                foreach (PointOfViewBase otherPov in parent)
                {
                    if (otherPov.Position > position)
                    {
                        otherPov.DWPointOfView.ChildOrder -= 1;
                        otherPov.UpdateInternal();
                    }
                }
            });
        }

        protected override bool CreateOwnSettings()
        {
            return false;
        }
    }
}
