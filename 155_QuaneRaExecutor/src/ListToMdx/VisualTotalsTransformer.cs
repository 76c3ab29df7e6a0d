    /*
     * Builds the MDX text for one calculated definition that wraps an input set in a VisualTotals
     * call, and records the name other MDX must use to refer to it. Transform reads settings from
     * the shared ListTransformer (DynamicMode, DoubleQuotes, PartOfSetName, MeasureDimension) and
     * writes flags back to it (UsesFormula, DynamicCalculationError). In static mode the output is
     * a named Set. In dynamic mode it is a hidden calculated member on the measure dimension whose
     * value is the set expression as a string, so NamedSet becomes a StrToSet(CStr(...)) wrapper
     * around that member. Result and NamedSet stay null until Transform has run.
     */
    namespace QuaneRa.Executor.ListToMdx
        {
        using System.Text;
        using QuaneRa.Executor.ListObjectModel;

        internal class VisualTotalsTransformer
            {
            /// <summary>
            /// The definition fragment only, beginning with two spaces and without a WITH keyword,
            /// so a caller can append it to other definitions.
            /// </summary>
            private string m_strMdx;
            /// <summary>
            /// The reference to the definition: a bare set name in static mode, a
            /// StrToSet(CStr(member)) expression in dynamic mode.
            /// </summary>
            private string m_strNamedSet;

            public string Result
                {
                get
                    {
                    return m_strMdx;
                    }
                }

            public string NamedSet
                {
                get
                    {
                    return this.m_strNamedSet;
                    }
                }

            public void Transform(ListTransformer listTransformer, VisualTotals visualTotals, string strInputSet)
                {
                if (listTransformer.DynamicMode)
                    {
                    // In dynamic mode the definition is a calculated member, so its name is
                    // qualified by the measure dimension; with PartOfSetName "P" this gives
                    // MeasureDimension + ".[__P_visualtotals]".
                    m_strNamedSet = listTransformer.MeasureDimension + ".[__" + listTransformer.PartOfSetName + "_visualtotals]";
                    }
                else
                    {    
                    m_strNamedSet = "[__" + listTransformer.PartOfSetName + "_visualtotals]";
                    }

                StringBuilder sbMdx = new StringBuilder(4096);

                // In dynamic mode the whole set expression sits inside an MDX string literal, so
                // its double quotes are doubled to stay literal characters.
                if (listTransformer.DynamicMode && listTransformer.DoubleQuotes)
                    strInputSet = strInputSet.Replace("\"", "\"\"");

                if (listTransformer.DynamicMode)
                    {
                    sbMdx.Append("  Member ");
                    }
                else
                    {
                    sbMdx.Append("  Set ");
                    }

                sbMdx.Append(m_strNamedSet);
                sbMdx.Append(" as   '");
                if (listTransformer.DynamicMode)
                    {
                    // This opening double quote starts the string literal holding the member's
                    // value, inside the single-quoted definition.
                    sbMdx.Append("\"");
                    }
                sbMdx.Append("{ VisualTotals(");
                sbMdx.Append(strInputSet);
                
                // The VisualTotals pattern is itself a string argument, so inside the outer
                // dynamic-mode literal its quotes must be doubled.
                if (listTransformer.DynamicMode)
                    {
                    sbMdx.Append(", \"\"");
                    }
                else
                    {
                    sbMdx.Append(", \"");
                    }

                // A missing or empty pattern falls back to "* ". In static mode, input
                // "{[A].Members}" and PartOfSetName "P" give: Set [__P_visualtotals] as '{
                // VisualTotals({[A].Members}, "* ") }'.
                if (visualTotals.Pattern == null || visualTotals.Pattern.Value.Length == 0)
                    {
                    sbMdx.Append("* ");
                    }
                else
                    {
                    string s = visualTotals.Pattern.Value;
                    // Single quotes are doubled because the text lands inside the single-quoted
                    // definition; double quotes are doubled only in dynamic mode. When
                    // DoubleQuotes is false, the pattern is appended unescaped.
                    if (listTransformer.DoubleQuotes)
                        {
                        s = s.Replace("'", "''");
                        if (listTransformer.DynamicMode)
                            s = s.Replace("\"", "\"\"");
                        }

                    sbMdx.Append(s);
                    // A formula-typed pattern marks the transformer; ServerListExecutor.Calculate
                    // checks UsesFormula to decide whether to throw ExceptionFormulaInList.
                    if(visualTotals.Pattern.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
                        {
                        listTransformer.UsesFormula = true;
                        }
                    }

                // Closes the pattern literal, the VisualTotals call and the set braces, matching
                // the quote style opened above.
                if (listTransformer.DynamicMode)
                    {
                    sbMdx.Append("\"\") }");
                    }
                else
                    {
                    sbMdx.Append("\") }"); 
                    }

                if (listTransformer.DynamicMode)
                    {
                    sbMdx.Append("\"");
                    }
                sbMdx.Append("' ");

                if (listTransformer.DynamicMode)
                    {
                    // The dynamic helper member is marked visible=0, which hides it.
                    sbMdx.Append(",visible=0 ");
                    }

                if (listTransformer.DynamicMode)
                    {
                    // Generated text over 32000 characters only raises DynamicCalculationError;
                    // the MDX is still built and returned.
                    if (sbMdx.Length > 32000)
                        listTransformer.DynamicCalculationError = true;
                    // Callers turn the member's string value back into a set through this wrapper,
                    // e.g. StrToSet(CStr(M.[__P_visualtotals])).
                    m_strNamedSet = "StrToSet(CStr(" + m_strNamedSet + "))";
                    }

                m_strMdx = sbMdx.ToString();
                }
            }
        }
