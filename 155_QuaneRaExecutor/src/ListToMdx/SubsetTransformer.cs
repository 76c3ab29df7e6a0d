/*
 * Turns a list's subset element into MDX that keeps a slice of the input set with Head, Tail or
 * Subset. Transform emits it as a named set, or in dynamic mode as a hidden calculated member
 * holding the set text; when the ListTransformer asks for a single set, only the bare expression
 * is produced. It also switches off optimization and raises UsesFormula when any value it copies
 * is a formula.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using QuateTo.Tools;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Executor.Resources;

#endregion

namespace QuaneRa.Executor.ListToMdx
{
    /// <summary>
    /// Transform list's subsets into MDX
    /// </summary>
    internal class SubsetTransformer
    {
        /// <summary>
        /// Definition text, or the bare function call in single-set mode.
        /// </summary>
        private string m_strMdx = null;
        /// <summary>
        /// Example: [__L1_subset] for PartOfSetName "L1"; in dynamic mode it is prefixed with
        /// MeasureDimension and finally wrapped in StrToSet(CStr(...)). It is set even in
        /// single-set mode, where no definition with that name is emitted.
        /// </summary>
        private string m_strNamedSet = null;

        /// <value>Result of Transform</value>
        public string Result { get { return m_strMdx; } }
        /// <value>Complety qualified subset name</value>
        public string NamedSet { get { return m_strNamedSet; } }

        /// <summary>Transforms a subset into MDX</summary>
        /// <param name="listTransformer">Current ListTransformer instance</param>
        /// <param name="subset">subset to transform</param>
        /// <param name="strInputSet">Input MDX set</param>
        public void Transform(ListTransformer listTransformer, Subset subset, string strInputSet)
        {
            //No possible optimization in subset case, because this element limits the number of returned elements
            listTransformer.UsePossibleOptimization = ListTransformer.PossibleOptimization.NoOptimization;

            if (listTransformer.DynamicMode)
                m_strNamedSet = listTransformer.MeasureDimension +
                    ".[__" + listTransformer.PartOfSetName + "_subset]";
            else
                m_strNamedSet = "[__" + listTransformer.PartOfSetName + "_subset]";

            StringBuilder builder = new StringBuilder(4096);

            if (!listTransformer.MakeOneSet)
            {
                if (listTransformer.DynamicMode)
                    builder.Append("  Member ");
                else
                    builder.Append("  Set ");

                builder.Append(m_strNamedSet);

                builder.Append(" as   '");

                if (listTransformer.DynamicMode)
                    builder.Append("\"");

                builder.Append("{ ");
            }

            /**
            * MdxSetFct 
            *        := "Head(" MdxSetExpr "," NumericValueExpr ")" 
            *        | "Tail(" MdxSetExpr "," NumericValueExpr ")" 
            *        | "Subset( "MdxSetExpr "," NumericValueExpr "," NumericValueExpr ")"
            **/

            if (subset.Head != null)
            {
                // Only whether Head or Tail is present picks the function, with Head first; the
                // number of members comes from Count.
                builder.Append("Head(");
                builder.Append(strInputSet);
            }
            else
            {
                if (subset.Tail != null)
                {
                    builder.Append("Tail(");
                    builder.Append(strInputSet);
                }
                else
                {
                    // With neither Head nor Tail the call is Subset(set, start[, count]), and the
                    // start defaults to 0.
                    builder.Append("Subset(");
                    builder.Append(strInputSet);
                    builder.Append(", ");

                    if (subset.MemberUName != null && subset.MemberUName.Value != null &&
                        subset.MemberUName.Value.Length > 0)
                    {
                        // Start relative to a member: MDX Rank is 1-based and Subset is 0-based,
                        // hence the -1. Example: a member ranked 3 with Start "2" gives
                        // Subset(set, Rank(...)-1+2, ...), which begins at zero-based index 4.
                        builder.Append("Rank(");
                        builder.Append(subset.MemberUName.Value);
                        builder.Append(",{");
                        builder.Append(strInputSet);
                        builder.Append(",");
                        builder.Append(listTransformer.OlapList.HierarchyUName.Value);
                        builder.Append(".DefaultMember})-1");

                        if (subset.Start != null)
                        {
                            builder.Append("+");
                            builder.Append((string) subset.Start);

                            if (subset.Start.Type == ListObjectModel.ValueType.Formula)
                                listTransformer.UsesFormula = true;
                        }

                        if (subset.MemberUName.Type == ListObjectModel.ValueType.Formula)
                            listTransformer.UsesFormula = true;
                    }
                    else
                    {
                        if (subset.Start != null)
                        {
                            builder.Append((string) subset.Start);

                            if (subset.Start.Type == ListObjectModel.ValueType.Formula)
                                listTransformer.UsesFormula = true;
                        }
                        else
                            builder.Append("0");
                    }
                }
            }

            // Count, when present, becomes the last argument of whichever function was chosen.
            if (subset.Count != null)
            {
                builder.Append(", ");
                builder.Append((string) subset.Count);

                if (subset.Count.Type == ListObjectModel.ValueType.Formula)
                    listTransformer.UsesFormula = true;
            }

            builder.Append(")");

            if (!listTransformer.MakeOneSet)
            {
                builder.Append(" }");

                if (listTransformer.DynamicMode)
                    builder.Append("\"");

                builder.Append("' ");

                if (listTransformer.DynamicMode)
                    builder.Append(",visible=0 ");

                if (listTransformer.DynamicMode)
                {
                    // In dynamic mode, definitions longer than 32000 characters set
                    // DynamicCalculationError on the ListTransformer; the text is still returned.
                    if (builder.Length > 32000)
                        listTransformer.DynamicCalculationError = true;

                    m_strNamedSet = "StrToSet(CStr(" + m_strNamedSet + "))";
                }
            }

            m_strMdx = builder.ToString();
        }
    }
}
