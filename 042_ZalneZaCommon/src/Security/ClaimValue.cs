using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Security
{
    /// <summary>
    /// A kind of claim, known by its claim type URI.
    /// </summary>
    public sealed class Claim
    {
        public Claim(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }

        public override string ToString()
        {
            return Type;
        }
    }

    /// <summary>
    /// The values one identity holds for one claim; Value is the first of them.
    /// </summary>
    public sealed class ClaimValue
    {
        public ClaimValue(Claim claim, IEnumerable<string> values)
        {
            Claim = claim;
            Values = values.ToList();
        }

        public ClaimValue(Claim claim, string value)
            : this(claim, new[] { value })
        {
        }

        public Claim Claim { get; private set; }

        public IList<string> Values { get; private set; }

        public string Value
        {
            get { return Values.FirstOrDefault(); }
        }
    }
}
