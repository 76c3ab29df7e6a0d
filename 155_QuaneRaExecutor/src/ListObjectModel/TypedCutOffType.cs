/*
 * Declares two TypedEnum wrappers, one for CutOffType and one for AggregationFunction. Each holds
 * either a literal enum value or a formula string. Each constructor stores its own enum type in
 * enumType after the base constructor runs. Implicit operators allow direct assignment from each
 * plain enum.
 */
using System;
using System.Collections.Generic;


namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedCutOffType : TypedEnum
    {
        public TypedCutOffType()
        {
            this.enumType = localType;
        }

        public TypedCutOffType(CutOffType value)
            : base(value)
        {
            this.enumType = localType;
        }


        public TypedCutOffType(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedCutOffType(CutOffType value)
        {
            return new TypedCutOffType(value);
        }

        static Type localType = typeof(CutOffType);
    }

    /// <summary>
    /// Same pattern as TypedCutOffType, with typeof(AggregationFunction) recorded in enumType.
    /// </summary>
    public class TypedAggregationFunction : TypedEnum
    {
        public TypedAggregationFunction()
        {
            this.enumType = localType;
        }

        public TypedAggregationFunction(AggregationFunction value)
            : base(value)
        {
            this.enumType = localType;
        }


        public TypedAggregationFunction(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedAggregationFunction(AggregationFunction value)
        {
            return new TypedAggregationFunction(value);
        }

        static Type localType = typeof(AggregationFunction);

    }
}
