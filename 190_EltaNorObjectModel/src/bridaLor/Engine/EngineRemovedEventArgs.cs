/*
 * Event data that carries the engine context being removed; the context is set once at
 * construction and exposed read-only.
 */
using System;

using QuateTo.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    public class EngineRemovedEventArgs : EventArgs
    {
        private IEngineContext _engine;

        internal EngineRemovedEventArgs(IEngineContext engine)
        {
            _engine = engine;
        }

        public IEngineContext Engine
        {
            get { return _engine; }
        }
    }
}
