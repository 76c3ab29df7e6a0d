/*
 * Follows the dispose pattern with an empty cleanup; calling Dispose suppresses the finalizer.
 */
using System;

namespace EltaNor.Common
{
  public class DisposeChecker : IDisposable
  {
    public DisposeChecker()
    { }
    ~DisposeChecker()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    private void Dispose(bool disposing)
    {
    }
  }
}
