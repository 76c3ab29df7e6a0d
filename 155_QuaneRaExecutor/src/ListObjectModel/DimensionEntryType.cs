/*
 * Element, set or tuple; no XML mapping, Element is the default.
 */
using System;
using System.Collections.Generic;

namespace QuaneRa.Executor.ListObjectModel
{
    public enum DimensionEntryType
    {
        Element,
        Set,
        Tuple
    }
}
