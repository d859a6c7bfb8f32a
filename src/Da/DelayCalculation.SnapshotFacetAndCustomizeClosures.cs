/*
 * Defines SnapshotFacet, a value type whose identity is just an integer tag naming one aspect of a
 * schedule snapshot, plus a set of FSharpFunc function objects that work on snapshot data. Several
 * of those objects capture a list handed in by their creator and append one entry per Invoke, so
 * the creator sees entries in call order and reads the list after the calls finish.
 * IsNotRootWbsNode is a predicate over name-change events that is false only for the schedule's
 * root node. The remaining objects are selectors that take a ScheduleSnapshot and return one of
 * its per-index collections, and only GetActIsSuspended computes a fresh array instead of
 * returning a field.
 */
namespace Da 
{

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

public static partial class DelayCalculation
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    internal partial struct SnapshotFacet : IEquatable<SnapshotFacet>, IComparable<SnapshotFacet>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// Each case property builds a new value by calling the constructor overload whose
        /// parameter types belong to that case. Only the tag number is kept, so ActSuspendResume is
        /// simply tag 6 and equals any other tag-6 value.
        /// </summary>
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        internal static SnapshotFacet ActSuspendResume
        {
            get
            {
                return new SnapshotFacet(6, (ushort)0);
            }
        }
        /// <summary>
        /// The Is* checks compare the tag alone, so they agree with Equals: a value is
        /// IsActSuspendResume exactly when it equals ActSuspendResume.
        /// </summary>
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsActSuspendResume
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 6;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        internal static SnapshotFacet ActActualStart
        {
            get
            {
                // Tag 7 goes through the (int, uint, bool) overload, and the two trailing
                // arguments are ignored, as in every constructor of this struct.
                return new SnapshotFacet(7, 0U, false);
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsActActualStart
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 7;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        internal static SnapshotFacet ActActualFinish
        {
            get
            {
                return new SnapshotFacet(8, 0U, (byte)0);
            }
        }
        
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsActActualFinish
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 8;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        internal static SnapshotFacet ActWbsNode
        {
            get
            {
                return new SnapshotFacet(9, 0U, (sbyte)0);
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsActWbsNode
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 9;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        internal static SnapshotFacet ActName
        {
            get
            {
                return new SnapshotFacet(10, 0U, char.MinValue);
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsActName
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 10;
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        internal static SnapshotFacet WbsNodeExistence
        {
            get
            {
                // WbsNodeExistence and the cases after it use tags 11 through 14 in declaration
                // order, so CompareTo sorts them after the activity cases tagged 6 through 10.
                return new SnapshotFacet(11, 0U, (short)0);
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsWbsNodeExistence
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 11;
            }
        }

        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        internal static SnapshotFacet WbsNodeName
        {
            get
            {
                return new SnapshotFacet(12, 0U, 0);
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsWbsNodeName
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 12;
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 13)]
        internal static SnapshotFacet RelExistence
        {
            get
            {
                return new SnapshotFacet(13, 0U, (ushort)0);
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsRelExistence
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 13;
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never), CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        internal static SnapshotFacet RelLag
        {
            get
            {
                // RelLag is the only case built with the four-argument overload, and its extra
                // arguments are discarded like the others.
                return new SnapshotFacet(14, 0U, 0U, false);
            }
        }
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsRelLag
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag == 14;
            }
        }

        /// <summary>
        /// Every constructor stores only _tag. The unused parameters make the overloads differ by
        /// signature, so each case can call a distinct one. Passing the same tag to two different
        /// overloads yields equal values.
        /// </summary>
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, bool _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, byte _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, sbyte _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, char _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, short _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, int _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, ushort _unitVar) 
        {
            this._tag = _tag;
        }
        /// <summary>
        /// Same pattern with an extra uint in front, and its value never affects the result.
        /// </summary>
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, bool _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, byte _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, sbyte _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, char _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, short _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, int _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, ushort _unitVar) 
        {
            this._tag = _tag;
        }
        [DebuggerNonUserCode]
        internal SnapshotFacet(int _tag, uint _, uint _unitVar, bool _unitVar0) 
        {
            this._tag = _tag;
        }
        /// <summary>
        /// Tag exposes the raw case number that equality, hashing and ordering all rely on. The
        /// cases declared in this struct use 6 to 14.
        /// </summary>
        [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag;
            }
        }

        /// <summary>
        /// Produces the debugger display string by applying F# printf formatting with the "%+0.8A"
        /// pattern to this value.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SnapshotFacet, string>>(
                new PrintfFormat<FSharpFunc<SnapshotFacet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        /// <summary>
        /// Formats the value with F# printf's structured "%+A" pattern and returns the resulting
        /// string.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SnapshotFacet, string>>(
                new PrintfFormat<FSharpFunc<SnapshotFacet, string>, Unit, string, string, SnapshotFacet>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering is by tag number: equal tags give 0, and otherwise the result is the difference
        /// of the tags. For example, ActActualStart (7) against RelLag (14) gives 7 − 14 = −7, so
        /// ActActualStart sorts first. Callers should test the sign of the result, not its
        /// magnitude.
        /// </summary>
        public int CompareTo(SnapshotFacet obj)
        {
            int t = this._tag;
            int num = obj._tag;
            if (t == num)
            {
                return 0;
            }
            return t - num;
        }
        /// <summary>
        /// Unboxes obj into SnapshotFacet before comparing, so a null or a value of another type
        /// makes the cast throw instead of returning a result.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((SnapshotFacet)obj);
        }
        /// <summary>
        /// Structural comparison ignores comp entirely and repeats the tag subtraction, so it
        /// orders values the same way as CompareTo(SnapshotFacet).
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            SnapshotFacet other = (SnapshotFacet)obj;
            int t = this._tag;
            int num = other._tag;
            if (t == num)
            {
                return 0;
            }
            return t - num;
        }
        /// <summary>
        /// The hash is the tag itself, so RelExistence hashes to 13, and comp is not consulted.
        /// Equal values have equal tags, so they always hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return this._tag;
        }
        /// <summary>
        /// Routes through the structural overload, so both GetHashCode forms return the same
        /// number.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Uses a type test instead of a cast, so null or a foreign type yields false instead of
        /// throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is SnapshotFacet other && this._tag == other._tag;
        }

        /// <summary>
        /// Typed equality compares tags only, and no other state takes part.
        /// </summary>
        public bool Equals(SnapshotFacet obj)
        {
            return this._tag == obj._tag;
        }
        /// <summary>
        /// Boxed equality defers to the typed overload after a pattern match, so all three Equals
        /// forms agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SnapshotFacet other && this.Equals(other);
        }
    }

    /// <summary>
    /// Closure that wraps each WbsNodeNameChangedEvent as a SyntheticEvent and appends it to a list
    /// supplied by its creator.
    /// </summary>
    [Serializable]
    internal sealed class AddWbsNodeNameChangedEvent : FSharpFunc<WbsNodeNameChangedEvent, Unit> 
    {
        /// <summary>
        /// Holds the very list instance the creator passed in, so appends made here are visible to
        /// anyone else holding that reference.
        /// </summary>
        public List<SyntheticEvent> defaultBatchEvents;

        [DebuggerNonUserCode]
        internal AddWbsNodeNameChangedEvent(List<SyntheticEvent> defaultBatchEvents) 
        {
            this.defaultBatchEvents = defaultBatchEvents;
        }

        /// <summary>
        /// Appends one entry per call with no deduplication, so an event invoked twice appears
        /// twice, in call order.
        /// </summary>
        public override Unit Invoke(WbsNodeNameChangedEvent evt)
        {
            this.defaultBatchEvents.Add(SyntheticEvent.NewWbsNodeNameChanged(evt));
            // Returns null as the Unit result, which is how F# unit is represented on .NET.
            return null;
        }
    }
    
    /// <summary>
    /// Predicate for filtering name-change events. Invoke is false only when the event's node is
    /// the captured schedule's root node, so root renames drop out of a filtered sequence while
    /// every other node passes.
    /// </summary>
    [Serializable]
    internal sealed class IsNotRootWbsNode : FSharpFunc<WbsNodeNameChangedEvent, bool> 
    {
        public Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule;

        [DebuggerNonUserCode]
        internal IsNotRootWbsNode(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule) 
        {
            this.unifiedSchedule = unifiedSchedule;
        }

        public override bool Invoke(WbsNodeNameChangedEvent evt)
        {
            // Compares the event's node against wbs.rootNode.id of the captured schedule on each
            // call. For example, with a root id of 1, an event for node 1 gives false and an event
            // for node 5 gives true.
            return evt.wbsNodeId != this.unifiedSchedule.wbs.rootNode.id;
        }
    }

    /// <summary>
    /// Records an activity appearing as (actId, true) in a shared change list. AddActivityRemoved
    /// writes the same shape with false, so a list shared between the two holds an ordered history
    /// of additions and removals.
    /// </summary>
    [Serializable]
    internal sealed class AddActivityAdded : FSharpFunc<int, Unit> 
    {
        public List<ValueTuple<int, bool>> actExistenceChanges;

        [DebuggerNonUserCode]
        internal AddActivityAdded(List<(int actId, bool newVal)> actExistenceChanges) 
        {
            this.actExistenceChanges = actExistenceChanges;
        }

        /// <summary>
        /// Invoking with 42 appends (42, true). A later AddActivityRemoved call with 42 appends
        /// (42, false) after it, and both entries stay in place.
        /// </summary>
        public override Unit Invoke(int actId)
        {
            this.actExistenceChanges.Add(new ValueTuple<int, bool>(actId, true));
            return null;
        }
    }

    /// <summary>
    /// Mirror of AddActivityAdded that marks the id with false instead of true.
    /// </summary>
    [Serializable]
    internal sealed class AddActivityRemoved : FSharpFunc<int, Unit> 
    {
        public List<ValueTuple<int, bool>> actExistenceChanges;

        [DebuggerNonUserCode]
        internal AddActivityRemoved(List<(int actId, bool newVal)> actExistenceChanges) 
        {
            this.actExistenceChanges = actExistenceChanges;
        }

        public override Unit Invoke(int actId)
        {
            this.actExistenceChanges.Add(new ValueTuple<int, bool>(actId, false));
            return null;
        }
    }

    /// <summary>
    /// Relationship counterpart of AddActivityAdded: each call appends (relId, true) to the
    /// captured list.
    /// </summary>
    [Serializable]
    internal sealed class AddRelationshipAdded : FSharpFunc<int, Unit> 
    {
        public List<ValueTuple<int, bool>> relExistenceChanges;

        [DebuggerNonUserCode]
        internal AddRelationshipAdded(List<(int, bool)> relExistenceChanges) 
        {
            this.relExistenceChanges = relExistenceChanges;
        }

        public override Unit Invoke(int relId)
        {
            this.relExistenceChanges.Add(new ValueTuple<int, bool>(relId, true));
            return null;
        }
    }

    /// <summary>
    /// Appends (relId, false) on each call. Paired with AddRelationshipAdded over one list, it
    /// yields a call-ordered existence log for relationships.
    /// </summary>
    [Serializable]
    internal sealed class AddRelationshipRemoved : FSharpFunc<int, Unit> 
    {
        public List<ValueTuple<int, bool>> relExistenceChanges;

        [DebuggerNonUserCode]
        internal AddRelationshipRemoved(List<(int, bool)> relExistenceChanges) 
        {
            this.relExistenceChanges = relExistenceChanges;
        }

        public override Unit Invoke(int relId)
        {
            this.relExistenceChanges.Add(new ValueTuple<int, bool>(relId, false));
            return null;
        }
    }

    /// <summary>
    /// Stateless selector that returns the snapshot's activity existence array. It holds no fields,
    /// so one object can be shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class GetActExists : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<bool>> 
    {
        /// <summary>
        /// Set once by the static constructor before first use, so callers can reuse this single
        /// object instead of allocating one per call.
        /// </summary>
        internal static readonly GetActExists Instance;

        static GetActExists()
        {
            GetActExists.Instance = new GetActExists();
        }

        [DebuggerNonUserCode]
        internal GetActExists()
        {
        }

        /// <summary>
        /// Returns the activityExists field of the given snapshot without building anything new.
        /// </summary>
        public override TypedIndexArray<bool> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.activityExists;
        }
    }

    /// <summary>
    /// Returns activityRemainingDuration, the same field that GetActRemainingDurations returns, so
    /// the two selectors give identical results.
    /// </summary>
    [Serializable]
    internal sealed class GetActDurations : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetActDurations Instance;

        static GetActDurations()
        {
            GetActDurations.Instance = new GetActDurations();
        }

        [DebuggerNonUserCode]
        internal GetActDurations()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.activityRemainingDuration;
        }
    }

    [Serializable]
    internal sealed class GetActCalendars : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<Types.UnifiedCalendarVersion>> 
    {
        internal static readonly GetActCalendars Instance;

        static GetActCalendars()
        {
            GetActCalendars.Instance = new GetActCalendars();
        }

        [DebuggerNonUserCode]
        internal GetActCalendars()
        {
        }

        public override TypedIndexArray<Types.UnifiedCalendarVersion> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.calendarVersion;
        }
    }

    /// <summary>
    /// Derives a per-activity suspended flag: an activity counts as suspended when its index
    /// appears as a key in activitySuspendResume.
    /// </summary>
    [Serializable]
    internal sealed class GetActIsSuspended : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<bool>> 
    {
        internal static readonly GetActIsSuspended Instance;

        static GetActIsSuspended()
        {
            GetActIsSuspended.Instance = new GetActIsSuspended();
        }

        [DebuggerNonUserCode]
        internal GetActIsSuspended()
        {
        }

        public override TypedIndexArray<bool> Invoke(Types.ScheduleSnapshot snapshot)
        {
            // Uses the index-taking Select overload and discards the element, so the output has
            // one entry per position in activityExists, including positions whose existence flag
            // is false. For example, three activities and a dictionary holding only key 1 give
            // [false, true, false]. A new array is allocated on every call.
            return new TypedIndexArray<bool>(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(snapshot.activityExists.rawArrayUnsafe, (_, a) => snapshot.activitySuspendResume.ContainsKey(a))));
        }
    }

    [Serializable]
    internal sealed class GetActRemainingDurations : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetActRemainingDurations Instance;

        static GetActRemainingDurations()
        {
            GetActRemainingDurations.Instance = new GetActRemainingDurations();
        }

        [DebuggerNonUserCode]
        internal GetActRemainingDurations()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.activityRemainingDuration;
        }
    }

    [Serializable]
    internal sealed class GetActTypes : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<Primavera.ActivityType>> 
    {
        internal static readonly GetActTypes Instance;

        static GetActTypes()
        {
            GetActTypes.Instance = new GetActTypes();
        }

        [DebuggerNonUserCode]
        internal GetActTypes()
        {
        }

        public override TypedIndexArray<Primavera.ActivityType> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.activityType;
        }
    }

    [Serializable]
    internal sealed class GetActConstraints : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<Primavera.ActivityConstraint>> 
    {
        internal static readonly GetActConstraints Instance;

        static GetActConstraints()
        {
            GetActConstraints.Instance = new GetActConstraints();
        }

        [DebuggerNonUserCode]
        internal GetActConstraints()
        {
        }

        public override TypedIndexArray<Primavera.ActivityConstraint> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.activityConstraint;
        }
    }

    [Serializable]
    internal sealed class GetActConstraintDates : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetActConstraintDates Instance;

        static GetActConstraintDates()
        {
            GetActConstraintDates.Instance = new GetActConstraintDates();
        }

        [DebuggerNonUserCode]
        internal GetActConstraintDates()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            // The source field is activityCalculationConstraint, so these int values come from
            // that array.
            return snapshot.activityCalculationConstraint;
        }
    }

    [Serializable]
    internal sealed class GetActActualStarts : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetActActualStarts Instance;

        static GetActActualStarts()
        {
            GetActActualStarts.Instance = new GetActActualStarts();
        }

        [DebuggerNonUserCode]
        internal GetActActualStarts()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            // Returns the activityActualStart array as it stands in the snapshot.
            return snapshot.activityActualStart;
        }
    }

    [Serializable]
    internal sealed class GetActActualFinishes : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetActActualFinishes Instance;

        static GetActActualFinishes()
        {
            GetActActualFinishes.Instance = new GetActActualFinishes();
        }

        [DebuggerNonUserCode]
        internal GetActActualFinishes()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            // Returns the activityActualFinish array as it stands in the snapshot.
            return snapshot.activityActualFinish;
        }
    }

    [Serializable]
    internal sealed class GetActWbsNodes : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetActWbsNodes Instance;

        static GetActWbsNodes()
        {
            GetActWbsNodes.Instance = new GetActWbsNodes();
        }

        [DebuggerNonUserCode]
        internal GetActWbsNodes()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            // Returns the activityWbsNode array, the per-activity ints that pair with the WBS node
            // events handled above.
            return snapshot.activityWbsNode;
        }
    }

    [Serializable]
    internal sealed class GetRelLags : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<int>> 
    {
        internal static readonly GetRelLags Instance;

        static GetRelLags()
        {
            GetRelLags.Instance = new GetRelLags();
        }

        [DebuggerNonUserCode]
        internal GetRelLags()
        {
        }

        public override TypedIndexArray<int> Invoke(Types.ScheduleSnapshot snapshot)
        {
            // Returns relationshipLag from the snapshot with no adjustment.
            return snapshot.relationshipLag;
        }
    }

    [Serializable]
    internal sealed class GetRelTimingIndexes : FSharpFunc<Types.ScheduleSnapshot, Dictionary<int, ValueTuple<int, int>>> 
    {
        internal static readonly GetRelTimingIndexes Instance;

        static GetRelTimingIndexes()
        {
            GetRelTimingIndexes.Instance = new GetRelTimingIndexes();
        }

        [DebuggerNonUserCode]
        internal GetRelTimingIndexes()
        {
        }

        /// <summary>
        /// Hands back activitySuspendResume, the int-keyed dictionary of int pairs that
        /// GetActIsSuspended probes for keys.
        /// </summary>
        public override Dictionary<int, ValueTuple<int, int>> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.activitySuspendResume;
        }
    }

    [Serializable]
    internal sealed partial class GetRelExists : FSharpFunc<Types.ScheduleSnapshot, TypedIndexArray<bool>> 
    {
        [DebuggerNonUserCode]
        internal GetRelExists()
        {
        }

        /// <summary>
        /// Returns the snapshot's relationshipExists array, the relationship counterpart of
        /// GetActExists.
        /// </summary>
        public override TypedIndexArray<bool> Invoke(Types.ScheduleSnapshot snapshot)
        {
            return snapshot.relationshipExists;
        }
    }
}
}
