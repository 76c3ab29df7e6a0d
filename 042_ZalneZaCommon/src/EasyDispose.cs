using System;

namespace ZalneZa.Common
{
    /// <summary>
    /// IDisposable made easy: either derive and override DestroyManagedResources, or pass the
    /// action to run on dispose. Dispose runs the clean-up once; later calls do nothing.
    /// </summary>
    public class EasyDispose : IDisposable
    {
        private readonly Action _onDispose;

        protected EasyDispose()
        {
        }

        public EasyDispose(Action onDispose)
        {
            _onDispose = onDispose;
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
                return;

            IsDisposed = true;
            DestroyManagedResources();
            GC.SuppressFinalize(this);
        }

        protected virtual void DestroyManagedResources()
        {
            if (_onDispose != null)
                _onDispose();
        }
    }
}
