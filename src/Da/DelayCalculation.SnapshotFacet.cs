/*
 * Adds to the snapshot facet struct a tag field hidden from debugger views.
 */
using System.Diagnostics;

namespace Da
{
    public static partial class DelayCalculation
    {
        internal partial struct SnapshotFacet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
        }
    }
}
