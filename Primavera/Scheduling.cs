using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Primavera.Scheduling.Calendars;

namespace Primavera.Scheduling
{
    public enum ActivityStatus { Waiting = 0, Executing = 1, Completed = 2 }

    /// P6: retained logic for progressed activities. SDA: progress override for executing activities
    /// (their predecessor relationships no longer hold back their remaining work).
    public sealed class ForwardPassMode : IEquatable<ForwardPassMode>, IStructuralEquatable, IStructuralComparable, IComparable
    {
        ForwardPassMode(int tag) { Tag = tag; }
        public int Tag { get; }
        public static ForwardPassMode P6 { get; } = new ForwardPassMode(0);
        public static ForwardPassMode SDA { get; } = new ForwardPassMode(1);
        public bool IsP6 => Tag == 0;
        public bool IsSDA => Tag == 1;
        public bool Equals(ForwardPassMode other) => other is not null && Tag == other.Tag;
        public override bool Equals(object other) => Equals(other as ForwardPassMode);
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other as ForwardPassMode);
        public override int GetHashCode() => Tag;
        public int GetHashCode(IEqualityComparer comparer) => Tag;
        public int CompareTo(object other) => Tag.CompareTo(((ForwardPassMode)other).Tag);
        public int CompareTo(object other, IComparer comparer) => CompareTo(other);
        public override string ToString() => IsP6 ? "P6" : "SDA";
    }

    /// Per-activity engine input; Da mutates the fields in place.
    public sealed class ActivityInputs
    {
        /// exists_hasSuspension: bit 7 (0x80) the activity exists in the current snapshot; bit 6 (0x40) it has an entry
        /// in ScheduleInputs.activitySuspendResumeDates.
        public const byte ExistsBit = 0x80, HasSuspensionBit = 0x40;

        public int id;
        /// (offset of the activity's first entry in predecessorRelationships) << 3 | (int)ActivityType. The activity's
        /// predecessors run up to the next activity id's offset (the array's end for the last id).
        public int predsOffset_activityType;
        /// Helpers.mapActivityConstraint of the activity's constraint.
        public int activityConstraint;
        /// Minutes; int.MaxValue when absent.
        public int actualStart, actualFinish;
        /// Working minutes on the activity's calendar (0 once finished).
        public int remainingDuration;
        public int calendarId;
        public byte exists_hasSuspension;

        public ActivityInputs(int id, int predsOffset_activityType, int activityConstraint, int actualStart, int actualFinish,
            int remainingDuration, int calendarId, byte exists_hasSuspension)
        {
            this.id = id; this.predsOffset_activityType = predsOffset_activityType; this.activityConstraint = activityConstraint;
            this.actualStart = actualStart; this.actualFinish = actualFinish; this.remainingDuration = remainingDuration;
            this.calendarId = calendarId; this.exists_hasSuspension = exists_hasSuspension;
        }

        public static int pack(int predsOffset, ActivityType activityType) => (predsOffset << 3) | (int)activityType;
    }

    /// One relationship, seen from one end. Packed layout of exists_ignored_hasLag_unused_isFinal_relType_id:
    ///   bit 31 exists in the current snapshot; bit 30 ignored (the engine skips it); bit 29 the lag is not 0;
    ///   bit 28 unused; bit 27 isFinal (not read by the engine); bits 25-26 RelationshipType;
    ///   bits 0-24 the activity at the other end (the predecessor in predecessorRelationships, the successor in successorRelationships).
    public struct RelationshipInputs : IEquatable<RelationshipInputs>
    {
        public const int ExistsBit = int.MinValue, IgnoredBit = 1 << 30, HasLagBit = 1 << 29, IsFinalBit = 1 << 27, TypeShift = 25, IdMask = (1 << 25) - 1;

        public int exists_ignored_hasLag_unused_isFinal_relType_id;

        public RelationshipInputs(int packed) { exists_ignored_hasLag_unused_isFinal_relType_id = packed; }

        public static RelationshipInputs create(bool exists, bool hasLag, RelationshipType relType, int otherActivityId) =>
            new RelationshipInputs((exists ? ExistsBit : 0) | (hasLag ? HasLagBit : 0) | ((int)relType << TypeShift) | otherActivityId);

        public int OtherActivityId => exists_ignored_hasLag_unused_isFinal_relType_id & IdMask;
        public RelationshipType RelType => (RelationshipType)((exists_ignored_hasLag_unused_isFinal_relType_id >> TypeShift) & 3);
        /// Exists and is not ignored.
        public bool IsActive => (exists_ignored_hasLag_unused_isFinal_relType_id & (ExistsBit | IgnoredBit)) == ExistsBit;
        public bool Equals(RelationshipInputs other) => exists_ignored_hasLag_unused_isFinal_relType_id == other.exists_ignored_hasLag_unused_isFinal_relType_id;
        public override bool Equals(object other) => other is RelationshipInputs r && Equals(r);
        public override int GetHashCode() => exists_ignored_hasLag_unused_isFinal_relType_id;
    }

    /// The engine's whole input state for one diff; Da mutates it while replaying events. Dates are minutes since
    /// the calendars' BaseDate; durations and lags are working minutes.
    public sealed class ScheduleInputs<TCalVersion>
    {
        public TypedIndexArray<ActivityInputs> activities;
        public TypedIndexArray<ActivityConstraint> activityConstraints;
        public TypedIndexArray<int> activityNames;
        public TypedIndexArray<int> activityWbsNodes;
        /// activity id -> (suspend, resume) minutes; resume int.MinValue when none.
        public Dictionary<int, (int, int)> activitySuspendResumeDates;
        public TypedIndexArray<ProcessedCalendar> calendars;
        public TypedIndexArray<TCalVersion> calendarVersions;
        /// Relationships grouped by successor activity id (CSR, see ActivityInputs.predsOffset_activityType); index = rel id.
        public TypedIndexArray<RelationshipInputs> predecessorRelationships;
        /// The same relationships grouped by predecessor; kept in sync by Da, not read by the engine.
        public RelationshipInputs[] successorRelationships;
        /// Per rel id.
        public TypedIndexArray<int> lags;
        /// Per rel id: the lag still to run from the data date when the predecessor's driving date is actual; written by the forward pass.
        public TypedIndexArray<int> remLags;
        public TypedIndexArray<bool> wbsNodeExists;
        public TypedIndexArray<int> wbsNodeNames;
        /// Parent WBS node id, -1 for a root; the engine spans WBS summary activities over their node's subtree.
        public TypedIndexArray<int> wbsNodeParents;
        /// Every activity id, predecessors before successors.
        public int[] topoSortedActivityIds;
        /// The ALAP activities, in topological order.
        public List<int> topoSortedAlapActivityIds;
        /// topoSortedActivityIds before this index are finished or do not exist.
        public int activeActivityOffset;
        public int dataDate;
        /// Da's structure id; not read by the engine.
        public int structure;
        public ForwardPassMode currentForwardPassMode;

        public ScheduleInputs(TypedIndexArray<ActivityInputs> activities, TypedIndexArray<ActivityConstraint> activityConstraints,
            TypedIndexArray<int> activityNames, TypedIndexArray<int> activityWbsNodes, Dictionary<int, (int, int)> activitySuspendResumeDates,
            TypedIndexArray<ProcessedCalendar> calendars, TypedIndexArray<TCalVersion> calendarVersions,
            TypedIndexArray<RelationshipInputs> predecessorRelationships, RelationshipInputs[] successorRelationships,
            TypedIndexArray<int> lags, TypedIndexArray<int> remLags, TypedIndexArray<bool> wbsNodeExists, TypedIndexArray<int> wbsNodeNames,
            TypedIndexArray<int> wbsNodeParents, int[] topoSortedActivityIds, List<int> topoSortedAlapActivityIds, int activeActivityOffset,
            int dataDate, int structure, ForwardPassMode currentForwardPassMode)
        {
            this.activities = activities; this.activityConstraints = activityConstraints; this.activityNames = activityNames;
            this.activityWbsNodes = activityWbsNodes; this.activitySuspendResumeDates = activitySuspendResumeDates; this.calendars = calendars;
            this.calendarVersions = calendarVersions; this.predecessorRelationships = predecessorRelationships;
            this.successorRelationships = successorRelationships; this.lags = lags; this.remLags = remLags; this.wbsNodeExists = wbsNodeExists;
            this.wbsNodeNames = wbsNodeNames; this.wbsNodeParents = wbsNodeParents; this.topoSortedActivityIds = topoSortedActivityIds;
            this.topoSortedAlapActivityIds = topoSortedAlapActivityIds; this.activeActivityOffset = activeActivityOffset;
            this.dataDate = dataDate; this.structure = structure; this.currentForwardPassMode = currentForwardPassMode;
        }
    }

    /// Remaining early dates per activity (actual dates for completed ones, -1 for activities that do not exist).
    public sealed class ForwardPassOutput
    {
        public TypedIndexArray<int> actRemStarts, actRemFinishes;
        public TypedIndexArray<ActivityStatus> actStatuses;
        /// The latest finish (actual or remaining early) of the existing activities.
        public int projectFinish;

        public ForwardPassOutput(int numActivities)
        {
            actRemStarts = new TypedIndexArray<int>(new int[numActivities]);
            actRemFinishes = new TypedIndexArray<int>(new int[numActivities]);
            actStatuses = new TypedIndexArray<ActivityStatus>(new ActivityStatus[numActivities]);
        }
    }

    /// Total floats in working minutes of the activity's calendar (int.MaxValue: not constrained by the target, already
    /// actual, or a level of effort / WBS summary). Weakly critical: the float comes only through executing activities
    /// that have a suspension.
    public sealed class BackwardPassOutput
    {
        public TypedIndexArray<int> actStartTotalFloats, actFinishTotalFloats;
        public TypedIndexArray<bool> actStartIsWeaklyCritical, actFinishIsWeaklyCritical;

        public BackwardPassOutput(int numActivities)
        {
            actStartTotalFloats = new TypedIndexArray<int>(new int[numActivities]);
            actFinishTotalFloats = new TypedIndexArray<int>(new int[numActivities]);
            actStartIsWeaklyCritical = new TypedIndexArray<bool>(new bool[numActivities]);
            actFinishIsWeaklyCritical = new TypedIndexArray<bool>(new bool[numActivities]);
        }
    }

    /// Scratch memory of the engine (late-date candidates, successor index, WBS aggregates).
    public sealed class ScheduleCalculationBuffers
    {
        internal int[] lateStarts, lateFinishes, loeFinishFloors, succOffsets, succRels, relSuccessors, wbsStarts, wbsFinishes;
        internal bool[] lateStartWeak, lateFinishWeak;

        public ScheduleCalculationBuffers(int numActivities, int numRelationships)
        {
            lateStarts = new int[numActivities]; lateFinishes = new int[numActivities]; loeFinishFloors = new int[numActivities];
            lateStartWeak = new bool[numActivities]; lateFinishWeak = new bool[numActivities];
            succOffsets = new int[numActivities + 1]; succRels = new int[numRelationships]; relSuccessors = new int[numRelationships];
            wbsStarts = System.Array.Empty<int>(); wbsFinishes = System.Array.Empty<int>();
        }
    }

    public sealed class ScheduleCalculationOutputs
    {
        public ScheduleCalculationBuffers buffers;
        public ForwardPassOutput forwardPass;
        public BackwardPassOutput backwardPass;

        public ScheduleCalculationOutputs(int numActivities, int numRelationships)
        {
            buffers = new ScheduleCalculationBuffers(numActivities, numRelationships);
            forwardPass = new ForwardPassOutput(numActivities);
            backwardPass = new BackwardPassOutput(numActivities);
        }
    }
}
