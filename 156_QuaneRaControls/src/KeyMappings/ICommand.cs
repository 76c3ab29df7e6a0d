/*
 * Abstract command that reports success through Execute's bool result. Empty is one shared no-op
 * instance that always returns false and prints its own type name.
 */
using System;

namespace QuaneRaControls.KeyMappings
{
    public abstract class ICommand
    {
        public static readonly ICommand Empty = new EmptyCommand();

        private sealed class EmptyCommand : ICommand
        {
            public override bool Execute()
            {
                return false;
            }

            public override string ToString()
            {
                return String.Format("{0}", GetType().Name);
            }
        }
        
        public abstract bool Execute();
    }
}
