/*
 * Holds one report snapshot parameter: a variable context object paired with a string value, owned
 * by a parent ReportSnapshot. The Variable getter drops its reference once the wrapped variable is
 * marked deleted, and the setter accepts only variable-type objects. LoadXml reads a variable id
 * and a value, resolving the id through the parent's catalog and report context, while SaveXml
 * writes the same two elements.
 */
using QuateTo.Tools.Xml;
using System;
using EltaNor.Common;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportSnapshotParameter : IReportSnapshotParameter
    {
        public ReportSnapshotParameter(ReportSnapshot _parent)
        {
            parent = _parent;
        }

        public EltaNor.Common.IContextObject Variable
        {
            get
            {
                // Once the wrapped variable reports IsDeleted, the field is reset to null, so this
                // read and later ones return null.
                if (variable != null)
                    if (variable.InnerObject != null)
                        if (((QuateTo.ObjectModel.IVariableBase)variable.InnerObject).IsDeleted)
                        {
                            variable = null;
                        }
                return variable;
            }
            set
            {
                // Null or non-variable assignments are ignored, leaving the previous variable in
                // place.
                if (value == null)
                    return;
                if (value.Type != EltaNor.Common.ContextObjectType.Variable)
                    return;
                variable = value;
            }
        }


        public string Value
        {
             get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }



        public override string ToString()
        {
            return string.Format("SnapshotParameter ({0})", variable);
        }

        public override bool Equals(object obj)
        {
            // Parameters are equal when they share the same parent and the same variable
            // reference; Value is not compared.
            return AlnoLix.ObjectModel.DWCoreObjectUpdater.Equals(this, obj, (a, b) => a.parent == b.parent && a.variable == b.variable);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region Load & Save methodes
        public bool LoadXml(QuateTo.Tools.Xml.XmlLoader loader, EltaNor.Common.ContextObjectIDManager updater)
        {
            EltaNor.Common.ContextObjectID variableId;

            if (!loader.ReadElement("Variable", out variableId))
                return false;

            // A non-null updater may remap the stored id before it is resolved.
            if (updater != null)
                updater.Update(ref variableId);

            variable = variableId.FindContextObject(parent.Parent.Catalog.Parent, parent.ReportDefinitionContext.ContextObject);

            // Value is read after Variable; if this read fails, false is returned with the
            // variable already replaced.
            if (!loader.ReadElement("Value", out value))
                return false;


            return true;
        }

        public void SaveXml(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            // A parameter without a variable writes no SnapshotParameter element at all.
            if (variable == null)
                return;

            builder.BeginElement("SnapshotParameter");

            builder.AddElement("Variable", variable.ID);

            builder.AddElement("Value", value);

            builder.EndElement();
        }
        #endregion

        private ReportSnapshot parent;
        private EltaNor.Common.IContextObject variable;
        private string value;
    }
}
