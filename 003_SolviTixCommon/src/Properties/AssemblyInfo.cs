using System.Runtime.CompilerServices;

// The Oracle provider assembly that DbHandler loads by name builds OracleOperator with this assembly's text lookup (T, m).
[assembly: InternalsVisibleTo("SolviTix.Common.OracleProvider")]
