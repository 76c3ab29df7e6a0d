using System;

namespace AlnoLix.ObjectModel
{
    // The connection a common object store logged on, or is logging out; null after a failed logon.
    public sealed class COSConnectionEventArgs : EventArgs
    {
        public COSConnectionEventArgs(ICOSConnection connection)
        {
            Connection = connection;
        }

        public ICOSConnection Connection { get; private set; }
    }
}
