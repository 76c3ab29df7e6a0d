/*
 * Identifies a job by a non-blank string compared case-insensitively, and serves as a key type for
 * the registry. Create rejects null or white-space input with ArgumentException. FromJob returns
 * the instance a job class publishes in its public "ID" field.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using ZalneZa.Common.CommandLine.Registry;

namespace ZalneZa.Common.ConsoleTools
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class JobId : IRegistryKey
    {
        public const bool CmpIgnoreCase = true;

        private readonly string _id;

        private JobId( string id )
        {
            _id = id;
        }

		public string AsString
		{
			get
			{
				return _id;
			}
		}

	    internal static bool IgnoreCase
        {
            get { return CmpIgnoreCase; }
        }

        private string DebuggerDisplay
        {
            get { return string.Format("{0}: {1}", GetType().Name, _id); }
        }

        public static JobId Create( string id )
        {
            if ( string.IsNullOrWhiteSpace( id ) )
            {
                throw new ArgumentException( string.Format( "'id' must not be null or white-space string. Got: '{0}'", id ?? "<null>" ), "id" );
            }
            JobId a = new JobId( id );
            return a;
        }

        /// <summary>
        /// GetField finds only a public field named exactly "ID". For a static field, the object
        /// passed to GetValue is ignored. A field of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static JobId FromJob( Type t )
        {
            FieldInfo idField = t.GetField( "ID" );
            if ( idField == null )
            {
                throw new NotImplementedException( string.Format( "The field 'ID' must be implemented on type {0}. e.g.:{1}\tpublic static readonly JobId ID = JobId.Create(\"my-job-name\");", t.Name, Environment.NewLine ) );
            }
            JobId result = (JobId)idField.GetValue( t );
            return result;
        }

        public override bool Equals(object obj)
        {
            JobId other = obj as JobId;
            if ( other == null )
            {
                return false;
            }
            return string.Compare( _id, other._id, CmpIgnoreCase ) == 0;
        }

        public override int GetHashCode()
        {
            // Lowercasing gives "Job" and "job" the same hash, as Equals also treats them as
            // equal.
            return _id.ToLower().GetHashCode();
        }
    }
}
