namespace AlnoLix.ObjectModel
{
    // selfAndChildren and selfAndParent *must* be checked first when
    // checking that it is possible to checkout 
    public enum CheckOutFlag
    {
        /// <summary>
        /// Self checks only this object. The other values also bring in children or the parent.
        /// </summary>
        Self,
        Children,
        SelfAndChildren,
        Parent,
        SelfAndParent,
        // The checks 192 asks CanCheckOut about.
        CopyOnWrite, MakePublic, MassCheckIn, New, SharedRead, SharedWrite
    }
}
