/*
 * Builds one MDX set expression from the rows of a member-selection DataView, with one term per
 * row. Each row's EXCLUDE_SELECTION flag sends its term to either an included or an excluded brace
 * list. A row with no MEMBER stands for the whole dimension; otherwise NUM_LEVELS, SKIP_LEVELS and
 * INCLUDE_BASE pick a Descendants-based term. When at least one exclusion exists, the result is
 * Except(included, excluded); otherwise it is the included list alone.
 */
using System;
using System.Data;
using System.Text;

namespace Ixritra.PM.MemberSelection
{
    /// <summary>
    /// Provides functionality related to building and using MDX
    /// expressions for member selections commonly utilized in planning
    /// systems.
    /// </summary>
    public class MemselHelper
    {
        /// <summary>
        ///  Turns a member selection set into an MDX expression.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the memberView parameter has no records in it.</exception>
        /// <exception cref="InvalidOperationException">Thrown if the memberView record(s) contain no included selections.</exception>
        public static string GenerateMDXFromMemberSet(DataView memberView, string dimName)
        {
            // Passes includeCalcs as true, so rows with no member expand with .AllMembers.
            return GenerateMDXFromMemberSet(memberView, dimName, true);
        }

        /// <summary>
        /// Turns a member selection set into an MDX expression.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the memberView parameter has no records in it.</exception>
        /// <exception cref="InvalidOperationException">Thrown if the memberView record(s) contain no included selections.</exception>
        public static string GenerateMDXFromMemberSet(DataView memberView, string dimName, bool includeCalcs)
        {
            // An empty view is rejected before anything is built.
            if (memberView.Count < 1)
            {
                throw new ArgumentOutOfRangeException("memberView", "The member set must contain at least one selection.");
            }

            string allMembersFlag = ".AllMembers";
            // In MDX, .AllMembers returns calculated members as well as stored ones, while
            // .Members returns only the stored ones.
            if (!includeCalcs)
            {
                allMembersFlag = ".Members";
            }

            StringBuilder includedMembers = new StringBuilder();
            StringBuilder excludedMembers = new StringBuilder();

            // Both builders start as "{", so a length of 1 means nothing has been added yet; the
            // separator check and the final checks rely on this.
            includedMembers.Append("{");
            excludedMembers.Append("{");

            int i;
            for (i = 0; i < memberView.Count; i++)
            {
                // The cast needs EXCLUDE_SELECTION to hold a bool; a DBNull value throws
                // InvalidCastException.
                bool excludeFlag = ((bool) memberView[i]["EXCLUDE_SELECTION"]);

                StringBuilder memselMDX = includedMembers;
                if (excludeFlag)
                {
                    memselMDX = excludedMembers;
                }
                // A length above 1 means this list already holds a term and needs a separator; the
                // first term follows the brace directly.
                if (memselMDX.Length > 1)
                {
                    memselMDX.Append(", ");
                }

                // A null or empty MEMBER selects every member of the dimension.
                if ( (memberView[i]["MEMBER"] == DBNull.Value) || (memberView[i]["MEMBER"].ToString() == string.Empty) )
                {
                    // if no dimName specified use first record to get one
                    if (dimName == null)
                    {
                        // With no dimName, the DIMENSION of the first row is used for every such
                        // row, not the current row's value.
                        memselMDX.Append(memberView[0]["DIMENSION"].ToString());
                    }
                    else
                    {
                        memselMDX.Append(dimName);
                    }
                    memselMDX.Append(allMembersFlag);
                }
                else
                {
                    int numLevels = (int) memberView[i]["NUM_LEVELS"];
                    int skipLevels = (int) memberView[i]["SKIP_LEVELS"];
                    bool includeBase = (bool) memberView[i]["INCLUDE_BASE"];
                    string memberName = memberView[i]["MEMBER"].ToString();
                    // When dimName is given, MEMBER is treated as a key, so "[Account]" and "A1"
                    // give "[Account].&[A1]"; otherwise MEMBER is used as written.
                    if (dimName != null)
                    {
                        memberName = dimName + ".&[" + memberView[i]["MEMBER"].ToString() + "]";
                    }

                    // NUM_LEVELS 0 yields the member alone.
                    if (numLevels == 0)
                    {
                        memselMDX.Append(memberName);
                    }
                    else
                    {
                        // For member M, includeBase true gives "Descendants(M, 1,
                        // SELF_AND_BEFORE)", which is M and its children; false gives only the
                        // children.
                        if (numLevels == 1 && skipLevels == 0)
                        {
                            // use the SELF/SELF_AND_BEFORE functions to be more efficient
                            memselMDX.Append("Descendants(");
                            memselMDX.Append(memberName);
                            memselMDX.Append(", 1, ");
                            if (includeBase)
                            {
                                memselMDX.Append("SELF_AND_BEFORE)");
                            }
                            else
                            {
                                memselMDX.Append("SELF)");
                            }
                        }
                        else if (numLevels == -1)
                        {
                            // use SELF_AND_AFTER for more efficiency
                            memselMDX.Append("Descendants(");
                            memselMDX.Append(memberName);
                            // NUM_LEVELS -1 takes every level below M; starting at distance 0
                            // keeps M itself, while distance 1 leaves it out.
                            if (includeBase)
                            {
                                memselMDX.Append(", 0, ");
                            }
                            else
                            {
                                memselMDX.Append(", 1, ");
                            }
                            memselMDX.Append("SELF_AND_AFTER)");
                        }
                        else if (skipLevels == -1)
                        {
                            // use LEAVES for better performance
                            if (includeBase)
                            {
                                // SKIP_LEVELS -1 selects the leaf descendants, using 999999 as the
                                // depth bound; with includeBase, M is placed before the leaves
                                // inside an inner set.
                                memselMDX.AppendFormat("{{{0}, ", memberName);
                            }

                            memselMDX.AppendFormat("Descendants({0}, 999999, LEAVES)", memberName);
                            if (includeBase)
                            {
                                memselMDX.Append("}");
                            }
                        }
                        else if (skipLevels == -2)
                        {
                            // SKIP_LEVELS -2 yields every member on M's level, for example
                            // "M.Level.AllMembers".
                            memselMDX.Append(memberName);
                            memselMDX.Append(".Level");
                            memselMDX.Append(allMembersFlag);
                        }
                        else if (skipLevels == 0)
                        {
                            // With NUM_LEVELS 2 and no base, the result is "Except(Descendants(M,
                            // 2, SELF_AND_BEFORE), {M})", which covers levels 1 to 2; with the
                            // base, the Except is left off.
                            if (!includeBase)
                            {
                                memselMDX.Append("Except(");
                            }
                            memselMDX.AppendFormat("Descendants({0}, {1}, SELF_AND_BEFORE)", memberName, numLevels);
                            if (!includeBase)
                            {
                                memselMDX.AppendFormat(", {{{0}}})", memberName);
                            }
                        }
                        else
                        {
                            // no wrapper with self_and_before available so add our own
                            if (includeBase)
                            {
                                memselMDX.AppendFormat("{{{0}, ", memberName);
                            }
                            // Skips the first skipLevels levels. For NUM_LEVELS 2 and SKIP_LEVELS
                            // 1, superNumLevels is 3: levels 0 to 3 minus levels 0 to 1 leaves
                            // levels 2 to 3. M falls in the removed range, so includeBase adds it
                            // back in the outer braces.
                            int superNumLevels = numLevels + skipLevels;
                            memselMDX.AppendFormat("Except(Descendants({0}, {1}, SELF_AND_BEFORE), ", memberName, superNumLevels);
                            memselMDX.AppendFormat("Descendants({0}, {1}, SELF_AND_BEFORE))", memberName, skipLevels);
                            if (includeBase)
                            {
                                memselMDX.Append("}");
                            }
                        }
                    }
                }
            }

            // Only the opening brace here means every row was an exclusion, and an Except with an
            // empty base is never built.
            if (includedMembers.Length == 1)
            {
                throw new InvalidOperationException("Member selection set has no included selections");
            }

            includedMembers.Append("}");
            excludedMembers.Append("}");

            StringBuilder mdx = includedMembers;
            // Once closed, an empty excluded list is "{}" with length 2, so a length of 3 or more
            // means at least one exclusion.
            if (excludedMembers.Length >= 3)
            {
                mdx = new StringBuilder();
                mdx.Append("Except(");
                mdx.Append(includedMembers.ToString());
                mdx.Append(", ");
                mdx.Append(excludedMembers.ToString());
                mdx.Append(")");
            }

            return mdx.ToString();
        }


    }
}
