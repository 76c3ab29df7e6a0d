using System;
using QuaneRa.Executor.ListObjectModel;
using System.Xml.Serialization;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition
{
    public abstract class ElementDefinition
    {
        public abstract string Definition { get; }

        public abstract string DisplayString { get; }

        /// <summary>
        /// Kept out of XML serialization; only Definition and DisplayString are written.
        /// </summary>
        [XmlIgnore]
        public abstract TypedString TypedDefinition { get; set; }

        protected TypedString typedString;

        #region Equals members

        /// <summary>
        /// Equality stays reference-based unless a subclass overrides Equals, so two distinct
        /// elements with the same Definition are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Check for equality
        /// </summary>
        /// <param name="left">First element to check for equality</param>
        /// <param name="right">second element to check for equality</param>
        public static bool operator ==(ElementDefinition left, ElementDefinition right)
        {
            // object.Equals handles null on either side before calling the virtual Equals, so
            // comparing with null never throws; using == on the operands here would recurse into
            // this operator.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Check for not equality
        /// </summary>
        /// <param name="left">First element to check for not equality</param>
        /// <param name="right">second element to check for not equality</param>
        public static bool operator !=(ElementDefinition left, ElementDefinition right)
        {
            return !object.Equals(left, right);
        }
        #endregion

        internal abstract ElementDefinition Clone();
    }
}
