/*
 * Carries a cube as a read-only value; only this assembly can construct it.
 */
using System;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class CubeEventArgs : EventArgs
    {
        ICube _cube;

        internal CubeEventArgs(ICube cube)
        {
            _cube = cube;
        }

        public ICube Cube
        {
            get
            {
                return _cube;
            }
        }
    }
}
