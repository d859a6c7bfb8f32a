/*
 * Defines a closed choice of how timeline nodes are collapsed, and two records that hold label and
 * tooltip text for two or three column headers. The choice is an abstract base with three nested
 * cases. Type tests map each instance to a tag of 0, 1 or 2, and only the tag-2 case carries data,
 * so equality and hashing look at that data only when both sides have tag 2. The header records
 * fill internal fields in their constructors and expose them through getter-only properties. Their
 * comparison, equality and hashing all walk the same fields in declaration order, so sorting and
 * equality agree. Text output for both ToString and the debugger goes through F# printf-style %A
 * formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;


namespace Da;

public static partial class TimelineModule {
    public abstract partial class IsCollapsedChoice : IEquatable<IsCollapsedChoice>, IStructuralEquatable {
        /// <summary>
        /// Case with tag 0 and no data. Every tag ladder below gives tag 0 to any instance that is
        /// neither of the other two cases, so a new subclass would be ranked here unless each
        /// ladder gets its own branch.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(NothingIsCollapsedProxy))]
        [SpecialName]
        [Serializable]
        internal class _NothingIsCollapsed : IsCollapsedChoice {
            /// <summary>
            /// The constructor is internal, so only code in this assembly can create this case.
            /// </summary>
            [DebuggerNonUserCode]
            internal _NothingIsCollapsed() { }
        }
        /// <summary>
        /// Case with tag 1 and no data. Any two instances of it compare equal and hash alike, so
        /// its identity never matters.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(EveryRevisionNodeIsCollapsedProxy))]
        [SpecialName]
        [Serializable]
        internal class _EveryRevisionNodeIsCollapsed : IsCollapsedChoice {
            [DebuggerNonUserCode]
            internal _EveryRevisionNodeIsCollapsed() { }
        }
        /// <summary>
        /// The only public case and the only one with a payload (tag 2). Equality and hashing
        /// compare its payload, not the instance.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(NodesInSetsAreCollapsedProxy))]
        [Serializable]
        public class NodesInSetsAreCollapsed : IsCollapsedChoice {
            /// <summary>
            /// Payload read directly by the equality and hashing members of the base class. The
            /// public Item property below exposes it to callers.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>> item;

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>> Item {
                [DebuggerNonUserCode]
                get {
                    return item;
                }
            }

            /// <summary>
            /// Stores the payload as given, with no null check. It is internal, so outside code can
            /// only receive instances of this case, not build them.
            /// </summary>
            [DebuggerNonUserCode]
            internal NodesInSetsAreCollapsed(CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>> item) {
                this.item = item;
            }
        }

        /// <summary>
        /// Debugger proxy for the tag-0 case. Its only field is hidden, so the debugger shows the
        /// case with no members to expand.
        /// </summary>
        [SpecialName]
        internal class NothingIsCollapsedProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IsCollapsedChoice._NothingIsCollapsed _obj;


            [DebuggerNonUserCode]
            public NothingIsCollapsedProxy(IsCollapsedChoice._NothingIsCollapsed obj) {
                _obj = obj;
            }
        }
        [SpecialName]
        internal class EveryRevisionNodeIsCollapsedProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IsCollapsedChoice._EveryRevisionNodeIsCollapsed _obj;


            [DebuggerNonUserCode]
            public EveryRevisionNodeIsCollapsedProxy(IsCollapsedChoice._EveryRevisionNodeIsCollapsed obj) {
                _obj = obj;
            }
        }
        /// <summary>
        /// Debugger proxy for the tag-2 case. It re-exposes the payload as Item, so the debugger
        /// shows the collapsed node sets directly under the case.
        /// </summary>
        [SpecialName]
        internal class NodesInSetsAreCollapsedProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IsCollapsedChoice.NodesInSetsAreCollapsed _obj;


            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>> Item {
                [DebuggerNonUserCode]
                get {
                    return _obj.item;
                }
            }

            [DebuggerNonUserCode]
            public NodesInSetsAreCollapsedProxy(IsCollapsedChoice.NodesInSetsAreCollapsed obj) {
                _obj = obj;
            }
        }

        /// <summary>
        /// Hashes an instance with the supplied comparer. For the payload case the result mixes a
        /// fixed constant, the payload's hash and the tag. For the two empty cases the result is
        /// just the tag, 0 or 1, so all instances of one empty case share a hash, which matches
        /// Equals treating them as equal.
        /// </summary>
        [DebuggerNonUserCode]
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                var num = 0;

                NodesInSetsAreCollapsed nodesInSetsAreCollapsed;

                // The payload case is handled first and returns early, so the ladder below only
                // ever sees the two empty cases.
                if (this is NodesInSetsAreCollapsed) {
                    nodesInSetsAreCollapsed = (NodesInSetsAreCollapsed)this;
                    num = 2;
                    {
                        var item = nodesInSetsAreCollapsed.item;
                        // Worked number: with num = 2, (2 << 6) + (2 >> 2) = 128 + 0 = 128, so the
                        // result is -1640531527 + hash(item) + 128. The payload hash is taken with
                        // the same comparer that was passed in.
                        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>>>(comp, item) + ((num << 6) + (num >> 2)));
                    }
                }

                // Tag ladder for the remaining cases. An instance of _EveryRevisionNodeIsCollapsed
                // yields 1, and anything else that is not the payload case yields 0.
                var delVarVal = this;
                int tag;

                if (delVarVal is NodesInSetsAreCollapsed) {
                    tag = 2;
                }
                else if (delVarVal is _EveryRevisionNodeIsCollapsed) {
                    tag = 1;
                }
                else {
                    tag = 0;
                }

                return tag;
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// The plain override delegates to the comparer overload with the F# generic equality
        /// comparer, so both hashing paths give the same value for the same instance.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality. A non-IsCollapsedChoice argument, including null, gives false.
        /// Otherwise both sides are reduced to tags, and they are equal only when the tags match
        /// and, for tag 2, the payloads are equal under the supplied comparer.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                var num = obj as IsCollapsedChoice;

                if (num != null) {
                    int tag;

                    // Tag of this instance, using the same 2, 1, 0 ladder as GetHashCode.
                    if (this is NodesInSetsAreCollapsed) {
                        tag = 2;
                    }
                    else if (this is _EveryRevisionNodeIsCollapsed) {
                        tag = 1;
                    }
                    else {
                        tag = 0;
                    }

                    int tag2;
                    {
                        // Tag of the other instance, computed the same way so the two tags can be
                        // compared as integers.
                        var delVarVal = num;
                        int tag3;

                        if (delVarVal is NodesInSetsAreCollapsed) {
                            tag3 = 2;
                        }
                        else if (delVarVal is _EveryRevisionNodeIsCollapsed) {
                            tag3 = 1;
                        }
                        else {
                            tag3 = 0;
                        }

                        tag2 = tag3;
                    }

                    // Matching tags are required first. This also ensures that the cast of the
                    // other value to NodesInSetsAreCollapsed below cannot fail.
                    if (tag == tag2) {
                        if (this is NodesInSetsAreCollapsed) {
                            var x = (NodesInSetsAreCollapsed)this;
                            var y = (NodesInSetsAreCollapsed)num;

                            var item = x.item;
                            var item2 = y.item;

                            {
                                // Payload comparison goes through the F# generic equality helper
                                // with the caller's comparer, which is what the
                                // IStructuralEquatable contract asks for.
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>>>(comp, item, item2);
                            }
                        }

                        // Both sides are the same empty case. For example, two separately created
                        // _EveryRevisionNodeIsCollapsed instances both have tag 1 and reach this
                        // line, so they are equal.
                        return true;
                    }

                    // Tags differ. For example, tag 0 against tag 1 is never equal, and the
                    // payload is not examined.
                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Typed equality used by IEquatable and by the Equals(object) override. The tag logic is
        /// the same as in the comparer overload, but the payload is compared without an outside
        /// comparer.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(IsCollapsedChoice obj) {
            if (this != null) {
                if (obj != null) {
                    int tag;

                    if (this is NodesInSetsAreCollapsed) {
                        tag = 2;
                    }
                    else if (this is _EveryRevisionNodeIsCollapsed) {
                        tag = 1;
                    }
                    else {
                        tag = 0;
                    }

                    var delVarValue = obj;
                    int tag2;

                    if (delVarValue is NodesInSetsAreCollapsed) {
                        tag2 = 2;
                    }
                    else if (delVarValue is _EveryRevisionNodeIsCollapsed) {
                        tag2 = 1;
                    }
                    else {
                        tag2 = 0;
                    }

                    if (tag == tag2) {
                        if (this is NodesInSetsAreCollapsed) {
                            {
                                var item = ((NodesInSetsAreCollapsed)this).item;
                                {
                                    var item2 = ((NodesInSetsAreCollapsed)obj).item;
                                    // Uses the F# equivalence-relation form of generic equality on
                                    // the payload rather than a supplied comparer.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>>>(item, item2);
                                }
                            }
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// A null argument or an argument of another type gives false. Otherwise the typed Equals
        /// decides.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override bool Equals(object obj) {
            var num = obj as IsCollapsedChoice;

            if (num != null) {
                return Equals(num);
            }

            return false;
        }

        /// <summary>
        /// Called by the DebuggerDisplay attributes on each case. The "nq" specifier drops the
        /// surrounding quotes, and the "%+0.8A" pattern passes extra flags to F# structured
        /// formatting.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IsCollapsedChoice, string>>(new PrintfFormat<FSharpFunc<IsCollapsedChoice, string>, Unit, string, string, IsCollapsedChoice>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Formats the instance with F# "%+A" structured printing, which names the case and prints
        /// its payload.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IsCollapsedChoice, string>>(new PrintfFormat<FSharpFunc<IsCollapsedChoice, string>, Unit, string, string, IsCollapsedChoice>("%+A")).Invoke(this);
        }
    }

    /// <summary>
    /// The 2 columns' headers in Timelines by Revision
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RevisionGroup2ColumnHeaders : IEquatable<RevisionGroup2ColumnHeaders>, IStructuralEquatable, IComparable<RevisionGroup2ColumnHeaders>, IComparable, IStructuralComparable {
        /// <summary>
        /// Backing fields are internal and not readonly. CompareTo, Equals and GetHashCode read
        /// them directly on the other instance instead of going through the properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column0Label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column0ToolTip;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column1Label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column1ToolTip;

        /// <summary>
        /// The Field index in CompilationMapping (0 to 3) records each property's position in the
        /// record. F# reflection uses it to list the fields in constructor order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Column0Label {
            get {
                return _column0Label;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Column0ToolTip {
            get {
                return _column0ToolTip;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Column1Label {
            get {
                return _column1Label;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Column1ToolTip {
            get {
                return _column1ToolTip;
            }
        }

        /// <summary>
        /// The 2 columns' headers in Timelines by Revision
        /// </summary>
        /// <param name="column0Label">Column 0 label.</param>
        /// <param name="column0ToolTip">Column 0 tool tip.</param>
        /// <param name="column1Label">Column 1 label.</param>
        /// <param name="column1ToolTip">Column 1 tool tip.</param>
        public RevisionGroup2ColumnHeaders(string column0Label, string column0ToolTip, string column1Label, string column1ToolTip) {
            // Stores the four strings as given, with no null checks. Null values are allowed:
            // ordinal comparison sorts null before any string, and string.Equals treats two nulls
            // as equal.
            _column0Label = column0Label;

            _column0ToolTip = column0ToolTip;

            _column1Label = column1Label;

            _column1ToolTip = column1ToolTip;
        }

        /// <summary>
        /// Formats the record with F# "%+A" structured printing, which lists each field with its
        /// value.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RevisionGroup2ColumnHeaders, string>>(new PrintfFormat<FSharpFunc<RevisionGroup2ColumnHeaders, string>, Unit, string, string, RevisionGroup2ColumnHeaders>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders records lexicographically by Column0Label, Column0ToolTip, Column1Label and
        /// Column1ToolTip using ordinal, case-sensitive comparison. It returns the first non-zero
        /// result and otherwise returns the result for the last field.
        /// </summary>
        [DebuggerNonUserCode]
        public int CompareTo(RevisionGroup2ColumnHeaders obj) {
            if (this != null) {
                if (obj != null) {
                    int num;

                    // Example: "Author" against "Date" gives a negative result because 'A'
                    // precedes 'D' by code point, so the tooltips are never looked at. "Author"
                    // against "author" is also non-zero, because ordinal comparison is
                    // case-sensitive.
                    num = string.CompareOrdinal(_column0Label, obj._column0Label);

                    if (num < 0) {
                        return num;
                    }

                    if (num > 0) {
                        return num;
                    }

                    var num2 = string.CompareOrdinal(_column0ToolTip, obj._column0ToolTip);

                    if (num2 < 0) {
                        return num2;
                    }

                    if (num2 > 0) {
                        return num2;
                    }

                    var num3 = string.CompareOrdinal(_column1Label, obj._column1Label);

                    if (num3 < 0) {
                        return num3;
                    }

                    if (num3 > 0) {
                        return num3;
                    }

                    // A zero here means all four fields are ordinally equal, which is exactly the
                    // condition under which Equals returns true.
                    return string.CompareOrdinal(_column1ToolTip, obj._column1ToolTip);
                }

                // A non-null record compared with null gives 1, so nulls sort first.
                return 1;
            }

            if (obj != null) {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-null object of another type. A null
        /// argument casts cleanly and gives 1.
        /// </summary>
        [DebuggerNonUserCode]
        public int CompareTo(object obj) {
            return CompareTo((RevisionGroup2ColumnHeaders)obj);
        }

        /// <summary>
        /// Structural comparison. It walks the fields in the same order and with the same ordinal
        /// rule as the typed CompareTo, so both give the same sign for the same pair.
        /// </summary>
        [DebuggerNonUserCode]
        public int CompareTo(object obj, IComparer comp) {
            var y = (RevisionGroup2ColumnHeaders)obj;

            if (this != null) {
                if ((RevisionGroup2ColumnHeaders)obj != null) {
                    var num = string.CompareOrdinal(_column0Label, y._column0Label);

                    if (num < 0) {
                        return num;
                    }

                    if (num > 0) {
                        return num;
                    }

                    var num2 = string.CompareOrdinal(_column0ToolTip, y._column0ToolTip);

                    if (num2 < 0) {
                        return num2;
                    }

                    if (num2 > 0) {
                        return num2;
                    }

                    var num3 = string.CompareOrdinal(_column1Label, y._column1Label);

                    if (num3 < 0) {
                        return num3;
                    }

                    if (num3 > 0) {
                        return num3;
                    }

                    return string.CompareOrdinal(_column1ToolTip, y._column1ToolTip);
                }

                return 1;
            }

            if ((RevisionGroup2ColumnHeaders)obj != null) {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Folds the four field hashes into one value, starting from 0. Each step computes num =
        /// -1640531527 + h + (num &lt;&lt; 6) + (num &gt;&gt; 2). The fields are folded in reverse
        /// order, Column1ToolTip first and Column0Label last, so swapping two field values usually
        /// changes the hash.
        /// </summary>
        [DebuggerNonUserCode]
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                var num = 0;

                // First step: num is 0, so (0 << 6) + (0 >> 2) = 0 and num becomes -1640531527
                // plus the hash of Column1ToolTip. Later steps mix in the previous value. For
                // example, a previous num of 256 adds 16384 + 64 = 16448.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _column1ToolTip) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _column1Label) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _column0ToolTip) + ((num << 6) + (num >> 2)));

                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _column0Label) + ((num << 6) + (num >> 2)));
                return num;
            }

            return 0;
        }

        /// <summary>
        /// The plain override uses the F# generic equality comparer, so records that are equal by
        /// value produce the same hash in a Dictionary or HashSet.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality. It gives false for null or for another type, and otherwise compares
        /// all four fields with ordinal string.Equals, stopping at the first mismatch.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                var num = obj as RevisionGroup2ColumnHeaders;

                if (num != null) {
                    {
                        if (string.Equals(_column0Label, num._column0Label)) {
                            if (string.Equals(_column0ToolTip, num._column0ToolTip)) {
                                if (string.Equals(_column1Label, num._column1Label)) {
                                    if (string.Equals(_column1ToolTip, num._column1ToolTip)) {
                                        return true;
                                    }

                                    return false;
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Typed equality. It gives the same field-by-field ordinal result as the comparer
        /// overload, and returns the last comparison directly instead of branching.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(RevisionGroup2ColumnHeaders obj) {
            if (this != null) {
                if (obj != null) {
                    {
                        if (string.Equals(_column0Label, obj._column0Label)) {
                            if (string.Equals(_column0ToolTip, obj._column0ToolTip)) {
                                if (string.Equals(_column1Label, obj._column1Label)) {
                                    {
                                        return string.Equals(_column1ToolTip, obj._column1ToolTip);
                                    }
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// A null argument or an argument of another type gives false. Otherwise the typed Equals
        /// decides.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override bool Equals(object obj) {
            var num = obj as RevisionGroup2ColumnHeaders;

            if (num != null) {
                return Equals(num);
            }

            return false;
        }
    }

    /// <summary>
    /// The 3 columns' headers in Timelines by Revision
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RevisionGroup3ColumnHeaders : IEquatable<RevisionGroup3ColumnHeaders>, IStructuralEquatable, IComparable<RevisionGroup3ColumnHeaders>, IComparable, IStructuralComparable {
        /// <summary>
        /// Same layout as the two-column record with one more label and tooltip pair. All six
        /// fields are read directly by the comparison and equality members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column0Label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column0ToolTip;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column1Label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column1ToolTip;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column2Label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _column2ToolTip;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Column0Label {
            get {
                return _column0Label;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Column0ToolTip {
            get {
                return _column0ToolTip;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Column1Label {
            get {
                return _column1Label;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Column1ToolTip {
            get {
                return _column1ToolTip;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string Column2Label {
            get {
                return _column2Label;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string Column2ToolTip {
            get {
                return _column2ToolTip;
            }
        }

        /// <summary>
        /// The 3 columns' headers in Timelines by Revision
        /// </summary>
        /// <param name="column0Label">Column 0 label.</param>
        /// <param name="column0ToolTip">Column 0 tool tip.</param>
        /// <param name="column1Label">Column 1 label.</param>
        /// <param name="column1ToolTip">Column 1 tool tip.</param>
        /// <param name="column2Label">Column 2 label.</param>
        /// <param name="column2ToolTip">Column 2 tool tip.</param>
        public RevisionGroup3ColumnHeaders(string column0Label, string column0ToolTip, string column1Label, string column1ToolTip, string column2Label, string column2ToolTip) {
            // Stores all six strings as given, with no null checks, in the same order as the
            // CompilationMapping indexes 0 to 5.
            _column0Label = column0Label;

            _column0ToolTip = column0ToolTip;

            _column1Label = column1Label;

            _column1ToolTip = column1ToolTip;

            _column2Label = column2Label;

            _column2ToolTip = column2ToolTip;
        }

        /// <summary>
        /// Formats the record with F# "%+A" structured printing, which lists all six fields.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RevisionGroup3ColumnHeaders, string>>(new PrintfFormat<FSharpFunc<RevisionGroup3ColumnHeaders, string>, Unit, string, string, RevisionGroup3ColumnHeaders>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares Column0Label ordinally first. If those tie, it compares the other five fields
        /// as one tuple, so the overall order is still lexicographic across all six fields.
        /// </summary>
        [DebuggerNonUserCode]
        public int CompareTo(RevisionGroup3ColumnHeaders obj) {
            if (this != null) {
                if (obj != null) {
                    int num;
                    IComparer thickness;

                    // thickness holds the F# generic comparer, which compares strings ordinally,
                    // so the tuple step ranks the tail fields the same way as the first field.
                    thickness = LanguagePrimitives.GenericComparer;
                    num = string.CompareOrdinal(_column0Label, obj._column0Label);

                    if (num < 0) {
                        return num;
                    }

                    if (num > 0) {
                        return num;
                    }

                    var comp = thickness;
                    // Builds two five-item tuples and lets the tuple's structural comparison walk
                    // Column0ToolTip, Column1Label, Column1ToolTip, Column2Label and
                    // Column2ToolTip in order, returning the first non-zero result. These two
                    // allocations happen only when the first labels tie.
                    return ((IStructuralComparable)new Tuple<string, string, string, string, string>(_column0ToolTip, _column1Label, _column1ToolTip, _column2Label, _column2ToolTip)).CompareTo(new Tuple<string, string, string, string, string>(obj._column0ToolTip, obj._column1Label, obj._column1ToolTip, obj._column2Label, obj._column2ToolTip), comp);
                }

                // A non-null record compared with null gives 1, so nulls sort first.
                return 1;
            }

            if (obj != null) {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-null object of another type. A null
        /// argument gives 1.
        /// </summary>
        [DebuggerNonUserCode]
        public int CompareTo(object obj) {
            return CompareTo((RevisionGroup3ColumnHeaders)obj);
        }

        /// <summary>
        /// Structural comparison. Column0Label is always compared ordinally, while the remaining
        /// five fields are compared by the tuple using whatever comparer the caller passed in.
        /// </summary>
        [DebuggerNonUserCode]
        public int CompareTo(object obj, IComparer comp) {
            var y = (RevisionGroup3ColumnHeaders)obj;

            if (this != null) {
                if ((RevisionGroup3ColumnHeaders)obj != null) {
                    var num = string.CompareOrdinal(_column0Label, y._column0Label);

                    if (num < 0) {
                        return num;
                    }

                    if (num > 0) {
                        return num;
                    }

                    var comp2 = comp;
                    return ((IStructuralComparable)new Tuple<string, string, string, string, string>(_column0ToolTip, _column1Label, _column1ToolTip, _column2Label, _column2ToolTip)).CompareTo(new Tuple<string, string, string, string, string>(y._column0ToolTip, y._column1Label, y._column1ToolTip, y._column2Label, y._column2ToolTip), comp2);
                }

                return 1;
            }

            if ((RevisionGroup3ColumnHeaders)obj != null) {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Hashes all six fields through a six-item tuple's structural hash with the supplied
        /// comparer. Equals checks exactly the same six fields, so equal records hash alike.
        /// </summary>
        [DebuggerNonUserCode]
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                return ((IStructuralEquatable)new Tuple<string, string, string, string, string, string>(_column0Label, _column0ToolTip, _column1Label, _column1ToolTip, _column2Label, _column2ToolTip)).GetHashCode(comp);
            }

            return 0;
        }

        /// <summary>
        /// The plain override uses the F# generic equality comparer for the tuple hash.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality. It gives false for null or for another type, and otherwise compares
        /// all six fields with ordinal string.Equals, stopping at the first mismatch.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                var num = obj as RevisionGroup3ColumnHeaders;

                if (num != null) {
                    {
                        if (string.Equals(_column0Label, num._column0Label)) {
                            if (string.Equals(_column0ToolTip, num._column0ToolTip)) {
                                if (string.Equals(_column1Label, num._column1Label)) {
                                    if (string.Equals(_column1ToolTip, num._column1ToolTip)) {
                                        if (string.Equals(_column2Label, num._column2Label)) {
                                            if (string.Equals(_column2ToolTip, num._column2ToolTip)) {
                                                return true;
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
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Typed equality. It compares the six fields in declaration order and returns the result
        /// for Column2ToolTip once the first five match.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(RevisionGroup3ColumnHeaders obj) {
            if (this != null) {
                if (obj != null) {
                    {
                        if (string.Equals(_column0Label, obj._column0Label)) {
                            if (string.Equals(_column0ToolTip, obj._column0ToolTip)) {
                                if (string.Equals(_column1Label, obj._column1Label)) {
                                    if (string.Equals(_column1ToolTip, obj._column1ToolTip)) {
                                        if (string.Equals(_column2Label, obj._column2Label)) {
                                            {
                                                return string.Equals(_column2ToolTip, obj._column2ToolTip);
                                            }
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
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// A null argument or an argument of another type gives false. Otherwise the typed Equals
        /// decides.
        /// </summary>
        [DebuggerNonUserCode]
        public sealed override bool Equals(object obj) {
            var num = obj as RevisionGroup3ColumnHeaders;

            if (num != null) {
                return Equals(num);
            }

            return false;
        }
    }
}
