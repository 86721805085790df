/*
 * Declares two enumerations naming index value kinds and part kinds.
 */
using System;

using FREngine;

namespace OBSPluginProcessingIndexManagerPro
{
    /// <summary>
    /// Members get implicit values zero through four, in declared order.
    /// </summary>
    public enum TheIndexTypes { Formated, Text, Number, Date, Decimal };
    public enum ThePartTypes { Alphabetic, Number, Alphanumeric };

}
