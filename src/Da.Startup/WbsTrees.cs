/*
 * Turns a unified WBS tree into an immutable tree of view nodes, each carrying a mutable view
 * model with its shown colour, name and lowest visible ancestor id. buildWbsViewTree builds the
 * nodes recursively with colours from a fixed-seed Random, records the largest id, fills an
 * id-indexed lookup array and then spreads the root's colour over the tree, since every node
 * starts collapsed. setIsExpanded copies only the path to the changed node, and updateIsVisible
 * rebuilds every node; both keep the old view models, so colour changes show on every version
 * sharing them. The list helpers rebuild an F# list around one position by stacking the walked
 * prefix and consing it back.
 */
using Da.Cs;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;

namespace Da.Startup
{

    internal static class WbsTrees
    {
        /// <summary>
        /// Placeholder view node with id 0, empty code and name, collapsed, visible, black, depth 0
        /// and no children.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Da.WbsTrees.WbsNodeView emptyNode =
                      new Da.WbsTrees.WbsNodeView(
                            0,
                            "",
                            false,
                            true,
                            new Da.WbsTrees.WbsNodeViewModel(Da.Helpers.Colors.black, "", 0),
                            0,
                            FSharpList<Da.WbsTrees.WbsNodeView>.Empty); // variable emptyNode

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static int init;

        static WbsTrees()
        {
        }
    }

}

namespace Da
{

    [CompilationMapping(
            SourceConstructFlags.Module)]
    public static partial class WbsTrees
    {
        /// <summary>
        /// Returns a curried reference-equality test, reusing one cached closure per type argument;
        /// callers use it to tell whether a rebuild handed back the very same object, which is how
        /// unchanged lists and subtrees are detected.
        /// </summary>
        public static FSharpFunc<a, FSharpFunc<a, bool>> isSameObject<a>() where a : class
        {
          return WbsTrees.PhysicalEqualityFunc<a>.Instance;
        }


        /// <summary>
        /// Returns rem with item inserted at index n: it walks n cells, then conses the walked
        /// heads back in their original order. n may equal the length, which appends; a larger or
        /// negative n runs off the end and throws. The stack must start empty, since everything on
        /// it is prepended. Example: insertAt(x, 1, [a; b]) pushes a, conses x onto [b], then pops
        /// a to give [a; x; b].
        /// </summary>
        internal static FSharpList<b> insertAt<b>(
                                              b item,
                                              int n,
                                              FSharpList<b> rem,
                                              Stack<b> playbackStack)
        {
          while(true){
                  FSharpList<b> result;
            
                  if (n == 0)
                  {
                        result = FSharpList<b>.Cons(item, rem);
                        // Popping reverses the push order, so the prefix returns in its original
                        // sequence.
                        while (playbackStack.Count > 0)
                        {
                                result = FSharpList<b>.Cons(playbackStack.Pop(), result);
                        }
                        return result;
                  }
                  else if (rem.TailOrNull != null)
                  {
                        // A non-null tail means rem still has a head; it is kept on the stack so
                        // it can be re-consed in front of the insertion.
                        result = rem;
                        FSharpList<b> tail = result.TailOrNull;
                        b head = result.HeadOrDefault;
                        playbackStack.Push(head);

                        n = n - 1;
                        rem = tail;

                        continue;
                  }
                  else
                  {
                        throw new Exception("index too big");
                  }
          }
        }


        /// <summary>
        /// Returns rem without the element at index n, sharing the tail after it and rebuilding
        /// only the prefix. n must be below the length, so an empty list, n equal to the length or
        /// a negative n all throw. Example: removeAt(1, [a; b; c]) pushes a, drops b and conses a
        /// onto [c], giving [a; c].
        /// </summary>
        internal static FSharpList<b> removeAt<b>(
                                              int n,
                                              FSharpList<b> rem,
                                              Stack<b> playbackStack)
        {
          while (true) {          

                  FSharpList<b> result;
                  FSharpList<b> current;
                  if (rem.TailOrNull != null)
                  {
                        current = rem;
                        FSharpList<b> tail = current.TailOrNull;
                        b head = current.HeadOrDefault;
                        // The index is tested only after a head is known to exist, which is why n
                        // equal to the length throws here.
                        if (n == 0)
                        {
                              result = tail;
                              while (playbackStack.Count > 0)
                              {
                                    result = FSharpList<b>.Cons(playbackStack.Pop(), result);
                              }
                              return result;
                        }
                        playbackStack.Push(head);

                        rem = tail;
                        n = n - 1;
                        continue;
                  }
                  else
                  {
                        throw new Exception("index too big");
                  }
          }
        }


        /// <summary>
        /// Walks rem, applying f to each element until f returns a different object, then rebuilds
        /// the list with that element replaced and the rest of the tail shared. Elements after the
        /// first altered one are never passed to f. If f returns each element as given, list itself
        /// comes back, so callers can detect no change by reference.
        /// </summary>
        internal static FSharpList<a> replaceFirstAlteredItem<a>(
                                              FSharpList<a> list,
                                              FSharpFunc<a, a> f,
                                              FSharpList<a> rem,
                                              Stack<a> playbackStack) where a : class
        {

                    FSharpList<a> tail;
                    FSharpList<a> result;
                    a head;
                    while (true) {

                              if (rem.TailOrNull != null)
                              {
                                    result = rem;
                                    tail = result.TailOrNull;
                                    head = result.HeadOrDefault;
                                    a item = f.Invoke(head);
                                    // Reference comparison: a newly built element counts as
                                    // altered even when it is structurally equal to the old one.
                                    if (FSharpFunc<a, a>.InvokeFast(isSameObject<a>(),
                                                                   head,
                                                                   item))
                                    {
                                          playbackStack.Push(head);

                                          rem = tail;

                                          continue;
                                    } else
                                    {
                                          result = FSharpList<a>.Cons(item, tail);
                                          while (playbackStack.Count > 0)
                                          {
                                                result = FSharpList<a>.Cons(playbackStack.Pop(), result);
                                          }
                                          return result;
                                    }
                              }
                              else
                              {
                                    // Returning the input list rather than a rebuilt copy keeps
                                    // the result reference-equal, which setIsExpanded relies on to
                                    // keep its node.
                                    return list;
                              }
                    }
        }


        /// A node's own colour: a random hue, full saturation, a random value between 0.6 and 1.
        internal static Da.Shared.Color getRandomColor(Random rand)
        {
            // Hue is scaled to [0, 6), so its integer part picks one of six colour-wheel sectors
            // and its fraction places the colour within that sector.
            double hue = rand.NextDouble() * 6.0, value = 0.6 + 0.4 * rand.NextDouble();
            int sector = (int)hue;
            double f = hue - sector;
            // v is the strongest channel, rising grows from 0 to v across a sector and falling
            // shrinks from v to 0; Math.Round rounds halves to even. Example: hue 1.5 and value 1
            // give sector 1, f 0.5, v 255 and falling 128 (127.5 rounded), so the channels are
            // (128, 255, 0).
            byte v = (byte)Math.Round(255 * value), rising = (byte)Math.Round(255 * value * f), falling = (byte)Math.Round(255 * value * (1 - f));
            // Each case sets one channel to 0 and one to v; the sector decides which, and whether
            // rising or falling fills the third.
            switch (sector % 6)
            {
                case 0: return new Da.Shared.Color(v, rising, 0);
                case 1: return new Da.Shared.Color(falling, v, 0);
                case 2: return new Da.Shared.Color(0, v, rising);
                case 3: return new Da.Shared.Color(0, falling, v);
                case 4: return new Da.Shared.Color(rising, 0, v);
                default: return new Da.Shared.Color(v, 0, falling);
            }
        }

        /// list with its first element that f alters (returns another object for) replaced; list itself when f alters none.
        internal static FSharpList<a> replaceFirstAltered<a>(FSharpFunc<a, a> f, FSharpList<a> list) where a : class =>
            replaceFirstAlteredItem(list, f, list, new Stack<a>());

        /// <summary>
        /// Sets the shown colour and LowestVisibleAncestorId of node and every descendant,
        /// recursing once per child, so recursion depth equals the subtree height. Descendants' own
        /// expanded flags are ignored, which is what lets a collapsed node's colour cover its whole
        /// subtree.
        /// </summary>
        [CompilationArgumentCounts(new int[] {1, 1, 1 })]
        public static void pushPropertiesDownward(Da.Shared.Color color, int id, WbsTrees.WbsNodeView node)
        {
              node._mutableVm.Color = color;
              node._mutableVm.LowestVisibleAncestorId = id;
              FSharpList<WbsTrees.WbsNodeView> children = node._children;
              FSharpList<WbsTrees.WbsNodeView> tail = children.TailOrNull;
              // A non-null tail means children still has a head; only the empty list has a null
              // tail.
              while (tail != null)
              {
                    WbsTrees.WbsNodeView head = children.HeadOrDefault;
                    WbsTrees.pushPropertiesDownward(color, id, head);
                    children = tail;
                    tail = children.TailOrNull;
              }
        }

        /// <summary>
        /// Recomputes shown colours from the expanded flags: an expanded node takes its own
        /// assigned colour and id and passes the work to its children, while the first collapsed
        /// node on each path covers its subtree with its own assigned colour and id. Example:
        /// expanded A with collapsed child B and grandchild C leaves A and B in their own colours
        /// and C in B's.
        /// </summary>
        public static void restoreProperties(WbsTrees.WbsNodeView node)
        {
              bool isExpanded = node._isExpanded;
              if (isExpanded)
              {
                    node._mutableVm.Color = node._mutableVm.assignedColor;
                    node._mutableVm.LowestVisibleAncestorId = node._id;
                    FSharpList<WbsTrees.WbsNodeView> children = node._children;
                    FSharpList<WbsTrees.WbsNodeView> tail = children.TailOrNull;
                    while (tail != null)
                    {
                          WbsTrees.WbsNodeView head = children.HeadOrDefault;
                          WbsTrees.restoreProperties(head);
                          children = tail;
                          tail = children.TailOrNull;
                    }
              }
              else
              {
                    WbsTrees.pushPropertiesDownward(node._mutableVm.assignedColor, node._id, node);
              }
        }

        /// <summary>
        /// Converts a unified node and, recursively, its children into collapsed, visible view
        /// nodes with the source id, code and depth; the name comes from wbs.nodeNames at the
        /// node's initialName index. Every call shares rand and the maxGlobalId cell through the
        /// child closure, so the cell ends holding the largest id in the whole tree.
        /// </summary>
        internal static WbsTrees.WbsNodeView buildNode(
                                                                  Types.UnifiedWbs wbs,
                                                                  Random rand,
                                                                  FSharpRef<int> maxGlobalId,
                                                                  Types.UnifiedWbsNode globalNode)
        {

            var childNodes = globalNode.children;
            var buildChild = new BuildNodeFunc(wbs, rand, maxGlobalId);
            var currentMax = maxGlobalId.contents;
            var nodeId = globalNode.id;

            // Raises the running maximum to this node's id; buildWbsViewTree sizes its lookup
            // array from it.
            maxGlobalId.contents = (currentMax < nodeId) ? nodeId : currentMax;


            // Arguments run left to right, so this node draws its colour before any child is
            // built, giving pre-order colour draws; SeqModule.ToList then enumerates the lazy map,
            // building the children here.
            return new WbsTrees.WbsNodeView(globalNode.id,
                                            globalNode.fullCode,
                                            false,
                                            true,
                                            new WbsTrees.WbsNodeViewModel(WbsTrees.getRandomColor(rand),
                                                                            wbs.nodeNames.rawArrayUnsafe[globalNode.initialName],
                                                                            globalNode.id),
                                            globalNode.depth,
                                            SeqModule.ToList(SeqModule.Map<Types.UnifiedWbsNode, WbsTrees.WbsNodeView>(buildChild, childNodes)));
            
        }
        /// <summary>
        /// Stores each node of the subtree in lookup at the index equal to its id, in pre-order;
        /// ids must be non-negative and below the array length, and a later node with a repeated id
        /// overwrites an earlier one.
        /// </summary>
        internal static void fillLookup(
                                        UtilFs.Collections.TypedIndexArray<WbsTrees.WbsNodeView> lookup,
                                        WbsTrees.WbsNodeView node)
        {
            lookup.rawArrayUnsafe[node._id] = node;
            FSharpList<WbsTrees.WbsNodeView> children = node._children;
            FSharpList<WbsTrees.WbsNodeView> tail = children.TailOrNull;
            while (tail != null)
            {
                  WbsTrees.WbsNodeView head = children.HeadOrDefault;
                  WbsTrees.fillLookup(lookup, head);
                  children = tail;
                  tail = children.TailOrNull;
            }
        }
        /// <summary>
        /// Returns the view tree and an array mapping each id to its node. The steps must run in
        /// this order, because the array size is known only after buildNode has seen every id.
        /// </summary>
        public static Tuple<WbsNodeView, UtilFs.Collections.TypedIndexArray<WbsNodeView>> buildWbsViewTree(Types.UnifiedWbs wbs)
        { 
          
              // A fixed seed gives the same tree the same colours on every run.
              Random rand = new Random(224);
              // Starts below any valid id so the first node always raises it; example: ids 0 to 7
              // end at 7 and give an 8-slot array.
              FSharpRef<int> maxGlobalId = new FSharpRef<int>(-1);
              WbsTrees.WbsNodeView tree = WbsTrees.buildNode(wbs, rand, maxGlobalId, wbs.rootNode);
              int length = maxGlobalId.contents + 1;
              // ZeroCreate leaves every slot null until fillLookup writes a node there, so ids
              // missing from the tree stay null.
              UtilFs.Collections.TypedIndexArray<WbsTrees.WbsNodeView> lookup = new UtilFs.Collections.TypedIndexArray<WbsTrees.WbsNodeView>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<WbsTrees.WbsNodeView>(length));
              WbsTrees.fillLookup(lookup, tree);
              // Every node was built collapsed, so the root's assigned colour and id now cover the
              // whole tree, the same result restoreProperties gives for a collapsed root.
              WbsTrees.pushPropertiesDownward(tree._mutableVm.assignedColor, tree._id, tree);
              return new Tuple<WbsNodeView, UtilFs.Collections.TypedIndexArray<WbsNodeView>>(tree, lookup);
        }

        /// <summary>
        /// Returns a tree in which the first node with the given id, in pre-order, has its expanded
        /// flag set; only that node and its ancestors are copied, and all other subtrees are reused
        /// by reference. If no node has the id, every node is visited and node itself comes back.
        /// View models are shared with the old tree, so the colour changes below show in both.
        /// </summary>
        [CompilationArgumentCounts(new int[] {1, 1, 1 })]
        public static WbsTrees.WbsNodeView setIsExpanded(int id, bool isExpanded, WbsTrees.WbsNodeView node)
        {
                WbsTrees.WbsNodeView item;
                if (node._id == id)
                {
                    // Always a fresh object, even when the flag already had this value, so the
                    // caller's reference check sees a change and the search stops here.
                    item = new WbsTrees.WbsNodeView(node._id, node._code, isExpanded, node._isVisible, node._mutableVm, node._depth, node._children);
                    if (isExpanded)
                    {
                        // The new node's flag is already true, so it takes its own assigned
                        // colour, ignoring any collapsed ancestor, and its descendants are
                        // recomputed from their flags.
                        WbsTrees.restoreProperties(item);
                    }
                    else
                    {
                        // Collapsing spreads the colour the node currently shows, not its assigned
                        // colour, together with its own id, over the subtree.
                        WbsTrees.pushPropertiesDownward(item._mutableVm.color, item._id, item);
                    }
                    return item;
                }
                else
                {
                      // Children are tried in order; one whose subtree lacks the id comes back as
                      // the same object, so the first child that changes ends the search and later
                      // children are not visited.
                      FSharpList<WbsTrees.WbsNodeView> fSharpList = WbsTrees.replaceFirstAltered<WbsTrees.WbsNodeView>(new SetIsExpandedFunc(id, isExpanded), node._children);
                      // An unchanged child list means the id is not below this node, so the node
                      // itself is returned and its parent sees no change either.
                      if (FSharpFunc<FSharpList<WbsTrees.WbsNodeView>, FSharpList<WbsTrees.WbsNodeView>>.InvokeFast(WbsTrees.isSameObject<FSharpList<WbsTrees.WbsNodeView>>(), node._children, fSharpList))
                      {
                            item = node;
                      }
                      else
                      {
                            item = new WbsTrees.WbsNodeView(node._id, node._code, node._isExpanded, node._isVisible, node._mutableVm, node._depth, fSharpList);
                      }
                      return item;
                }
        }


        /// <summary>
        /// Returns a copy of the whole tree in which each node's visible flag is whether its id is
        /// in isVisible; every node is rebuilt, even unchanged ones, while view models and other
        /// fields carry over.
        /// </summary>
        [CompilationArgumentCounts(new int[] {1, 1 })]
        public static WbsTrees.WbsNodeView updateIsVisible(HashSet<int> isVisible, WbsTrees.WbsNodeView node)
        {
            return new WbsTrees.WbsNodeView(node._id,
                                      node._code,
                                      node._isExpanded,
                                      isVisible.Contains(node._id),
                                      node._mutableVm,
                                      node._depth,
                                      ListModule.Map(new UpdateIsVisibleFunc(isVisible), node._children));
        }

        /// <summary>
        /// Finds the deepest node that is an ancestor of, or equal to, both arguments: the deeper
        /// one climbs until depths match, then both climb together until their ids agree. It relies
        /// on both nodes sharing a root, with depths that agree with their parent links. Example:
        /// depths 3 and 1 make node1 climb twice; if the ids then differ, both move up to depth 0.
        /// </summary>
        [CompilationArgumentCounts(new int[] {1, 1 })]
        public static Types.UnifiedWbsNode getDeepestCommonAncestor(Types.UnifiedWbsNode node1, Types.UnifiedWbsNode node2)
        {
                while (true) {

                        if (node1.depth > node2.depth)
                        {
                                node1 = node1.parent.Value;
                        }
                        else if (node1.depth < node2.depth)
                        {
                                node2 = node2.parent.Value;
                        }
                        else if (node1.id == node2.id)
                        {
                                return node1;
                        }
                        else
                        {
                                node1 = node1.parent.Value;
                                node2 = node2.parent.Value;
                        }
                }
        }


        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class WbsNodeViewModel : INotifyPropertyChanged
        {
            /// <summary>
            /// assignedColor is the node's own colour, fixed at construction; color is the colour
            /// currently shown, which collapsing overwrites and expanding restores from
            /// assignedColor.
            /// </summary>
            internal Da.Shared.Color assignedColor;

            /// <summary>
            /// Backs the PropertyChanged event; only the Color and Name setters raise it.
            /// </summary>
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> propertyChangedEvent;
            internal Da.Shared.Color color;
            internal string name;
            internal int lowestVisibleAncestorId;

            /// <summary>
            /// Both the shown and the assigned colour start from the given colour, and the node
            /// starts as its own lowest visible ancestor.
            /// </summary>
            public WbsNodeViewModel(Da.Shared.Color color, string name, int id)
            {
                this.propertyChangedEvent = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
                this.assignedColor = color;
                this.color = color;
                this.name = name;
                this.lowestVisibleAncestorId = id;
            }

            public event PropertyChangedEventHandler PropertyChanged
            {
                add => this.propertyChangedEvent.Publish.AddHandler(value);
                remove => this.propertyChangedEvent.Publish.RemoveHandler(value);
            }

            /// The node whose colour this node shows: itself, or its highest collapsed ancestor.
            public int LowestVisibleAncestorId
            {
                get => this.lowestVisibleAncestorId;
                // Unlike Color and Name, setting this raises no change notification.
                set => this.lowestVisibleAncestorId = value;
            }

            public Da.Shared.Color Color
            {
                get => this.color;
                set
                {                 
                    bool doTrigger;         
                    var color = this.color;         
                    // Uses F# generic equality on the colour, so setting the current colour again
                    // raises nothing.
                    doTrigger = !value.Equals(color,
                                                LanguagePrimitives.GenericEqualityComparer);
                    // The field is written before the event fires, so handlers reading Color see
                    // the new value.
                    this.color = value;
                    if (doTrigger)
                    {
                        this.propertyChangedEvent.Trigger(this,
                                        new PropertyChangedEventArgs("Color"));
                    }
                }
            }

            public string Name
            {
                get => this.name;
                set
                {
                    // Ordinal comparison in which null equals null, so setting an already-null
                    // name to null raises nothing.
                    bool doTrigger = !string.Equals(value,
                                                    this.name);
                    this.name = value;
                    if (doTrigger)
                    {
                        this.propertyChangedEvent.Trigger(this,
                                        new PropertyChangedEventArgs("Name"));
                    }
                }
            }

        }


        /// <summary>
        /// Immutable record for one view node: all seven fields are fixed at construction, but
        /// mutableVm points at a mutable view model that rebuilt copies share. Equality and hashing
        /// are structural over every field and recurse through the children.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class WbsNodeView : IEquatable<WbsNodeView>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _id;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _code;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool _isExpanded;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool _isVisible;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal WbsNodeViewModel _mutableVm;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _depth;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpList<WbsNodeView> _children;

            [CompilationMapping(
             SourceConstructFlags.Field, 
                                    0)]
        public int id => this._id;

            [CompilationMapping(
            SourceConstructFlags.Field,
            1)]
        public string code => this._code;

            [CompilationMapping(
            SourceConstructFlags.Field,
            2)]
        public bool isExpanded => this._isExpanded;

            [CompilationMapping(
            SourceConstructFlags.Field,
            3)]
        public bool isVisible => this._isVisible;

            [CompilationMapping(
            SourceConstructFlags.Field,
            4)]
        public WbsNodeViewModel mutableVm => this._mutableVm;

            [CompilationMapping(
            SourceConstructFlags.Field,
            5)]
        public int depth => this._depth;

            [CompilationMapping(
            SourceConstructFlags.Field,
            6)]
        public FSharpList<WbsNodeView> children => this._children;

            public WbsNodeView(int id, 
                                string code, 
                                bool isExpanded, 
                                bool isVisible, 
                                WbsNodeViewModel mutableVm, 
                                int depth, 
                                FSharpList<WbsNodeView> children)
            {
                this._id = id;
                this._code = code;
                this._isExpanded = isExpanded;
                this._isVisible = isVisible;
                this._mutableVm = mutableVm;
                this._depth = depth;
                this._children = children;
            }


            /// <summary>
            /// Formats with the F# %+A structured printer, which prints the fields and, through
            /// children, the whole subtree.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WbsNodeView, string>>(
                            new PrintfFormat<FSharpFunc<WbsNodeView, string>, 
                                            Unit, 
                                            string, 
                                            string, 
                            WbsNodeView>("%+A"))
                             .Invoke(this);
            }

            /// <summary>
            /// Folds the fields in reverse order, children first and id last; each step adds the
            /// field's hash to the running value shifted left by six plus shifted right by two,
            /// then the fixed constant. Hashing the children walks the entire subtree, so cost
            /// grows with its size.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + 
                          (this._children.GetHashCode(comp) + ((num <<    6) + (num >> 2)));
                    num = -1640531527 + 
                          (this._depth + ((num <<     6) + (num >> 2)));
                    num = -1640531527 + 
                          (LanguagePrimitives.HashCompare
                                             .GenericHashWithComparerIntrinsic<
                                                    WbsNodeViewModel>(comp, 
                                                                         this._mutableVm) 
                          + ((num <<        6) + (num >> 2)));
                    num = -1640531527 + 
                         (((!this._isVisible) ? 0 : 1) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + 
                         (((!this._isExpanded) ? 0 : 1) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + 
                          (((this._code == null) ? 0 : this._code.GetHashCode()) + ((num <<     6) + (num >> 2)));
                    num = -1640531527 + (this._id + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            public override sealed int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the cheap scalar fields first, then the view model, and the children last,
            /// since they recurse through the subtree; the first mismatch returns false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    WbsNodeView node = obj as WbsNodeView;
                    if (node != null)
                    {
                        if (this._id == node._id)
                        {
                            if (string.Equals(this._code, node._code))
                            {
                                if (this._isExpanded == node._isExpanded)
                                {
                                    if (this._isVisible == node._isVisible)
                                    {
                                        if (LanguagePrimitives.HashCompare
                                                              .GenericEqualityWithComparerIntrinsic<WbsNodeViewModel>(comp, this._mutableVm, node._mutableVm))
                                        {
                                            if (this._depth == node._depth)
                                            {
                                                    FSharpList<WbsNodeView> fSharpList = this._children;
                                                    FSharpList<WbsNodeView> other = node._children;
                                                    return fSharpList.Equals(other, comp);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Same field order as the comparer overload, but the view model and children use F# ER
            /// equality instead of a supplied comparer.
            /// </summary>
            public bool Equals(WbsNodeView obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this._id == obj._id)
                        {
                            if (string.Equals(this._code, obj._code))
                            {
                                if (this._isExpanded == obj._isExpanded)
                                {
                                    if (this._isVisible == obj._isVisible)
                                    {
                                        if (LanguagePrimitives.HashCompare
                                                              .GenericEqualityERIntrinsic<WbsNodeViewModel>(this._mutableVm, obj._mutableVm))
                                        {
                                            if (this._depth == obj._depth)
                                            {
                                                return LanguagePrimitives.HashCompare
                                                                         .GenericEqualityERIntrinsic<
                                                                                            FSharpList<WbsNodeView>>(this._children, obj._children);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            public override sealed bool Equals(object obj)
            {
                WbsNodeView node = obj as WbsNodeView;
                if (node != null)
                {
                    return this.Equals(node);
                }
                return false;
            }
        }


        /// <summary>
        /// Deriving from OptimizedClosures lets InvokeFast pass both arguments to Invoke at once;
        /// the test is reference identity and never calls an Equals override.
        /// </summary>
        [Serializable]
        internal sealed class PhysicalEqualityFunc<a> : OptimizedClosures.FSharpFunc<a, a, bool> 
                                                                         where a: class      
        {
            [DebuggerNonUserCode]
            internal PhysicalEqualityFunc()
            {
            }

            public override bool Invoke(a e1, a e2)
            {
                return LanguagePrimitives.HashCompare
                                      .PhysicalEqualityIntrinsic<a>(e1, e2);
            }

            /// <summary>
            /// Created once per type argument and handed out by every isSameObject call.
            /// </summary>
            internal static readonly WbsTrees.PhysicalEqualityFunc<a> Instance =
                                             new WbsTrees.PhysicalEqualityFunc<a>();
        }

        [CompilationMapping(
                           SourceConstructFlags.Module)]
        public static class WbsNodeViewModule
        {

            /// <summary>
            /// Each read yields the same placeholder object from Da.Startup.WbsTrees.
            /// </summary>
            [CompilationMapping(
                    SourceConstructFlags.Value, 
                               0)]
        public static WbsNodeView empty => Da.Startup.WbsTrees.emptyNode;

        }

        /// <summary>
        /// Closure that buildNode maps over child nodes; it carries its creator's wbs, rand and
        /// maxGlobalId, so every level draws from one random sequence and updates one maximum.
        /// </summary>
        [Serializable]
        internal sealed class BuildNodeFunc : FSharpFunc<Types.UnifiedWbsNode, WbsNodeView>
        {
          public Types.UnifiedWbs wbs;
          public Random rand;
          public FSharpRef<int> maxGlobalId;

          [DebuggerNonUserCode]
          
          internal BuildNodeFunc(
                        Types.UnifiedWbs wbs,
                        Random rand,
                        FSharpRef<int> maxGlobalId)
          {
            this.wbs = wbs;
            this.rand = rand;
            this.maxGlobalId = maxGlobalId;
          }

          public override WbsNodeView Invoke(Types.UnifiedWbsNode globalNode)
          {
                return buildNode(
                                wbs,
                                rand,
                                maxGlobalId,
                                globalNode);
          }
        }

        /// <summary>
        /// Closure that setIsExpanded passes to replaceFirstAltered, applying the same id and flag
        /// to each child subtree it tries.
        /// </summary>
        [Serializable]
        internal sealed class SetIsExpandedFunc : FSharpFunc<WbsNodeView, WbsNodeView>
        {
            public int id;
            public bool isExpanded;

            [DebuggerNonUserCode]
            internal SetIsExpandedFunc(
                        int id,
                        bool isExpanded)
            {
                this.id = id;
                this.isExpanded = isExpanded;
            }

            public override WbsNodeView Invoke(WbsNodeView node)
            {
                return WbsTrees.setIsExpanded(id, isExpanded, node);
            }
        }

        [Serializable]
        internal sealed partial class UpdateIsVisibleFunc : FSharpFunc<WbsNodeView, WbsNodeView>
        {
            /// <summary>
            /// Closure that updateIsVisible maps over children, carrying the same id set into every
            /// level.
            /// </summary>
            public HashSet<int> isVisible;

            [DebuggerNonUserCode]
            internal UpdateIsVisibleFunc(
                        HashSet<int> isVisible)
            {
                this.isVisible = isVisible;
            }

            public override WbsNodeView Invoke(WbsNodeView node)
            {
                return WbsTrees.updateIsVisible(isVisible, node);
            }
        }

    }
}
