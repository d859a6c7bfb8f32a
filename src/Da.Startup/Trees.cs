/*
 * Builds one shared placeholder tree node with id -9999, empty edge lists, no parent edge and
 * zeroed Reingold–Tilford layout values. The static constructor then points that layout's thread
 * at Da.Trees.emptyNode.
 */
using Da.Cs;
using System.Collections.Generic;
using System.Diagnostics;

namespace Da.Startup
{
    internal static class Trees
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Da.Trees.TreeNode emptyNode =
                      new Da.Trees.TreeNode(
                            -9999,
                            null,
                            new List<Da.Trees.TreeEdge>(),
                            new List<Da.Trees.TreeEdge>(),
                            Microsoft.FSharp.Core.FSharpValueOption<Da.Trees.TreeEdge>.ValueNone,
                            new List<Da.Trees.TreeEdge>(),
                            new Da.Trees.ReingoldTilfordValues(Da.Trees.emptyNode, 0, 0, 0, 0, 0, 0, 0)); // variable emptyNode

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static int init;

        static Trees()
        {
            // Static field initialisers finish before this body runs, so the node already exists
            // when its thread is linked here.
            Da.Trees.emptyNode.layout.thread = Da.Trees.emptyNode;
        }
    }

}
