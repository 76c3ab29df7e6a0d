/*
 * Supplies base types for the list object model. GenericList copies element by element through
 * each item's DeepCopy. ArrayBase makes the public Add and Insert throw, so derived collections
 * add items only through SafeAdd and SafeInsert. TypedBase holds a caption and default
 * formula-name and value-type answers, which typed subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public class GenericList<T> : List<T> where T : class, IDeepCopyObject<T>
    {
        public GenericList<T> DeepCopy()
        {
            // Builds a new list of element copies. A null element makes value.DeepCopy() throw
            // NullReferenceException.
            GenericList<T> copy = new GenericList<T>();
            foreach (T value in this)
            {
                copy.Add(value.DeepCopy());
            }
            return copy;
        }
    }

    public class ArrayBase : ArrayList
    {
        public override int Add(Object value)
        {
            // Adding through the ArrayList or IList surface always throws. Items enter only
            // through SafeAdd.
            throw new Exception();
        }

        public override void Insert(int index, Object value)
        {
            throw new Exception();
        }

        protected virtual int SafeAdd(Object value)
        {
            return base.Add(value);

        }
        protected virtual void SafeInsert(int index, Object value)
        {
            base.Insert(index, value);

        }

    }

    public class TypedBase
    {
        protected string capt;

        [XmlIgnore()]
        public virtual string Caption
        {
            get
            {
                return capt;
            }
            set
            {
                this.capt = value;
            }
        }

        [XmlIgnore()]
        public virtual string FormulaUName
        {
            get
            {
                return string.Empty;
            }
        }

        [XmlIgnore()]
        public virtual ValueType Type
        {
            get
            {
                return ValueType.Value;
            }
            // The setter discards the value, so this base type always reports ValueType.Value.
            set
            { }
        }
        public override string ToString()
        {
            // Returns Caption, which is null until one is set.
            return this.Caption;
        }
    }
}
