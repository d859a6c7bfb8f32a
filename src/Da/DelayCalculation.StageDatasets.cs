/*
 * Defines the immutable records that carry a schedule analysis from one stage to the next. Each
 * stage record keeps references to the earlier stage records it was built from, adds its own
 * arrays and stores a TimeSpan. Because each constructor takes the earlier records as arguments,
 * they must be built in chain order: UnifiedDataset, DiffedDataset, StructureAnalyzedDataset,
 * CustomizedDataset, then SimulatedDataset. UnifiedDataset, DiffedDataset and
 * StructureAnalyzedDataset compare fields in declaration order and stop at the first mismatch, and
 * they hash the same fields in reverse order. Nesting makes their equality and hashing recurse
 * into the earlier records. CustomizedDataset instead uses reference equality, and that choice
 * also affects how SimulatedDataset hashes.
 */
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// <summary>
        /// First record of the chain. It holds a schedule over processed calendars, an index-typed
        /// array of schedule snapshots and a TimeSpan. Every later record refers to one of these,
        /// so any change to its equality or hash changes theirs as well.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class UnifiedDataset : global::System.IEquatable<DelayCalculation.UnifiedDataset>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// The backing fields are hidden from the debugger so that only the read-only
            /// properties show up. Because the fields are internal, code in the same assembly can
            /// still assign them after construction. That would change the record's hash while it
            /// sits in a hashed collection.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar> _schedule;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> _snapshots;

            /// <summary>
            /// The TimeSpan takes part in equality and hashing. Two datasets with identical
            /// schedule and snapshots but different time values are therefore unequal and usually
            /// hash differently.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::System.TimeSpan _time;

            /// <summary>
            /// The Field index gives this property's position in the F# record order, which F#
            /// reflection and %A printing follow. It matches the constructor parameter order
            /// schedule, snapshots, time, so reordering one without the other breaks that
            /// correspondence.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar> schedule
            {
                get
                {
                    return this._schedule;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots
            {
                get
                {
                    return this._snapshots;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::System.TimeSpan time
            {
                get
                {
                    return this._time;
                }
            }

            /// <summary>
            /// Each argument is assigned as given. There are no null checks or other validation,
            /// and no later stage re-checks the values.
            /// </summary>
            public UnifiedDataset(Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar> schedule, global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, global::System.TimeSpan time)
            {
                this._schedule = schedule;
                this._snapshots = snapshots;
                this._time = time;
            }

            /// <summary>
            /// The "%+A" format is parsed by F# printf into a function that is then invoked on this
            /// record. The result prints the record's fields in structured form, including nested
            /// values, so it can be long for large snapshot arrays.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.UnifiedDataset, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.UnifiedDataset, string>, global::Microsoft.FSharp.Core.Unit, string, string, DelayCalculation.UnifiedDataset>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Builds the hash by folding one field hash at a time into num, using the comparer
            /// given by the caller. Because Equals compares exactly these three fields, records
            /// that are equal under a comparer get the same hash, provided the field hashes agree
            /// with field equality.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    // Starting at zero makes the shift term vanish on the first step: (0 << 6) +
                    // (0 >> 2) = 0. After the first line, num is just the added constant plus the
                    // time hash.
                    int num = 0;
                    // Fields are mixed from last to first: time, then snapshots, then schedule.
                    // Each step adds (num << 6) + (num >> 2) to the field hash. For example, if
                    // num were 10, that term is 640 + 2 = 642. The >> is an arithmetic shift on
                    // int, so a negative num keeps its sign, and -8 >> 2 gives -2.
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot>>(comp, this._snapshots) + ((num << 6) + (num >> 2)));
                    // The schedule hash comes from its own comparer-aware GetHashCode, so the same
                    // comparer reaches down into the schedule.
                    num = -1640531527 + (this._schedule.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            /// <summary>
            /// The parameterless form uses F# generic equality comparer semantics. This lets
            /// dictionaries and hash sets agree with the single-argument Equals overloads below.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality under the caller's comparer. It compares schedule, then
            /// snapshots, then time, and returns false at the first field that differs. A later
            /// field is only examined when every earlier one matched.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return !(obj != null);
                }
                // The as cast gives null both for a null argument and for any object of another
                // type, and either case falls through to false.
                global::Da.DelayCalculation.UnifiedDataset unifiedDataset = obj as global::Da.DelayCalculation.UnifiedDataset;
                if (unifiedDataset != null)
                {
                    global::Da.Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar> thisSchedule = this._schedule;
                    global::Da.Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar> otherSchedule = unifiedDataset._schedule;
                    // The schedule is compared first with its own comparer-aware Equals, so the
                    // comparer is passed down rather than replaced.
                    if (thisSchedule.Equals(otherSchedule, comp))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot>>(comp, this._snapshots, unifiedDataset._snapshots))
                        {
                            // The TimeSpan is compared last. At this point the result depends only
                            // on whether the two time values match under the comparer.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time, unifiedDataset._time);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Typed equality used by Equals(object). Unlike the comparer overload, the array and
            /// TimeSpan fields go through the ER form of F# generic equality, its
            /// equivalence-relation mode, which treats NaN as equal to itself. It returns false for
            /// a null argument.
            /// </summary>
            public bool Equals(DelayCalculation.UnifiedDataset obj)
            {
                if (this == null)
                {
                    return !(obj != null);
                }
                if (obj != null)
                {
                    // The schedule uses its single-argument Equals, matching the ER mode used for
                    // the other fields.
                    if (this._schedule.Equals(obj._schedule))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot>>(this._snapshots, obj._snapshots))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.TimeSpan>(this._time, obj._time);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Every untyped comparison goes through the typed overload, so a null argument or an
            /// object of another type returns false before any field is read.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                global::Da.DelayCalculation.UnifiedDataset unifiedDataset = obj as global::Da.DelayCalculation.UnifiedDataset;
                if (unifiedDataset != null)
                {
                    return this.Equals(unifiedDataset);
                }
                return false;
            }
        }

        /// <summary>
        /// Second record of the chain. It wraps a UnifiedDataset together with an index-typed array
        /// of diffed snapshots and its own TimeSpan. Its equality and hash include the whole nested
        /// UnifiedDataset, so comparing two of these also compares their schedules and snapshot
        /// arrays.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class DiffedDataset : global::System.IEquatable<DelayCalculation.DiffedDataset>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Points at the UnifiedDataset this record was built from. Equals and GetHashCode call
            /// methods on this field directly, so a null value here makes them throw
            /// NullReferenceException.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.UnifiedDataset _unified;

            /// <summary>
            /// The diffs array is held beside the unified dataset. Nothing in this record checks
            /// that its length or indices line up with the snapshots inside the unified dataset.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<DiffedSnapshots> _diffs;

            /// <summary>
            /// This record's own TimeSpan, separate from the one inside the nested unified dataset.
            /// Both take part in equality.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::System.TimeSpan _time;

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Da.DelayCalculation.UnifiedDataset unified
            {
                get
                {
                    return this._unified;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::UtilFs.Collections.TypedIndexArray<DiffedSnapshots> diffs
            {
                get
                {
                    return this._diffs;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::System.TimeSpan time
            {
                get
                {
                    return this._time;
                }
            }

            /// <summary>
            /// Stores the three arguments exactly as given. The unified argument must not be null
            /// if the record is ever compared or hashed.
            /// </summary>
            public DiffedDataset(global::Da.DelayCalculation.UnifiedDataset unified, global::UtilFs.Collections.TypedIndexArray<DiffedSnapshots> diffs, global::System.TimeSpan time)
            {
                this._unified = unified;
                this._diffs = diffs;
                this._time = time;
            }

            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.DiffedDataset, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.DiffedDataset, string>, global::Microsoft.FSharp.Core.Unit, string, string, DelayCalculation.DiffedDataset>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Mixes time, then diffs, then the nested unified dataset into num, using the same
            /// shift-and-add step as UnifiedDataset. The last step recurses into
            /// UnifiedDataset.GetHashCode with the same comparer.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<DiffedSnapshots>>(comp, this._diffs) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._unified.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares unified, then diffs, then time under the caller's comparer, returning false
            /// at the first mismatch. The first check is the costly one, because it walks the
            /// nested schedule and snapshots.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return !(obj != null);
                }
                global::Da.DelayCalculation.DiffedDataset diffedDataset = obj as global::Da.DelayCalculation.DiffedDataset;
                if (diffedDataset != null)
                {
                    global::Da.DelayCalculation.UnifiedDataset thisUnified = this._unified;
                    global::Da.DelayCalculation.UnifiedDataset otherUnified = diffedDataset._unified;
                    // Passing the other record's unified dataset as an object sends it through
                    // UnifiedDataset's own as cast. A null there gives false rather than an
                    // exception, but a null in this record's field throws.
                    if (thisUnified.Equals(otherUnified, comp))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<DiffedSnapshots>>(comp, this._diffs, diffedDataset._diffs))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time, diffedDataset._time);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Typed ER-mode equality with the same field order: unified, diffs, time. It returns
            /// false for a null argument.
            /// </summary>
            public bool Equals(DelayCalculation.DiffedDataset obj)
            {
                if (this == null)
                {
                    return !(obj != null);
                }
                if (obj != null)
                {
                    // Calls the typed UnifiedDataset.Equals, so the nested comparison also stays
                    // in ER mode.
                    if (this._unified.Equals(obj._unified))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<DiffedSnapshots>>(this._diffs, obj._diffs))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.TimeSpan>(this._time, obj._time);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// The untyped entry point. It returns false unless the argument is a DiffedDataset,
            /// then defers to the typed overload.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                global::Da.DelayCalculation.DiffedDataset diffedDataset = obj as global::Da.DelayCalculation.DiffedDataset;
                if (diffedDataset != null)
                {
                    return this.Equals(diffedDataset);
                }
                return false;
            }
        }

        /// <summary>
        /// Third record of the chain. It holds a DiffedDataset, a UnifiedDataset, two index-typed
        /// arrays of schedule structure info and a TimeSpan. Equality and hashing cover all five
        /// fields in that order, so the nested records are walked in full.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class StructureAnalyzedDataset : global::System.IEquatable<DelayCalculation.StructureAnalyzedDataset>, global::System.Collections.IStructuralEquatable
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.DiffedDataset _diffed;

            /// <summary>
            /// This unified dataset is stored separately from diffed.unified. Nothing here requires
            /// the two to be the same instance or even equal, and both are compared and hashed
            /// independently.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.UnifiedDataset _unified;

            /// <summary>
            /// The two structure arrays share an element type but are separate fields. Each is
            /// compared on its own, so both must match for two records to be equal.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> _structures;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> _structuresByProject;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::System.TimeSpan _time;

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Da.DelayCalculation.DiffedDataset diffed
            {
                get
                {
                    return this._diffed;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Da.DelayCalculation.UnifiedDataset unified
            {
                get
                {
                    return this._unified;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures
            {
                get
                {
                    return this._structures;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structuresByProject
            {
                get
                {
                    return this._structuresByProject;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public global::System.TimeSpan time
            {
                get
                {
                    return this._time;
                }
            }

            /// <summary>
            /// Assigns all five arguments unchanged. The consistency between diffed and unified
            /// described above is left to the caller.
            /// </summary>
            public StructureAnalyzedDataset(global::Da.DelayCalculation.DiffedDataset diffed, global::Da.DelayCalculation.UnifiedDataset unified, global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures, global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structuresByProject, global::System.TimeSpan time)
            {
                this._diffed = diffed;
                this._unified = unified;
                this._structures = structures;
                this._structuresByProject = structuresByProject;
                this._time = time;
            }

            /// <summary>
            /// Prints the record with F# structured formatting. Output includes both the diffed
            /// dataset and the unified dataset, so shared data appears twice.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.StructureAnalyzedDataset, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.StructureAnalyzedDataset, string>, global::Microsoft.FSharp.Core.Unit, string, string, DelayCalculation.StructureAnalyzedDataset>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Mixes the fields from last to first: time, structuresByProject, structures, unified,
            /// diffed. Each step uses the same (num &lt;&lt; 6) + (num &gt;&gt; 2) accumulation as
            /// the earlier records.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo>>(comp, this._structuresByProject) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo>>(comp, this._structures) + ((num << 6) + (num >> 2)));
                    // The unified dataset is hashed here directly and again inside diffed on the
                    // next line. When both refer to equal data, its contribution enters the result
                    // twice.
                    num = -1640531527 + (this._unified.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._diffed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware equality that checks diffed, unified, structures, structuresByProject
            /// and time in that order. Because diffed already contains a unified dataset, a pair of
            /// records can pass the diffed check and still fail on the separate unified field.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return !(obj != null);
                }
                global::Da.DelayCalculation.StructureAnalyzedDataset structureAnalyzedDataset = obj as global::Da.DelayCalculation.StructureAnalyzedDataset;
                if (structureAnalyzedDataset != null)
                {
                    global::Da.DelayCalculation.DiffedDataset thisDiffed = this._diffed;
                    global::Da.DelayCalculation.DiffedDataset otherDiffed = structureAnalyzedDataset._diffed;
                    // This check recurses through DiffedDataset.Equals into UnifiedDataset.Equals,
                    // so it carries most of the cost of the whole comparison.
                    if (thisDiffed.Equals(otherDiffed, comp))
                    {
                        global::Da.DelayCalculation.UnifiedDataset thisUnified = this._unified;
                        global::Da.DelayCalculation.UnifiedDataset otherUnified = structureAnalyzedDataset._unified;
                        if (thisUnified.Equals(otherUnified, comp))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo>>(comp, this._structures, structureAnalyzedDataset._structures))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo>>(comp, this._structuresByProject, structureAnalyzedDataset._structuresByProject))
                                {
                                    // The time check runs only after all four data fields matched,
                                    // so records that differ only in time are rejected at this
                                    // last step.
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time, structureAnalyzedDataset._time);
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

            /// <summary>
            /// Typed ER-mode equality with the same five-step order. Each nested record uses its
            /// own typed Equals.
            /// </summary>
            public bool Equals(DelayCalculation.StructureAnalyzedDataset obj)
            {
                if (this == null)
                {
                    return !(obj != null);
                }
                if (obj != null)
                {
                    // A null diffed field in this record throws NullReferenceException here, while
                    // a null argument has already returned false.
                    if (this._diffed.Equals(obj._diffed))
                    {
                        if (this._unified.Equals(obj._unified))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo>>(this._structures, obj._structures))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo>>(this._structuresByProject, obj._structuresByProject))
                                {
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.TimeSpan>(this._time, obj._time);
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

            /// <summary>
            /// Accepts only StructureAnalyzedDataset instances and otherwise returns false without
            /// touching any field.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                global::Da.DelayCalculation.StructureAnalyzedDataset structureAnalyzedDataset = obj as global::Da.DelayCalculation.StructureAnalyzedDataset;
                if (structureAnalyzedDataset != null)
                {
                    return this.Equals(structureAnalyzedDataset);
                }
                return false;
            }
        }

        /// <summary>
        /// Fourth record of the chain, marked with ReferenceEqualityAttribute. It therefore
        /// implements no structural equality: two instances holding equal fields are still unequal,
        /// and its hash is the default reference-based one.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.ReferenceEqualityAttribute]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class CustomizedDataset
        {
            /// <summary>
            /// The analyzed, diffed, unified, snapshots and structuresByProject fields repeat data
            /// that is also reachable through the analyzed record. Nothing checks that these copies
            /// agree with it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.StructureAnalyzedDataset _analyzed;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.DiffedDataset _diffed;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.UnifiedDataset _unified;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> _snapshots;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> _structuresByProject;

            /// <summary>
            /// The customized diffs array is this stage's own addition, alongside the diffed
            /// snapshots that are still reachable through diffed.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<Customization.CustomizedDiff> _diffs;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::System.TimeSpan _time;

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Da.DelayCalculation.StructureAnalyzedDataset analyzed
            {
                get
                {
                    return this._analyzed;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Da.DelayCalculation.DiffedDataset diffed
            {
                get
                {
                    return this._diffed;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::Da.DelayCalculation.UnifiedDataset unified
            {
                get
                {
                    return this._unified;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots
            {
                get
                {
                    return this._snapshots;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structuresByProject
            {
                get
                {
                    return this._structuresByProject;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            public global::UtilFs.Collections.TypedIndexArray<Customization.CustomizedDiff> diffs
            {
                get
                {
                    return this._diffs;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            public global::System.TimeSpan time
            {
                get
                {
                    return this._time;
                }
            }

            /// <summary>
            /// Stores all seven arguments unchanged. Reference equality means that rebuilding a
            /// record from the same values yields an instance that compares unequal to the first.
            /// </summary>
            public CustomizedDataset(global::Da.DelayCalculation.StructureAnalyzedDataset analyzed, global::Da.DelayCalculation.DiffedDataset diffed, global::Da.DelayCalculation.UnifiedDataset unified, global::UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, global::UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structuresByProject, global::UtilFs.Collections.TypedIndexArray<Customization.CustomizedDiff> diffs, global::System.TimeSpan time)
            {
                this._analyzed = analyzed;
                this._diffed = diffed;
                this._unified = unified;
                this._snapshots = snapshots;
                this._structuresByProject = structuresByProject;
                this._diffs = diffs;
                this._time = time;
            }

            /// <summary>
            /// Formats the record and everything nested in it with F# structured printing. This
            /// output is the only field-by-field view, since equality does not look at fields.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.CustomizedDataset, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.CustomizedDataset, string>, global::Microsoft.FSharp.Core.Unit, string, string, DelayCalculation.CustomizedDataset>("%+A")).Invoke(this);
            }
        }

        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class SimulatedDataset : global::System.IEquatable<DelayCalculation.SimulatedDataset>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Final record of the chain. It holds the customized, analyzed, diffed and unified
            /// datasets, plus simulation parameters, an index-typed array of diff simulations and a
            /// TimeSpan.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.CustomizedDataset _customized;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.StructureAnalyzedDataset _analyzed;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.DiffedDataset _diffed;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.DelayCalculation.UnifiedDataset _unified;

            /// <summary>
            /// The simulation parameters are hashed with their own comparer-aware GetHashCode, so
            /// they take part in this record's hash.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Simulation.SimulationParameters _simulationParameters;

            /// <summary>
            /// The simulations array is mixed into the hash like the other arrays. A change to any
            /// element can change the record's hash.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation> _simulations;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::System.TimeSpan _time;

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Da.DelayCalculation.CustomizedDataset customized
            {
                get
                {
                    return this._customized;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Da.DelayCalculation.StructureAnalyzedDataset analyzed
            {
                get
                {
                    return this._analyzed;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::Da.DelayCalculation.DiffedDataset diffed
            {
                get
                {
                    return this._diffed;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public global::Da.DelayCalculation.UnifiedDataset unified
            {
                get
                {
                    return this._unified;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public Simulation.SimulationParameters simulationParameters
            {
                get
                {
                    return this._simulationParameters;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            public global::UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation> simulations
            {
                get
                {
                    return this._simulations;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            public global::System.TimeSpan time
            {
                get
                {
                    return this._time;
                }
            }

            /// <summary>
            /// Assigns the seven arguments as given. As in the earlier stages, nothing checks that
            /// the nested records belong to the same chain.
            /// </summary>
            public SimulatedDataset(global::Da.DelayCalculation.CustomizedDataset customized, global::Da.DelayCalculation.StructureAnalyzedDataset analyzed, global::Da.DelayCalculation.DiffedDataset diffed, global::Da.DelayCalculation.UnifiedDataset unified, Simulation.SimulationParameters simulationParameters, global::UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation> simulations, global::System.TimeSpan time)
            {
                this._customized = customized;
                this._analyzed = analyzed;
                this._diffed = diffed;
                this._unified = unified;
                this._simulationParameters = simulationParameters;
                this._simulations = simulations;
                this._time = time;
            }

            /// <summary>
            /// Prints this record with F# structured formatting. Because every earlier stage is
            /// nested inside it, the output can be the largest of all five records.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.SimulatedDataset, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<DelayCalculation.SimulatedDataset, string>, global::Microsoft.FSharp.Core.Unit, string, string, DelayCalculation.SimulatedDataset>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Mixes all seven fields from last to first: time, simulations, simulationParameters,
            /// unified, diffed, analyzed, customized. It uses the same shift-and-add step as the
            /// earlier records.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.TimeSpan>(comp, this._time) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::UtilFs.Collections.TypedIndexArray<Simulation.DiffSimulation>>(comp, this._simulations) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._simulationParameters.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._unified.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._diffed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._analyzed.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    // CustomizedDataset uses reference equality and does not override GetHashCode,
                    // so the generic hash falls back to its reference-based hash. Two
                    // SimulatedDatasets whose customized fields are separate but identical
                    // instances can therefore hash differently.
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.DelayCalculation.CustomizedDataset>(comp, this._customized) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            /// <summary>
            /// The parameterless hash routes through the F# generic equality comparer, so the same
            /// seven-field mix is used when this record is a dictionary or hash-set key.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }
    }
}
