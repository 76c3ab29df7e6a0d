/*
 * Event data that carries one engine context; only this assembly can create it, and Engine returns
 * that context unchanged.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    public class EngineAddedEventArgs : EventArgs
    {
        private IEngineContext _engine;

        internal EngineAddedEventArgs(IEngineContext engine)
        {
            _engine = engine;
        }

        public IEngineContext Engine
        {
            get { return _engine; }
        }
    }
}
