/*
 * Defines a record of twelve header strings, a label and a tool tip for each of six columns of a
 * revision group. Its ordering, equality and hashing look at the first fields itself and hand the
 * rest to helper methods of TimelineModule. Three stateless function objects chain together.
 * TimelineEventNodesGroupCollector walks the revision array of a PeriodTimelineEventNodes and
 * hands each revision node to RevisionNodeGroupCollector. That collector runs
 * ScheduleRevisionGroupChooser over the node's direct children and keeps only
 * ScheduleRevisionGroup nodes, each paired with its props.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Runtime.CompilerServices;
using UtilFs.Collections;
using Microsoft.FSharp.Control;

namespace Da
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class TimelineModule
    {
        /// <summary>
        /// Labels and tool tips of the six column headers of a revision group.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class RevisionGroup6ColumnHeaders : IEquatable<RevisionGroup6ColumnHeaders>, IStructuralEquatable, IComparable<RevisionGroup6ColumnHeaders>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The twelve backing fields follow the order set by the constructor and by field
            /// indexes 0 to 11 on the properties below, and comparison and equality test them in
            /// that order.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column0Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column0ToolTip;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column1Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column1ToolTip;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column2Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column2ToolTip;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column3Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column3ToolTip;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column4Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column4ToolTip;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column5Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string column5ToolTip;

            /// <summary>
            /// Each property exposes its field read-only, and the index in CompilationMapping gives
            /// its position in the record, so Column0Label comes first.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Column0Label => column0Label;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Column0ToolTip => column0ToolTip;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Column1Label => column1Label;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Column1ToolTip => column1ToolTip;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public string Column2Label => column2Label;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public string Column2ToolTip => column2ToolTip;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public string Column3Label => column3Label;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public string Column3ToolTip => column3ToolTip;

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public string Column4Label => column4Label;

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public string Column4ToolTip => column4ToolTip;

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public string Column5Label => column5Label;

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public string Column5ToolTip => column5ToolTip;

            /// <summary>
            /// Stores all twelve values as given with no checks, so null strings are accepted;
            /// CompareOrdinal ranks null before any string, and string.Equals treats two nulls as
            /// equal.
            /// </summary>
            public RevisionGroup6ColumnHeaders(string column0Label, string column0ToolTip, string column1Label, string column1ToolTip, string column2Label, string column2ToolTip, string column3Label, string column3ToolTip, string column4Label, string column4ToolTip, string column5Label, string column5ToolTip)
            {
                this.column0Label = column0Label;
                this.column0ToolTip = column0ToolTip;
                this.column1Label = column1Label;
                this.column1ToolTip = column1ToolTip;
                this.column2Label = column2Label;
                this.column2ToolTip = column2ToolTip;
                this.column3Label = column3Label;
                this.column3ToolTip = column3ToolTip;
                this.column4Label = column4Label;
                this.column4ToolTip = column4ToolTip;
                this.column5Label = column5Label;
                this.column5ToolTip = column5ToolTip;
            }

            /// <summary>
            /// The %+A format prints the record with its field names and values through F# printf
            /// formatting.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RevisionGroup6ColumnHeaders, string>, Unit, string, string, RevisionGroup6ColumnHeaders>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders records ordinally field by field: column0Label first, then column0ToolTip,
            /// then column1Label, and the first nonzero result wins. For example, column 0 labels
            /// "A" and "B" return a negative value before any tool tip is read. A null argument
            /// ranks below this instance and gives 1.
            /// </summary>
            public int CompareTo(RevisionGroup6ColumnHeaders obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int column0Result;
                        column0Result = string.CompareOrdinal(column0Label, obj.column0Label);
                        if (column0Result < 0)
                        {
                            return column0Result;
                        }
                        else if (column0Result > 0)
                        {
                            return column0Result;
                        }
                        else
                        {
                            // Reached only when the column 0 labels are ordinally equal.
                            int column0ToolTipResult = string.CompareOrdinal(column0ToolTip, obj.column0ToolTip);
                            if (column0ToolTipResult < 0)
                            {
                                return column0ToolTipResult;
                            }
                            else if (column0ToolTipResult > 0)
                            {
                                return column0ToolTipResult;
                            }
                            else
                            {
                                // Only a negative column1Label result returns here; a zero or
                                // positive result is passed with both records to
                                // CompareHeadersAfterColumn1Label, whose return value becomes the
                                // result.
                                int column1Result = string.CompareOrdinal(column1Label, obj.column1Label);
                                if (column1Result < 0)
                                {
                                    return column1Result;
                                }
                                else
                                {
                                    return TimelineModule.CompareHeadersAfterColumn1Label(this, obj, column1Result, null);
                                }
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Casts without a type test, so a null argument becomes a null record and gives 1,
            /// while an object of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((RevisionGroup6ColumnHeaders)obj);
            }

            /// <summary>
            /// Uses the same field order as the typed CompareTo and passes the rest to
            /// CompareHeadersAfterColumn1LabelWith. The string comparisons here stay ordinal
            /// whatever comparer is passed. A wrong argument type throws InvalidCastException from
            /// the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (RevisionGroup6ColumnHeaders)obj;
                if (this != null)
                {
                    if ((RevisionGroup6ColumnHeaders)obj != null)
                    {
                        int column0Result = string.CompareOrdinal(column0Label, other.column0Label);
                        if (column0Result < 0)
                        {
                            return column0Result;
                        }
                        else if (column0Result > 0)
                        {
                            return column0Result;
                        }
                        else
                        {
                            int column0ToolTipResult = string.CompareOrdinal(column0ToolTip, other.column0ToolTip);
                            if (column0ToolTipResult < 0)
                            {
                                return column0ToolTipResult;
                            }
                            else if (column0ToolTipResult > 0)
                            {
                                return column0ToolTipResult;
                            }
                            else
                            {
                                // As in the typed overload, only a negative result returns at
                                // once, and a zero or positive one travels on to the helper.
                                int column1Result = string.CompareOrdinal(column1Label, other.column1Label);
                                if (column1Result < 0)
                                {
                                    return column1Result;
                                }
                                else
                                {
                                    return TimelineModule.CompareHeadersAfterColumn1LabelWith(this, other, column1Result, null);
                                }
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if ((RevisionGroup6ColumnHeaders)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// For a non-null instance the hash comes from HashHeaders, which is given null rather
            /// than comp. So the result does not depend on the comparer, and the parameterless
            /// GetHashCode below gives the same value.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return TimelineModule.HashHeaders(this, null);
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                // Routes through the comparer overload with F#'s generic equality comparer, so
                // both hashing paths agree.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Tests column0Label, column0ToolTip and column1Label with ordinal string equality and
            /// stops at the first mismatch. If all three match, EqualsHeadersAfterColumn1Label
            /// decides on the rest. An argument that is null or of another type gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj is RevisionGroup6ColumnHeaders other)
                    {
                        if (string.Equals(column0Label, other.column0Label))
                        {
                            if (string.Equals(column0ToolTip, other.column0ToolTip))
                            {
                                if (string.Equals(column1Label, other.column1Label))
                                {
                                    return TimelineModule.EqualsHeadersAfterColumn1Label(this, other, null);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// This overload checks only the column 0 label and tool tip here. It leaves
            /// column1Label onward to EqualsHeadersAfterColumn0ToolTip. A null argument gives
            /// false.
            /// </summary>
            public bool Equals(RevisionGroup6ColumnHeaders obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(column0Label, obj.column0Label))
                        {
                            if (string.Equals(column0ToolTip, obj.column0ToolTip))
                            {
                                return TimelineModule.EqualsHeadersAfterColumn0ToolTip(this, obj, null);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Rejects null and other types with a pattern test, then uses the typed Equals, so
            /// object equality and IEquatable give the same answer.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is RevisionGroup6ColumnHeaders other)
                {
                    return Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Maps a timeline node to ValueSome of the node and its props when it is a
        /// ScheduleRevisionGroup, and to ValueNone otherwise, as the chooser for Seq.choosev. The
        /// value option is a struct, so dropped nodes cost no allocation.
        /// </summary>
        [Serializable]
        internal sealed class ScheduleRevisionGroupChooser : FSharpFunc<TimelineNode, FSharpValueOption<(TimelineNode, ScheduleRevisionGroupProps)>>
        {
            /// <summary>
            /// The class has no fields, so this single instance serves every caller.
            /// </summary>
            internal static readonly ScheduleRevisionGroupChooser Instance = new ScheduleRevisionGroupChooser();

            [DebuggerNonUserCode]
            internal ScheduleRevisionGroupChooser()
            {
            }

            public override FSharpValueOption<(TimelineNode, ScheduleRevisionGroupProps)> Invoke(TimelineNode categoryNode)
            {
                TimelineNodeType nodeType = categoryNode.nodeType;
                // Tag 5 is the union case that the cast on the next line expects, so the cast
                // cannot fail on this branch, and every other tag yields ValueNone. For example,
                // children [group g, other node x] give ValueSome (g, props of g) and ValueNone.
                if (nodeType.Tag == 5)
                {
                    var revisionGroup = (TimelineNodeType.ScheduleRevisionGroup)nodeType;
                    var revisionGroupProps = revisionGroup.item;
                    return FSharpValueOption<ValueTuple<TimelineNode, ScheduleRevisionGroupProps>>.NewValueSome(new ValueTuple<TimelineNode, ScheduleRevisionGroupProps>(categoryNode, revisionGroupProps));
                }
                else
                {
                    return FSharpValueOption<ValueTuple<TimelineNode, ScheduleRevisionGroupProps>>.ValueNone;
                }
            }
        }

        [Serializable]
        internal sealed class RevisionNodeGroupCollector : FSharpFunc<TimelineNode, IEnumerable<(TimelineNode, ScheduleRevisionGroupProps)>>
        {
            /// <summary>
            /// Stateless like ScheduleRevisionGroupChooser, so one shared instance is enough.
            /// </summary>
            internal static readonly RevisionNodeGroupCollector Instance = new RevisionNodeGroupCollector();

            [DebuggerNonUserCode]
            internal RevisionNodeGroupCollector()
            {
            }

            /// <summary>
            /// Looks only at the direct children of the given node, not deeper descendants, and
            /// keeps their order. Children that are not ScheduleRevisionGroup nodes are skipped,
            /// and a node with none yields an empty sequence.
            /// </summary>
            public override IEnumerable<(TimelineNode, ScheduleRevisionGroupProps)> Invoke(TimelineNode revisionNode)
            {
                IReadOnlyList<TimelineNode> children = revisionNode.childNodes;
                return Seq.choosev(ScheduleRevisionGroupChooser.Instance, children);
            }
        }

        [Serializable]
        internal sealed class TimelineEventNodesGroupCollector : FSharpFunc<PeriodTimelineEventNodes, IEnumerable<(TimelineNode, ScheduleRevisionGroupProps)>>
        {
            /// <summary>
            /// Stateless, so one shared instance is used wherever the collector is needed.
            /// </summary>
            internal static readonly TimelineEventNodesGroupCollector Instance = new TimelineEventNodesGroupCollector();

            [DebuggerNonUserCode]
            internal TimelineEventNodesGroupCollector()
            {
            }

            /// <summary>
            /// Flattens in array order. Revision nodes [r1, r2], where r1 has children [g1, x, g2]
            /// and r2 has [g3], give (g1, p1), (g2, p2), (g3, p3); an empty revision array gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<(TimelineNode, ScheduleRevisionGroupProps)> Invoke(PeriodTimelineEventNodes timelineEventNodes)
            {
                TimelineNode[] revisionNodes = timelineEventNodes.revision;
                // Seq.collect is lazy, so the array elements and their child lists are read only
                // when the result is enumerated, and each enumeration reads them again.
                return SeqModule.Collect<TimelineNode, IEnumerable<(TimelineNode, ScheduleRevisionGroupProps)>, (TimelineNode, ScheduleRevisionGroupProps)>(RevisionNodeGroupCollector.Instance, revisionNodes);
            }
        }
    }
}
