using System;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Scope in which the context writes bare column names, as the column list of an INSERT and
    /// the SET list of an UPDATE take them; disposing it restores the context's setting.
    /// </summary>
    internal sealed class ExecutionContextForInsertOrUpdate : IDisposable
    {
        private readonly ExecutionContext _context;
        private readonly bool _fullColumnName;

        public ExecutionContextForInsertOrUpdate(ExecutionContext context)
        {
            _context = context;
            _fullColumnName = context.FullColumnName;
            context.FullColumnName = false;
        }

        public void Dispose()
        {
            _context.FullColumnName = _fullColumnName;
        }
    }
}
