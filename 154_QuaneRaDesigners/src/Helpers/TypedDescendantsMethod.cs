using System;
using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Designers.Helpers
{
    /// <summary>
    /// A wrapper that casts TypedEnum to DescendantsMethod
    /// </summary>
    internal class TypedDescendantsMethod :
        TypedEnum
    {
        /// <summary>
        /// Every constructor sets the enum type to DescendantsMethod, so the base class always
        /// treats values as that enum.
        /// </summary>
        private static Type _localType = typeof(DescendantsMethod);
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TypedDescendantsMethod"/> 
        /// with <b>null</b> value that represents the default value 
        /// for the corresponding list model property.
        /// </summary>
        public TypedDescendantsMethod()
        {
            // No value is passed to the base, leaving the null value that stands for the model
            // default.
            enumType = _localType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypedDescendantsMethod"/> 
        /// with the specified value.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when the value's type is incorrect.</exception>
        public TypedDescendantsMethod(DescendantsMethod value)
            : base(value)
        {
            enumType = _localType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypedDescendantsMethod"/> 
        /// with the specified value and type.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when the value's type is incorrect.</exception>
        public TypedDescendantsMethod(string value, QuaneRa.Executor.ListObjectModel.ValueType type)
            : base(value, type) 
        {
            // The value is parsed from text according to the given value type; the enum type is
            // set after the base constructor runs.
            enumType = _localType;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Lets a plain DescendantsMethod be assigned wherever this typed wrapper is expected.
        /// </summary>
        public static implicit operator TypedDescendantsMethod(DescendantsMethod value)
        {
            return new TypedDescendantsMethod(value);
        }

        #endregion            
    }
}
