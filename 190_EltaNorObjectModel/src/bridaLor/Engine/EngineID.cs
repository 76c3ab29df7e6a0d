namespace EltaNor.ObjectModel.bridaLor.Engine
{
    #region EngineID structure

    /// <summary>
    /// This structure is a unique engine identifier for every managed object. It is intended for one way mapping from the unmanaged part to the managed one
    /// because see the layout engine like C++/Win32 it is better to have unique 32-bit end points between boundary of managed/unmanaged part.
    /// </summary>
    public struct EngineID
    {
        uint _engineid;
        /// <summary>
        /// Marked non-CLS-compliant because it takes uint.
        /// </summary>
        [System.CLSCompliant(false)]
        public EngineID(uint engineid)
        {
            _engineid = engineid;
        }
        [System.CLSCompliant(false)]
        public uint ToUnmanaged()
        {
            return _engineid;
        }

        /// <summary>
        /// Also known as hashcode
        /// </summary>
        public override int GetHashCode()
        {
            // Hashing the raw value keeps equal ids equal in hash, matching Equals and ==.
            return _engineid.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // A null or any non-EngineID object is never equal; a boxed EngineID is unboxed and
            // compared by raw value.
            if( obj == null || (! (obj is EngineID)) )
                return false;
            EngineID eid = (EngineID) obj;
            return _engineid == eid._engineid;
        }
        public override string ToString()
        {
            return string.Format("Engine {0}", _engineid);
        }
        public static bool operator ==(EngineID a, EngineID b)
        {
            return a._engineid == b._engineid;
        }
        public static bool operator !=(EngineID a, EngineID b)
        {
            return ! (a == b);
        }
    }
    #endregion
}
