/*
 * Holds the immutable data model for schedules (activities, relationships, calendars and a WBS
 * tree) and the settings that locate the app's databases and cache folders, as sealed records and
 * structs with value equality, hashing and, for some, ordering. UnifiedSchedule joins a
 * UnifiedNetwork, UnifiedCalendars and a UnifiedWbs, while ScheduleSnapshot keeps per-activity,
 * per-WBS-node and per-relationship arrays for one project state. Every record hashes by folding
 * its field hashes through one shift-and-add step, last declared field first. The largest records
 * hand their hashing and the tail of their equality chains to static helpers at the top of Types.
 * Cancellable<T> is a Complete-or-Canceled union, and GlobalActivityView is a mutable object that
 * raises PropertyChanged when its name or color changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Da.Shared;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Types
  {
    /// <summary>
    /// Folds all seven fields of a calendar version into one int, starting from firstProject and
    /// ending with id, which is the reverse of declaration order. Each step adds the field's hash
    /// to num shifted left 6 plus num shifted right 2, then adds the constant -1640531527. Equal
    /// versions must hash alike, so any field that UnifiedCalendarVersion.Equals compares has to be
    /// folded in here. Reordering the steps changes every hash value the method produces. Callers
    /// pass null for the unused Unit argument.
    /// </summary>
    internal static int HashUnifiedCalendarVersion(IEqualityComparer comp, global::Da.Types.UnifiedCalendarVersion @this, Unit unitVar)
    {
      // num starts at 0, so on the first step both shift terms are 0 and only the field value and
      // the constant count.
      int num = 0;
      // Worked case: firstProject = 5 gives num = -1640531527 + (5 + (0 + 0)) = -1640531522. Later
      // steps mix this value in through the two shifts.
      num = -1640531527 + (@this._firstProject + ((num << 6) + (num >> 2)));
      // Only the conversion factors receive the caller's comparer. The strings and ints below are
      // hashed without it.
      num = -1640531527 + (@this._conversionFactors.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      // A null calendar name contributes 0 instead of throwing. A non-null name uses
      // string.GetHashCode, which .NET does not promise to keep stable across processes.
      int calNameHash = @this._calName == null ? 0 : @this._calName.GetHashCode();
      num = -1640531527 + (calNameHash + ((num << 6) + (num >> 2)));
      int verNameHash = @this._verName == null ? 0 : @this._verName.GetHashCode();
      num = -1640531527 + (verNameHash + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._processedId + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._calId + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._id + ((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>
    /// Hashes a WBS node from its children, parent, depth, initialName, fullCode, code and id, in
    /// that order, using the same shift-and-add step as the other records. The two link fields go
    /// through comparer-aware hashing, while the strings and ints are mixed in directly, with null
    /// strings counting as 0.
    /// </summary>
    internal static int HashUnifiedWbsNode(IEqualityComparer comp, global::Da.Types.UnifiedWbsNode @this, Unit unitVar)
    {
      int num = 0;
      // F# generic hashing with comp checks the runtime type of the children list. Arrays and
      // IStructuralEquatable values hash by content, and other objects use their own GetHashCode.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyList<global::Da.Types.UnifiedWbsNode>>(comp, @this._children) + ((num << 6) + (num >> 2)));
      FSharpValueOption<global::Da.Types.UnifiedWbsNode> parent = @this._parent;
      // The parent is a value option, and its comparer-aware hash separates ValueNone from
      // ValueSome.
      num = -1640531527 + (parent.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._depth + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._initialName + ((num << 6) + (num >> 2)));
      // fullCode and code are null-guarded like every string field in this file, so a null code
      // hashes as 0.
      int fullCodeHash = @this._fullCode == null ? 0 : @this._fullCode.GetHashCode();
      num = -1640531527 + (fullCodeHash + ((num << 6) + (num >> 2)));
      int codeHash = @this._code == null ? 0 : @this._code.GetHashCode();
      num = -1640531527 + (codeHash + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._id + ((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>
    /// Hashes all twelve network fields, from activityFirstNames back to numActivities. The ten
    /// collection fields go through F# generic hashing with comp. That hashing handles arrays and
    /// structural values by content, and falls back to each object's own GetHashCode for anything
    /// else. The two counts are folded in last, as plain ints.
    /// </summary>
    internal static int HashUnifiedNetwork(IEqualityComparer comp, global::Da.Types.UnifiedNetwork @this, Unit unitVar)
    {
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityFirstNames) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<string>>(comp, @this._activityNames) + ((num << 6) + (num >> 2)));
      // activityCodeToId is a Dictionary, which is neither an array nor IStructuralEquatable.
      // Generic hashing therefore takes its object GetHashCode and ignores its entries.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<string, int>>(comp, @this._activityCodeToId) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<string>>(comp, @this._activityCodes) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.RelsHandle>>(comp, @this._unifiedSuccHandles) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.RelsHandle>>(comp, @this._unifiedPredHandles) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._unifiedRelIdToSuccRelIdx) + ((num << 6) + (num >> 2)));
      // unifiedSuccRels is a plain array of UnifiedRel structs. The array case of generic hashing
      // reaches each element's comparer-aware hash.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Types.UnifiedRel[]>(comp, @this._unifiedSuccRels) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedRel>>(comp, @this._unifiedPredRels) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedRel>>(comp, @this._unifiedRels) + ((num << 6) + (num >> 2)));
      // The counts enter last, after every collection has shaped num. Changing numActivities alone
      // therefore still changes the final mix.
      num = -1640531527 + (@this._numRelationships + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._numActivities + ((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>
    /// Hashes all twenty-two snapshot fields, from relationshipLag back to projectId, so each
    /// array, the data date, the optional finish, the Guid and the project info all feed the
    /// result. Every field compared by ScheduleSnapshot.Equals appears here, which keeps equal
    /// snapshots on the same hash. Collections go through F# generic hashing with comp, and the two
    /// ints are added as they are.
    /// </summary>
    internal static int HashScheduleSnapshot(IEqualityComparer comp, global::Da.Types.ScheduleSnapshot @this, Unit unitVar)
    {
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._relationshipLag) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<bool>>(comp, @this._relationshipExists) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, @this._alapActivities) + ((num << 6) + (num >> 2)));
      // The suspend/resume map is a Dictionary of int keys to int pairs. Generic hashing falls
      // back to its own GetHashCode, not its entries.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<int, ValueTuple<int, int>>>(comp, @this._activitySuspendResume) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityName) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityWbsNode) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityActualFinish) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityActualStart) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityRemainingDuration) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityCalculationConstraint) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<Primavera.ActivityConstraint>>(comp, @this._activityConstraint) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<Primavera.ActivityType>>(comp, @this._activityType) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._activityCalendarId) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<bool>>(comp, @this._activityExists) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(comp, @this._calendarVersion) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, @this._wbsNodeName) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<bool>>(comp, @this._wbsNodeExists) + ((num << 6) + (num >> 2)));
      // The finish is an optional int held in a local so its comparer-aware hash can be called.
      // ValueNone and ValueSome hash differently.
      FSharpValueOption<int> xerProjectFinish = @this._xerProjectFinish;
      num = -1640531527 + (xerProjectFinish.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._dataDate + ((num << 6) + (num >> 2)));
      // A Guid goes through generic hashing like the collections. It is not an array or structural
      // value, so its own value hash is used.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, @this._snapshotId) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Primavera.ProjectInfo>(comp, @this._xerProject) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (@this._projectId + ((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>UnifiedNetwork.Equals(obj, comp) after numActivities .. unifiedPredRels.</summary>
    internal static bool EqualsRemainingUnifiedNetworkWith(global::Da.Types.UnifiedNetwork @this, global::Da.Types.UnifiedNetwork that, IEqualityComparer comp, Unit unitVar)
    {
      // Joined with &&, so the first pair that differs stops the chain and later fields are not
      // compared. The relationship arrays and handle tables come before the activity codes, names
      // and first names. Each call hands comp to F# generic equality, which compares arrays and
      // IStructuralEquatable values by content and anything else, including the Dictionary,
      // through its own Equals.
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._unifiedSuccRels, that._unifiedSuccRels)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._unifiedRelIdToSuccRelIdx, that._unifiedRelIdToSuccRelIdx)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._unifiedPredHandles, that._unifiedPredHandles)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._unifiedSuccHandles, that._unifiedSuccHandles)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityCodes, that._activityCodes)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityCodeToId, that._activityCodeToId)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityNames, that._activityNames)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityFirstNames, that._activityFirstNames);
    }

    /// <summary>UnifiedNetwork.Equals(obj) after numActivities and numRelationships.</summary>
    internal static bool EqualsRemainingUnifiedNetwork(global::Da.Types.UnifiedNetwork @this, global::Da.Types.UnifiedNetwork that, Unit unitVar)
    {
      // Uses the ER form of F# generic equality. Under that form a floating NaN equals itself, so
      // the typed Equals stays reflexive, while the comparer variant leaves that choice to comp.
      // This chain starts at unifiedRels because its caller checks only the two counts first,
      // whereas the comparer path compares unifiedRels and unifiedPredRels before calling its own
      // helper.
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._unifiedRels, that._unifiedRels)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._unifiedPredRels, that._unifiedPredRels)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._unifiedSuccRels, that._unifiedSuccRels)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._unifiedRelIdToSuccRelIdx, that._unifiedRelIdToSuccRelIdx)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._unifiedPredHandles, that._unifiedPredHandles)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._unifiedSuccHandles, that._unifiedSuccHandles)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityCodes, that._activityCodes)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityCodeToId, that._activityCodeToId)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityNames, that._activityNames)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityFirstNames, that._activityFirstNames);
    }

    /// <summary>ScheduleSnapshot.Equals(obj, comp) after projectId .. wbsNodeExists.</summary>
    internal static bool EqualsRemainingScheduleSnapshotWith(global::Da.Types.ScheduleSnapshot @this, global::Da.Types.ScheduleSnapshot that, IEqualityComparer comp, Unit unitVar)
    {
      // Runs the sixteen remaining comparisons in declaration order, from wbsNodeName to
      // relationshipLag, passing comp to each one. The && chain stops at the first mismatch, so
      // after a differing WBS array none of the activity or relationship arrays is visited.
      // activitySuspendResume is a Dictionary, so here it is compared by its own Equals rather
      // than by entries.
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._wbsNodeName, that._wbsNodeName)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._calendarVersion, that._calendarVersion)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityExists, that._activityExists)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityCalendarId, that._activityCalendarId)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityType, that._activityType)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityConstraint, that._activityConstraint)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityCalculationConstraint, that._activityCalculationConstraint)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityRemainingDuration, that._activityRemainingDuration)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityActualStart, that._activityActualStart)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityActualFinish, that._activityActualFinish)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityWbsNode, that._activityWbsNode)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activityName, that._activityName)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._activitySuspendResume, that._activitySuspendResume)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._alapActivities, that._alapActivities)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._relationshipExists, that._relationshipExists)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._relationshipLag, that._relationshipLag);
    }

    /// <summary>ScheduleSnapshot.Equals(obj) after projectId, xerProject and snapshotId.</summary>
    internal static bool EqualsRemainingScheduleSnapshot(global::Da.Types.ScheduleSnapshot @this, global::Da.Types.ScheduleSnapshot that, Unit unitVar)
    {
      // Starts with the two scalar checks, the int data date and the optional project finish,
      // before any array. FSharpValueOption.Equals treats two ValueNone as equal and compares the
      // ints inside two ValueSome. The remaining seventeen comparisons use ER equality in
      // declaration order, from wbsNodeExists to relationshipLag.
      return @this._dataDate == that._dataDate && @this._xerProjectFinish.Equals(that._xerProjectFinish)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._wbsNodeExists, that._wbsNodeExists)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._wbsNodeName, that._wbsNodeName)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._calendarVersion, that._calendarVersion)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityExists, that._activityExists)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityCalendarId, that._activityCalendarId)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityType, that._activityType)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityConstraint, that._activityConstraint)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityCalculationConstraint, that._activityCalculationConstraint)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityRemainingDuration, that._activityRemainingDuration)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityActualStart, that._activityActualStart)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityActualFinish, that._activityActualFinish)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityWbsNode, that._activityWbsNode)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activityName, that._activityName)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._activitySuspendResume, that._activitySuspendResume)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._alapActivities, that._alapActivities)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._relationshipExists, that._relationshipExists)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._relationshipLag, that._relationshipLag);
    }

    /// <summary>
    /// Record of two connection strings, main and cache, with value equality and ordering. Ordering
    /// is ordinal on main, then on cache, and equality is ordinal string.Equals on both, so
    /// CompareTo returns 0 exactly when Equals is true. Either string may be null: CompareOrdinal,
    /// string.Equals and the null-guarded hash all accept null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ConnectionStrings : IEquatable<global::Da.Types.ConnectionStrings>, IStructuralEquatable, IComparable<global::Da.Types.ConnectionStrings>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Set by the constructor and exposed through read-only properties, so the record offers no
      /// setter.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _main;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _cache;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string main
      {
        get
        {
          return this._main;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string cache
      {
        get
        {
          return this._cache;
        }
      }

      public ConnectionStrings(string main, string cache)
      {
        this._main = main;
        this._cache = cache;
      }

      /// <summary>
      /// Uses F#'s %+A format, which prints the record with its field names. A new format object is
      /// built on every call.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.ConnectionStrings, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.ConnectionStrings, string>, Unit, string, string, global::Da.Types.ConnectionStrings>("%+A")).Invoke(this);
      }

      /// <summary>
      /// A null argument returns 1, so any instance sorts after null. Otherwise the first nonzero
      /// ordinal comparison decides, and CompareOrdinal may return any negative or positive value,
      /// not just -1 or 1. For example, main "a" against main "b" returns a negative value and
      /// cache is never looked at.
      /// </summary>
      public int CompareTo(global::Da.Types.ConnectionStrings obj)
      {
        if (obj != null)
        {
          int num = string.CompareOrdinal(this._main, obj._main);
          // A nonzero result on main is returned unchanged. Only a tie on main reaches the
          // comparison of cache.
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          return string.CompareOrdinal(this._cache, obj._cache);
        }
        return 1;
      }

      /// <summary>
      /// The direct cast throws InvalidCastException when obj is another type. A null obj casts to
      /// null and then returns 1 through the typed overload.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((global::Da.Types.ConnectionStrings) obj);
      }

      /// <summary>
      /// The comparer argument is not consulted, so the result always matches
      /// CompareTo(ConnectionStrings), including 1 for null. The cast throws for a
      /// non-ConnectionStrings argument.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        global::Da.Types.ConnectionStrings connectionStrings = (global::Da.Types.ConnectionStrings) obj;
        if (connectionStrings != null)
        {
          int num = string.CompareOrdinal(this._main, connectionStrings._main);
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          return string.CompareOrdinal(this._cache, connectionStrings._cache);
        }
        return 1;
      }

      /// <summary>
      /// Folds cache first and main second through the shared step, with null strings as 0 and comp
      /// unused. When cache is null, the first step leaves num at -1640531527 before main's hash is
      /// mixed in.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        int hashCode1 = this._cache == null ? 0 : this._cache.GetHashCode();
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._main == null ? 0 : this._main.GetHashCode();
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        return num;
      }

      /// <summary>
      /// Routes through the comparer overload with F#'s generic equality comparer, so both hash
      /// entry points return the same value.
      /// </summary>
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false for null or an object of another type. Otherwise it compares main and then
      /// cache ordinally, ignoring comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.ConnectionStrings connectionStrings = obj as global::Da.Types.ConnectionStrings;
        if (connectionStrings != null && string.Equals(this._main, connectionStrings._main))
          return string.Equals(this._cache, connectionStrings._cache);
        return false;
      }

      /// <summary>
      /// A null argument is unequal. Two instances are equal when both strings match ordinally, and
      /// two null strings in the same field count as a match.
      /// </summary>
      public bool Equals(global::Da.Types.ConnectionStrings obj)
      {
        if (obj != null)
        {
          if (string.Equals(this._main, obj._main))
            return string.Equals(this._cache, obj._cache);
          return false;
        }
        return false;
      }

      /// <summary>
      /// The as-cast makes a null or differently typed argument return false before the typed
      /// comparison runs.
      /// </summary>
      public override bool Equals(object obj)
      {
        global::Da.Types.ConnectionStrings connectionStrings = obj as global::Da.Types.ConnectionStrings;
        if (connectionStrings != null)
          return this.Equals(connectionStrings);
        return false;
      }
    }

    /// <summary>
    /// Groups the connection strings with two cache folder paths. Ordering and equality go field by
    /// field: connStrings first through its own methods, then parsedSchedulesCacheFolder, then
    /// simulationsCacheFolder, both ordinal. CompareTo, GetHashCode and Equals all call into
    /// connStrings without a null check, so connStrings must be set for any of them to work.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DatabaseMetadata : IEquatable<global::Da.Types.DatabaseMetadata>, IStructuralEquatable, IComparable<global::Da.Types.DatabaseMetadata>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.ConnectionStrings _connStrings;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _parsedSchedulesCacheFolder;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _simulationsCacheFolder;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public global::Da.Types.ConnectionStrings connStrings
      {
        get
        {
          return this._connStrings;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string parsedSchedulesCacheFolder
      {
        get
        {
          return this._parsedSchedulesCacheFolder;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string simulationsCacheFolder
      {
        get
        {
          return this._simulationsCacheFolder;
        }
      }

      public DatabaseMetadata(global::Da.Types.ConnectionStrings connStrings, string parsedSchedulesCacheFolder, string simulationsCacheFolder)
      {
        this._connStrings = connStrings;
        this._parsedSchedulesCacheFolder = parsedSchedulesCacheFolder;
        this._simulationsCacheFolder = simulationsCacheFolder;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.DatabaseMetadata, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.DatabaseMetadata, string>, Unit, string, string, global::Da.Types.DatabaseMetadata>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Passes F#'s generic comparer into the connection strings' structural CompareTo.
      /// ConnectionStrings ignores that comparer, so the outcome equals its typed comparison. A
      /// null argument returns 1.
      /// </summary>
      public int CompareTo(global::Da.Types.DatabaseMetadata obj)
      {
        if (obj != null)
        {
          int num1 = this._connStrings.CompareTo(obj._connStrings, LanguagePrimitives.GenericComparer);
          if (num1 < 0)
            return num1;
          if (num1 > 0)
            return num1;
          // Reached only when the connection strings tie. The parsed-schedules folder then
          // decides, and the simulations folder breaks any remaining tie.
          int num2 = string.CompareOrdinal(this._parsedSchedulesCacheFolder, obj._parsedSchedulesCacheFolder);
          if (num2 < 0)
            return num2;
          if (num2 > 0)
            return num2;
          return string.CompareOrdinal(this._simulationsCacheFolder, obj._simulationsCacheFolder);
        }
        return 1;
      }

      public int CompareTo(object obj)
      {
        return this.CompareTo((global::Da.Types.DatabaseMetadata) obj);
      }

      /// <summary>
      /// Same chain as the typed overload but forwards comp to the connection strings. The cast
      /// throws InvalidCastException for another type, and a null argument returns 1.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        global::Da.Types.DatabaseMetadata databaseMetadata = (global::Da.Types.DatabaseMetadata) obj;
        if (databaseMetadata != null)
        {
          int num = this._connStrings.CompareTo(databaseMetadata._connStrings, comp);
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          int num2 = string.CompareOrdinal(this._parsedSchedulesCacheFolder, databaseMetadata._parsedSchedulesCacheFolder);
          if (num2 < 0)
            return num2;
          if (num2 > 0)
            return num2;
          return string.CompareOrdinal(this._simulationsCacheFolder, databaseMetadata._simulationsCacheFolder);
        }
        return 1;
      }

      /// <summary>
      /// Folds simulationsCacheFolder, then parsedSchedulesCacheFolder, then the connection
      /// strings' hash, which is the reverse of declaration order. Only the nested record receives
      /// comp.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        int hashCode1 = this._simulationsCacheFolder == null ? 0 : this._simulationsCacheFolder.GetHashCode();
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._parsedSchedulesCacheFolder == null ? 0 : this._parsedSchedulesCacheFolder.GetHashCode();
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        int hashCode3 = this._connStrings.GetHashCode(comp);
        num = -1640531527 + (hashCode3 + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Short-circuits: the two folder strings are compared ordinally only after the connection
      /// strings match under comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.DatabaseMetadata databaseMetadata = obj as global::Da.Types.DatabaseMetadata;
        if (databaseMetadata != null && this._connStrings.Equals(databaseMetadata._connStrings, comp) && string.Equals(this._parsedSchedulesCacheFolder, databaseMetadata._parsedSchedulesCacheFolder))
          return string.Equals(this._simulationsCacheFolder, databaseMetadata._simulationsCacheFolder);
        return false;
      }

      /// <summary>
      /// Typed form of the same chain. Here the connection strings use their typed Equals instead
      /// of the comparer overload.
      /// </summary>
      public bool Equals(global::Da.Types.DatabaseMetadata obj)
      {
        if (obj != null && this._connStrings.Equals(obj._connStrings) && string.Equals(this._parsedSchedulesCacheFolder, obj._parsedSchedulesCacheFolder))
          return string.Equals(this._simulationsCacheFolder, obj._simulationsCacheFolder);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.DatabaseMetadata databaseMetadata = obj as global::Da.Types.DatabaseMetadata;
        if (databaseMetadata != null)
          return this.Equals(databaseMetadata);
        return false;
      }
    }

    /// <summary>
    /// Bundles the app manager object, the main WPF Window, the data directory and the
    /// DatabaseMetadata. It offers equality and hashing but no ordering. The manager and window
    /// take part through F# generic equality and hashing, which fall back to their own Equals and
    /// GetHashCode because they are neither arrays nor structural values. database is dereferenced
    /// directly, so it must be non-null for hashing and equality.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ApplicationContext : IEquatable<global::Da.Types.ApplicationContext>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Framework.AppManager _appManager;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Window _mainWindow;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _dataDir;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.DatabaseMetadata _database;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Framework.AppManager appManager
      {
        get
        {
          return this._appManager;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public Window mainWindow
      {
        get
        {
          return this._mainWindow;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string dataDir
      {
        get
        {
          return this._dataDir;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public global::Da.Types.DatabaseMetadata database
      {
        get
        {
          return this._database;
        }
      }

      public ApplicationContext(Framework.AppManager appManager, Window mainWindow, string dataDir, global::Da.Types.DatabaseMetadata database)
      {
        this._appManager = appManager;
        this._mainWindow = mainWindow;
        this._dataDir = dataDir;
        this._database = database;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.ApplicationContext, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.ApplicationContext, string>, Unit, string, string, global::Da.Types.ApplicationContext>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Folds database, dataDir, mainWindow and appManager in that order, the reverse of
      /// declaration. Only the nested DatabaseMetadata and the generic hashes of the window and
      /// manager receive comp.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        int hashCode1 = this._database.GetHashCode(comp);
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._dataDir == null ? 0 : this._dataDir.GetHashCode();
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        int hashCode3 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Window>(comp, this._mainWindow);
        num = -1640531527 + (hashCode3 + ((num << 6) + (num >> 2)));
        int hashCode4 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Framework.AppManager>(comp, this._appManager);
        num = -1640531527 + (hashCode4 + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares the manager and window through generic equality with comp and the data directory
      /// ordinally, and runs the DatabaseMetadata comparison last, only if all of those match.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.ApplicationContext applicationContext = obj as global::Da.Types.ApplicationContext;
        if (applicationContext != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Framework.AppManager>(comp, this._appManager, applicationContext._appManager) && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Window>(comp, this._mainWindow, applicationContext._mainWindow) && string.Equals(this._dataDir, applicationContext._dataDir)))
          return this._database.Equals(applicationContext._database, comp);
        return false;
      }

      /// <summary>
      /// Same order as the comparer overload. The ER form of generic equality is used for the
      /// manager and window, and the database is compared with its typed Equals.
      /// </summary>
      public bool Equals(global::Da.Types.ApplicationContext obj)
      {
        if (obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Framework.AppManager>(this._appManager, obj._appManager) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Window>(this._mainWindow, obj._mainWindow) && string.Equals(this._dataDir, obj._dataDir)))
          return this._database.Equals(obj._database);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.ApplicationContext applicationContext = obj as global::Da.Types.ApplicationContext;
        if (applicationContext != null)
          return this.Equals(applicationContext);
        return false;
      }
    }

    /// <summary>
    /// One calendar version: an id, a calId, a processedId, version and calendar names, time
    /// conversion factors and a firstProject int. Two versions are equal only when all seven fields
    /// match. HashUnifiedCalendarVersion folds in the same seven fields, which keeps hashing
    /// consistent with equality.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedCalendarVersion : IEquatable<global::Da.Types.UnifiedCalendarVersion>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _id;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _calId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _processedId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _verName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _calName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Primavera.TimeConversionFactors _conversionFactors;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _firstProject;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int id
      {
        get
        {
          return this._id;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int calId
      {
        get
        {
          return this._calId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int processedId
      {
        get
        {
          return this._processedId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string verName
      {
        get
        {
          return this._verName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public string calName
      {
        get
        {
          return this._calName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public Primavera.TimeConversionFactors conversionFactors
      {
        get
        {
          return this._conversionFactors;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public int firstProject
      {
        get
        {
          return this._firstProject;
        }
      }

      /// <summary>
      /// Stores the seven values as given. No range checks are made on the ids and no null checks
      /// on the names.
      /// </summary>
      public UnifiedCalendarVersion(int id, int calId, int processedId, string verName, string calName, Primavera.TimeConversionFactors conversionFactors, int firstProject)
      {
        this._id = id;
        this._calId = calId;
        this._processedId = processedId;
        this._verName = verName;
        this._calName = calName;
        this._conversionFactors = conversionFactors;
        this._firstProject = firstProject;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedCalendarVersion, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedCalendarVersion, string>, Unit, string, string, global::Da.Types.UnifiedCalendarVersion>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Delegates to HashUnifiedCalendarVersion. Within that helper the comparer reaches only the
      /// conversion factors.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return global::Da.Types.HashUnifiedCalendarVersion(comp, this, null);
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Checks the three ints first, then the two names ordinally, then the conversion factors
      /// with comp, and firstProject last. The first mismatch ends the chain.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedCalendarVersion calendarVersion = obj as global::Da.Types.UnifiedCalendarVersion;
        if (calendarVersion != null && this._id == calendarVersion._id && (this._calId == calendarVersion._calId && this._processedId == calendarVersion._processedId) && (string.Equals(this._verName, calendarVersion._verName) && string.Equals(this._calName, calendarVersion._calName)) && this._conversionFactors.Equals(calendarVersion._conversionFactors, comp))
          return this._firstProject == calendarVersion._firstProject;
        return false;
      }

      /// <summary>
      /// Same order as the comparer overload, but the conversion factors use their own typed Equals
      /// rather than the comparer overload.
      /// </summary>
      public bool Equals(global::Da.Types.UnifiedCalendarVersion obj)
      {
        if (obj != null && this._id == obj._id && (this._calId == obj._calId && this._processedId == obj._processedId) && (string.Equals(this._verName, obj._verName) && string.Equals(this._calName, obj._calName)) && this._conversionFactors.Equals(obj._conversionFactors))
          return this._firstProject == obj._firstProject;
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedCalendarVersion calendarVersion = obj as global::Da.Types.UnifiedCalendarVersion;
        if (calendarVersion != null)
          return this.Equals(calendarVersion);
        return false;
      }
    }

    /// <summary>
    /// A calendar identified by id and name, with its versions held as a TypedIndexArray of ints.
    /// Equality checks id and name before the versions collection. The hash folds versions, name
    /// and id in that order, with a null name counting as 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedCalendar : IEquatable<global::Da.Types.UnifiedCalendar>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _id;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _name;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _versions;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int id
      {
        get
        {
          return this._id;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string name
      {
        get
        {
          return this._name;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public TypedIndexArray<int> versions
      {
        get
        {
          return this._versions;
        }
      }

      public UnifiedCalendar(int id, string name, TypedIndexArray<int> versions)
      {
        this._id = id;
        this._name = name;
        this._versions = versions;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedCalendar, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedCalendar, string>, Unit, string, string, global::Da.Types.UnifiedCalendar>("%+A")).Invoke(this);
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        // The versions collection is hashed through F# generic hashing with comp, so how much of
        // its content counts depends on the TypedIndexArray type itself.
        int hashCode1 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, this._versions);
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._name == null ? 0 : this._name.GetHashCode();
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._id + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false for null or another type. The versions collection is compared only after id
      /// and name match.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedCalendar unifiedCalendar = obj as global::Da.Types.UnifiedCalendar;
        if (unifiedCalendar != null && this._id == unifiedCalendar._id && string.Equals(this._name, unifiedCalendar._name))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<int>>(comp, this._versions, unifiedCalendar._versions);
        return false;
      }

      public bool Equals(global::Da.Types.UnifiedCalendar obj)
      {
        if (obj != null && this._id == obj._id && string.Equals(this._name, obj._name))
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<int>>(this._versions, obj._versions);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedCalendar unifiedCalendar = obj as global::Da.Types.UnifiedCalendar;
        if (unifiedCalendar != null)
          return this.Equals(unifiedCalendar);
        return false;
      }
    }

    /// <summary>
    /// Holds three collections side by side: calendars, calendar versions and processed calendars
    /// of the caller-chosen type TProcessedCalendar. Equality and hashing walk all three with F#
    /// generic equality and hashing, so TProcessedCalendar's own equality decides whether two
    /// instances match on that field.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedCalendars<TProcessedCalendar> : IEquatable<global::Da.Types.UnifiedCalendars<TProcessedCalendar>>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.UnifiedCalendar> _calendars;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> _versions;
      /// <summary>
      /// Typed by the class's generic parameter. UnifiedSchedule&lt;TProcessedCalendar&gt; passes
      /// the same parameter through to this class.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<TProcessedCalendar> _processedCalendars;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public TypedIndexArray<global::Da.Types.UnifiedCalendar> calendars
      {
        get
        {
          return this._calendars;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> versions
      {
        get
        {
          return this._versions;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public TypedIndexArray<TProcessedCalendar> processedCalendars
      {
        get
        {
          return this._processedCalendars;
        }
      }

      public UnifiedCalendars(TypedIndexArray<global::Da.Types.UnifiedCalendar> calendars, TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> versions, TypedIndexArray<TProcessedCalendar> processedCalendars)
      {
        this._calendars = calendars;
        this._versions = versions;
        this._processedCalendars = processedCalendars;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedCalendars<TProcessedCalendar>, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedCalendars<TProcessedCalendar>, string>, Unit, string, string, global::Da.Types.UnifiedCalendars<TProcessedCalendar>>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Folds processedCalendars, versions and calendars in that order, each through
      /// comparer-aware generic hashing.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        int hashCode1 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<TProcessedCalendar>>(comp, this._processedCalendars);
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(comp, this._versions);
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        int hashCode3 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendar>>(comp, this._calendars);
        num = -1640531527 + (hashCode3 + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares calendars, then versions, then processed calendars, and stops at the first
      /// mismatch. An argument of a different closed generic type fails the as-cast and returns
      /// false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedCalendars<TProcessedCalendar> unifiedCalendars = obj as global::Da.Types.UnifiedCalendars<TProcessedCalendar>;
        if (unifiedCalendars != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendar>>(comp, this._calendars, unifiedCalendars._calendars) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(comp, this._versions, unifiedCalendars._versions))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<TProcessedCalendar>>(comp, this._processedCalendars, unifiedCalendars._processedCalendars);
        return false;
      }

      /// <summary>
      /// Typed form using ER generic equality for the three collections, in the same order.
      /// </summary>
      public bool Equals(global::Da.Types.UnifiedCalendars<TProcessedCalendar> obj)
      {
        if (obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendar>>(this._calendars, obj._calendars) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<global::Da.Types.UnifiedCalendarVersion>>(this._versions, obj._versions))
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<TProcessedCalendar>>(this._processedCalendars, obj._processedCalendars);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedCalendars<TProcessedCalendar> unifiedCalendars = obj as global::Da.Types.UnifiedCalendars<TProcessedCalendar>;
        if (unifiedCalendars != null)
          return this.Equals(unifiedCalendars);
        return false;
      }
    }

    /// <summary>
    /// A node of a WBS tree: id, code and fullCode strings, an int initialName, a depth, an
    /// optional parent and a read-only list of children. Equality checks the scalar fields before
    /// the links, so nodes that differ in id, code, fullCode, initialName or depth are rejected
    /// before parent or children are visited. Hashing is done by HashUnifiedWbsNode over all seven
    /// fields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedWbsNode : IEquatable<global::Da.Types.UnifiedWbsNode>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _id;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _code;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _fullCode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _initialName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _depth;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpValueOption<global::Da.Types.UnifiedWbsNode> _parent;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IReadOnlyList<global::Da.Types.UnifiedWbsNode> _children;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int id
      {
        get
        {
          return this._id;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string code
      {
        get
        {
          return this._code;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string fullCode
      {
        get
        {
          return this._fullCode;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int initialName
      {
        get
        {
          return this._initialName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int depth
      {
        get
        {
          return this._depth;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public FSharpValueOption<global::Da.Types.UnifiedWbsNode> parent
      {
        get
        {
          return this._parent;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public IReadOnlyList<global::Da.Types.UnifiedWbsNode> children
      {
        get
        {
          return this._children;
        }
      }

      /// <summary>
      /// Stores parent and children as given. Nothing here checks that depth agrees with the parent
      /// chain or that the children list points back to this node.
      /// </summary>
      public UnifiedWbsNode(int id, string code, string fullCode, int initialName, int depth, FSharpValueOption<global::Da.Types.UnifiedWbsNode> parent, IReadOnlyList<global::Da.Types.UnifiedWbsNode> children)
      {
        this._id = id;
        this._code = code;
        this._fullCode = fullCode;
        this._initialName = initialName;
        this._depth = depth;
        this._parent = parent;
        this._children = children;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedWbsNode, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedWbsNode, string>, Unit, string, string, global::Da.Types.UnifiedWbsNode>("%+A")).Invoke(this);
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        return global::Da.Types.HashUnifiedWbsNode(comp, this, null);
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares id, the two codes ordinally, initialName and depth, then the parent option
      /// through its comparer-aware Equals, and the children list last through generic equality
      /// with comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedWbsNode unifiedWbsNode = obj as global::Da.Types.UnifiedWbsNode;
        if (unifiedWbsNode != null && this._id == unifiedWbsNode._id && (string.Equals(this._code, unifiedWbsNode._code) && string.Equals(this._fullCode, unifiedWbsNode._fullCode)) && (this._initialName == unifiedWbsNode._initialName && this._depth == unifiedWbsNode._depth) && this._parent.Equals((object) unifiedWbsNode._parent, comp))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyList<global::Da.Types.UnifiedWbsNode>>(comp, this._children, unifiedWbsNode._children);
        return false;
      }

      /// <summary>
      /// Typed variant: the parent option and the children list go through ER generic equality.
      /// That compares the list by content only if its runtime type is an array or implements
      /// IStructuralEquatable, and otherwise through the list's own Equals.
      /// </summary>
      public bool Equals(global::Da.Types.UnifiedWbsNode obj)
      {
        if (obj != null && this._id == obj._id && (string.Equals(this._code, obj._code) && string.Equals(this._fullCode, obj._fullCode)) && (this._initialName == obj._initialName && this._depth == obj._depth && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<global::Da.Types.UnifiedWbsNode>>(this._parent, obj._parent)))
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyList<global::Da.Types.UnifiedWbsNode>>(this._children, obj._children);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedWbsNode unifiedWbsNode = obj as global::Da.Types.UnifiedWbsNode;
        if (unifiedWbsNode != null)
          return this.Equals(unifiedWbsNode);
        return false;
      }
    }

    /// <summary>
    /// A whole WBS tree: every node in a TypedIndexArray, an int array giving a postorder, the root
    /// node and a TypedIndexArray of node names. postorderedNodes is an int array, which F# generic
    /// equality compares element by element, so two trees whose order arrays differ in any position
    /// are unequal. rootNode is dereferenced in hashing and equality and must be non-null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedWbs : IEquatable<global::Da.Types.UnifiedWbs>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.UnifiedWbsNode> _nodes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int[] _postorderedNodes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.UnifiedWbsNode _rootNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<string> _nodeNames;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public TypedIndexArray<global::Da.Types.UnifiedWbsNode> nodes
      {
        get
        {
          return this._nodes;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int[] postorderedNodes
      {
        get
        {
          return this._postorderedNodes;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public global::Da.Types.UnifiedWbsNode rootNode
      {
        get
        {
          return this._rootNode;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public TypedIndexArray<string> nodeNames
      {
        get
        {
          return this._nodeNames;
        }
      }

      public UnifiedWbs(TypedIndexArray<global::Da.Types.UnifiedWbsNode> nodes, int[] postorderedNodes, global::Da.Types.UnifiedWbsNode rootNode, TypedIndexArray<string> nodeNames)
      {
        this._nodes = nodes;
        this._postorderedNodes = postorderedNodes;
        this._rootNode = rootNode;
        this._nodeNames = nodeNames;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedWbs, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedWbs, string>, Unit, string, string, global::Da.Types.UnifiedWbs>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Folds nodeNames, rootNode, postorderedNodes and nodes in that order, the reverse of
      /// declaration.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        int hashCode1 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<string>>(comp, this._nodeNames);
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._rootNode.GetHashCode(comp);
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        int hashCode3 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._postorderedNodes);
        num = -1640531527 + (hashCode3 + ((num << 6) + (num >> 2)));
        int hashCode4 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedWbsNode>>(comp, this._nodes);
        num = -1640531527 + (hashCode4 + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares nodes and postorderedNodes first, then the root node with comp, and the names
      /// last. Each nested if returns false as soon as its pair differs.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedWbs unifiedWbs = obj as global::Da.Types.UnifiedWbs;
        if (unifiedWbs != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedWbsNode>>(comp, this._nodes, unifiedWbs._nodes) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._postorderedNodes, unifiedWbs._postorderedNodes))
          {
            if (this._rootNode.Equals(unifiedWbs._rootNode, comp))
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<string>>(comp, this._nodeNames, unifiedWbs._nodeNames);
            return false;
          }
          return false;
        }
        return false;
      }

      /// <summary>
      /// Typed variant using ER generic equality for the collections and the root node's typed
      /// Equals.
      /// </summary>
      public bool Equals(global::Da.Types.UnifiedWbs obj)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<global::Da.Types.UnifiedWbsNode>>(this._nodes, obj._nodes) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._postorderedNodes, obj._postorderedNodes))
            return this._rootNode.Equals(obj._rootNode) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<string>>(this._nodeNames, obj._nodeNames);
          return false;
        }
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedWbs unifiedWbs = obj as global::Da.Types.UnifiedWbs;
        if (unifiedWbs != null)
          return this.Equals(unifiedWbs);
        return false;
      }
    }

    /// <summary>
    /// Value-type pair of offset and count with value equality and ordering by offset, then count.
    /// As a struct it can never be null, and default(RelsHandle) has offset 0 and count 0. No check
    /// ties either value to a collection here.
    /// </summary>
    [Serializable]
    [Struct]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public struct RelsHandle : IEquatable<global::Da.Types.RelsHandle>, IStructuralEquatable, IComparable<global::Da.Types.RelsHandle>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _offset;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _count;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int offset
      {
        get
        {
          return this._offset;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int count
      {
        get
        {
          return this._count;
        }
      }

      /// <summary>
      /// Stores both ints as given. Negative offsets or counts are not rejected.
      /// </summary>
      public RelsHandle(int offset, int count)
      {
        this._offset = offset;
        this._count = count;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.RelsHandle, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.RelsHandle, string>, Unit, string, string, global::Da.Types.RelsHandle>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Each field is compared with nested conditionals that yield exactly -1, 0 or 1 rather than
      /// by subtraction, which keeps the sign right even for int.MinValue against a positive value.
      /// For example, offsets 5 and 7 give -1 at once, while equal offsets 4 with counts 2 and 1
      /// give 1.
      /// </summary>
      public int CompareTo(global::Da.Types.RelsHandle obj)
      {
        int num1 = this._offset;
        int num2 = obj._offset;
        int num3 = num1 >= num2 ? (num1 <= num2 ? 0 : 1) : -1;
        if (num3 < 0)
          return num3;
        if (num3 > 0)
          return num3;
        int count1 = this._count;
        int count2 = obj._count;
        return count1 >= count2 ? (count1 <= count2 ? 0 : 1) : -1;
      }

      /// <summary>
      /// Unboxing a null argument throws NullReferenceException and another type throws
      /// InvalidCastException. This differs from the reference-type records here, which return 1
      /// for null.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((global::Da.Types.RelsHandle) obj);
      }

      /// <summary>
      /// comp is ignored, so the result matches the typed CompareTo for the same value.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        global::Da.Types.RelsHandle relsHandle = (global::Da.Types.RelsHandle) obj;
        int num1 = this._offset;
        int num2 = relsHandle._offset;
        int num3 = num1 >= num2 ? (num1 <= num2 ? 0 : 1) : -1;
        if (num3 < 0)
          return num3;
        if (num3 > 0)
          return num3;
        int count1 = this._count;
        int count2 = relsHandle._count;
        return count1 >= count2 ? (count1 <= count2 ? 0 : 1) : -1;
      }

      /// <summary>
      /// Folds count before offset. For count 3 the first step leaves num at -1640531527 + 3 =
      /// -1640531524, and offset is then added together with num shifted left 6 and right 2.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        num = -1640531527 + (this._count + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._offset + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// TypeTestGeneric is true only for a boxed RelsHandle, so null or any other type returns
      /// false. Both fields must then match.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<global::Da.Types.RelsHandle>(obj))
        {
          global::Da.Types.RelsHandle relsHandle = (global::Da.Types.RelsHandle) obj;
          if (this._offset == relsHandle._offset)
            return this._count == relsHandle._count;
          return false;
        }
        return false;
      }

      public bool Equals(global::Da.Types.RelsHandle obj)
      {
        if (this._offset == obj._offset)
          return this._count == obj._count;
        return false;
      }

      public override bool Equals(object obj)
      {
        if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<global::Da.Types.RelsHandle>(obj))
          return this.Equals((global::Da.Types.RelsHandle) obj);
        return false;
      }
    }

    /// <summary>
    /// Value-type relationship record: an id, predActId, succActId and a relationship type.
    /// Ordering is by id, then predActId, then succActId, then the type's int value. Equality needs
    /// all four fields to match, so two entries with the same id but different endpoints are
    /// unequal.
    /// </summary>
    [Serializable]
    [Struct]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public struct UnifiedRel : IEquatable<global::Da.Types.UnifiedRel>, IStructuralEquatable, IComparable<global::Da.Types.UnifiedRel>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _id;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _predActId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _succActId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Primavera.RelationshipType _relType;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int id
      {
        get
        {
          return this._id;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int predActId
      {
        get
        {
          return this._predActId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int succActId
      {
        get
        {
          return this._succActId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public Primavera.RelationshipType relType
      {
        get
        {
          return this._relType;
        }
      }

      /// <summary>
      /// Stores the four values as given. Activity ids are not checked against any activity count
      /// here.
      /// </summary>
      public UnifiedRel(int id, int predActId, int succActId, Primavera.RelationshipType relType)
      {
        this._id = id;
        this._predActId = predActId;
        this._succActId = succActId;
        this._relType = relType;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedRel, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedRel, string>, Unit, string, string, global::Da.Types.UnifiedRel>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Compares fields in declaration order with the same -1, 0 or 1 conditionals as RelsHandle.
      /// For example, ids 9 and 9 with predActId 3 against 4 return -1 without looking at the
      /// successor or the type.
      /// </summary>
      public int CompareTo(global::Da.Types.UnifiedRel obj)
      {
        int num1 = this._id;
        int num2 = obj._id;
        int num3 = num1 >= num2 ? (num1 <= num2 ? 0 : 1) : -1;
        if (num3 < 0)
          return num3;
        if (num3 > 0)
          return num3;
        int predActId = this._predActId;
        int num5 = obj._predActId;
        int num6 = predActId >= num5 ? (predActId <= num5 ? 0 : 1) : -1;
        if (num6 < 0)
          return num6;
        if (num6 > 0)
          return num6;
        int succActId = this._succActId;
        int num8 = obj._succActId;
        int num9 = succActId >= num8 ? (succActId <= num8 ? 0 : 1) : -1;
        if (num9 < 0)
          return num9;
        if (num9 > 0)
          return num9;
        // The relationship type is compared through its int conversion, so its sort position
        // follows those int values.
        int relType1 = (int) this._relType;
        int relType2 = (int) obj._relType;
        return relType1 >= relType2 ? (relType1 <= relType2 ? 0 : 1) : -1;
      }

      public int CompareTo(object obj)
      {
        return this.CompareTo((global::Da.Types.UnifiedRel) obj);
      }

      /// <summary>
      /// comp is ignored. Unboxing throws for null or a non-UnifiedRel argument, as in the typed
      /// path's object overload.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        global::Da.Types.UnifiedRel unifiedRel = (global::Da.Types.UnifiedRel) obj;
        int num1 = this._id;
        int num2 = unifiedRel._id;
        int num3 = num1 >= num2 ? (num1 <= num2 ? 0 : 1) : -1;
        if (num3 < 0)
          return num3;
        if (num3 > 0)
          return num3;
        int predActId = this._predActId;
        int num5 = unifiedRel._predActId;
        int num6 = predActId >= num5 ? (predActId <= num5 ? 0 : 1) : -1;
        if (num6 < 0)
          return num6;
        if (num6 > 0)
          return num6;
        int succActId = this._succActId;
        int num8 = unifiedRel._succActId;
        int num9 = succActId >= num8 ? (succActId <= num8 ? 0 : 1) : -1;
        if (num9 < 0)
          return num9;
        if (num9 > 0)
          return num9;
        int relType1 = (int) this._relType;
        int relType2 = (int) unifiedRel._relType;
        return relType1 >= relType2 ? (relType1 <= relType2 ? 0 : 1) : -1;
      }

      /// <summary>
      /// Folds relType, succActId, predActId and id, the reverse of declaration order. For relType
      /// converting to 0, the first step leaves num at -1640531527.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        num = -1640531527 + ((int) this._relType + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._succActId + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._predActId + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._id + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false unless obj is a boxed UnifiedRel. Then id, predActId, succActId and relType
      /// are checked in turn, and the first difference returns false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<global::Da.Types.UnifiedRel>(obj))
        {
          global::Da.Types.UnifiedRel unifiedRel = (global::Da.Types.UnifiedRel) obj;
          if (this._id == unifiedRel._id)
          {
            if (this._predActId == unifiedRel._predActId)
            {
              if (this._succActId == unifiedRel._succActId)
                return this._relType == unifiedRel._relType;
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }

      public bool Equals(global::Da.Types.UnifiedRel obj)
      {
        if (this._id == obj._id)
        {
          if (this._predActId == obj._predActId)
          {
            if (this._succActId == obj._succActId)
              return this._relType == obj._relType;
            return false;
          }
          return false;
        }
        return false;
      }

      public override bool Equals(object obj)
      {
        if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<global::Da.Types.UnifiedRel>(obj))
          return this.Equals((global::Da.Types.UnifiedRel) obj);
        return false;
      }
    }

    /// <summary>
    /// The activity network: activity and relationship counts, relationships in unifiedRels,
    /// unifiedPredRels and the plain array unifiedSuccRels, the index table
    /// unifiedRelIdToSuccRelIdx, predecessor and successor RelsHandle tables, and activity codes,
    /// names, first names and a code-to-id Dictionary. Equality checks the two counts before any
    /// collection, and hashing is done by HashUnifiedNetwork. Both helpers at the top of Types
    /// carry the remaining comparisons.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedNetwork : IEquatable<global::Da.Types.UnifiedNetwork>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _numActivities;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _numRelationships;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.UnifiedRel> _unifiedRels;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.UnifiedRel> _unifiedPredRels;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.UnifiedRel[] _unifiedSuccRels;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _unifiedRelIdToSuccRelIdx;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.RelsHandle> _unifiedPredHandles;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.RelsHandle> _unifiedSuccHandles;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<string> _activityCodes;
      /// <summary>
      /// A Dictionary does not compare or hash by its entries, so two networks with identical code
      /// maps in different Dictionary instances do not compare equal on this field.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Dictionary<string, int> _activityCodeToId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<string> _activityNames;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityFirstNames;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int numActivities
      {
        get
        {
          return this._numActivities;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int numRelationships
      {
        get
        {
          return this._numRelationships;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public TypedIndexArray<global::Da.Types.UnifiedRel> unifiedRels
      {
        get
        {
          return this._unifiedRels;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public TypedIndexArray<global::Da.Types.UnifiedRel> unifiedPredRels
      {
        get
        {
          return this._unifiedPredRels;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public global::Da.Types.UnifiedRel[] unifiedSuccRels
      {
        get
        {
          return this._unifiedSuccRels;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public TypedIndexArray<int> unifiedRelIdToSuccRelIdx
      {
        get
        {
          return this._unifiedRelIdToSuccRelIdx;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public TypedIndexArray<global::Da.Types.RelsHandle> unifiedPredHandles
      {
        get
        {
          return this._unifiedPredHandles;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public TypedIndexArray<global::Da.Types.RelsHandle> unifiedSuccHandles
      {
        get
        {
          return this._unifiedSuccHandles;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public TypedIndexArray<string> activityCodes
      {
        get
        {
          return this._activityCodes;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public Dictionary<string, int> activityCodeToId
      {
        get
        {
          return this._activityCodeToId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public TypedIndexArray<string> activityNames
      {
        get
        {
          return this._activityNames;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public TypedIndexArray<int> activityFirstNames
      {
        get
        {
          return this._activityFirstNames;
        }
      }

      /// <summary>
      /// Stores every collection reference as passed, without checking that the lengths agree with
      /// numActivities or numRelationships.
      /// </summary>
      public UnifiedNetwork(int numActivities, int numRelationships, TypedIndexArray<global::Da.Types.UnifiedRel> unifiedRels, TypedIndexArray<global::Da.Types.UnifiedRel> unifiedPredRels, global::Da.Types.UnifiedRel[] unifiedSuccRels, TypedIndexArray<int> unifiedRelIdToSuccRelIdx, TypedIndexArray<global::Da.Types.RelsHandle> unifiedPredHandles, TypedIndexArray<global::Da.Types.RelsHandle> unifiedSuccHandles, TypedIndexArray<string> activityCodes, Dictionary<string, int> activityCodeToId, TypedIndexArray<string> activityNames, TypedIndexArray<int> activityFirstNames)
      {
        this._numActivities = numActivities;
        this._numRelationships = numRelationships;
        this._unifiedRels = unifiedRels;
        this._unifiedPredRels = unifiedPredRels;
        this._unifiedSuccRels = unifiedSuccRels;
        this._unifiedRelIdToSuccRelIdx = unifiedRelIdToSuccRelIdx;
        this._unifiedPredHandles = unifiedPredHandles;
        this._unifiedSuccHandles = unifiedSuccHandles;
        this._activityCodes = activityCodes;
        this._activityCodeToId = activityCodeToId;
        this._activityNames = activityNames;
        this._activityFirstNames = activityFirstNames;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedNetwork, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedNetwork, string>, Unit, string, string, global::Da.Types.UnifiedNetwork>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Delegates to HashUnifiedNetwork, which covers all twelve fields.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return global::Da.Types.HashUnifiedNetwork(comp, this, null);
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares both counts and then unifiedRels and unifiedPredRels with comp inline, and hands
      /// the rest, from unifiedSuccRels on, to EqualsRemainingUnifiedNetworkWith. Differing counts
      /// return false before any collection is touched.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedNetwork unifiedNetwork = obj as global::Da.Types.UnifiedNetwork;
        if (unifiedNetwork != null && this._numActivities == unifiedNetwork._numActivities && this._numRelationships == unifiedNetwork._numRelationships && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedRel>>(comp, this._unifiedRels, unifiedNetwork._unifiedRels) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<global::Da.Types.UnifiedRel>>(comp, this._unifiedPredRels, unifiedNetwork._unifiedPredRels)))
          return global::Da.Types.EqualsRemainingUnifiedNetworkWith(this, unifiedNetwork, comp, null);
        return false;
      }

      /// <summary>
      /// Only the two counts are checked inline. EqualsRemainingUnifiedNetwork then covers all ten
      /// collection fields under ER equality.
      /// </summary>
      public bool Equals(global::Da.Types.UnifiedNetwork obj)
      {
        if (obj != null && this._numActivities == obj._numActivities && this._numRelationships == obj._numRelationships)
          return global::Da.Types.EqualsRemainingUnifiedNetwork(this, obj, null);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedNetwork unifiedNetwork = obj as global::Da.Types.UnifiedNetwork;
        if (unifiedNetwork != null)
          return this.Equals(unifiedNetwork);
        return false;
      }
    }

    /// <summary>
    /// Top-level schedule: a base DateTime, the activity network, calendars whose processed form is
    /// TProcessedCalendar, and the WBS. Equality and hashing delegate to the three component
    /// records, which must all be non-null. The base date uses DateTime.Equals, which compares
    /// ticks only, so two dates with equal ticks but a different DateTimeKind count as equal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnifiedSchedule<TProcessedCalendar> : IEquatable<global::Da.Types.UnifiedSchedule<TProcessedCalendar>>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DateTime _baseDate;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.UnifiedNetwork _network;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.UnifiedCalendars<TProcessedCalendar> _calendars;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.UnifiedWbs _wbs;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public DateTime baseDate
      {
        get
        {
          return this._baseDate;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public global::Da.Types.UnifiedNetwork network
      {
        get
        {
          return this._network;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public global::Da.Types.UnifiedCalendars<TProcessedCalendar> calendars
      {
        get
        {
          return this._calendars;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public global::Da.Types.UnifiedWbs wbs
      {
        get
        {
          return this._wbs;
        }
      }

      public UnifiedSchedule(DateTime baseDate, global::Da.Types.UnifiedNetwork network, global::Da.Types.UnifiedCalendars<TProcessedCalendar> calendars, global::Da.Types.UnifiedWbs wbs)
      {
        this._baseDate = baseDate;
        this._network = network;
        this._calendars = calendars;
        this._wbs = wbs;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.UnifiedSchedule<TProcessedCalendar>, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.UnifiedSchedule<TProcessedCalendar>, string>, Unit, string, string, global::Da.Types.UnifiedSchedule<TProcessedCalendar>>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Folds wbs, calendars, network and baseDate in that order. Each nested record receives
      /// comp, and the DateTime goes through generic hashing.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        int hashCode1 = this._wbs.GetHashCode(comp);
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._calendars.GetHashCode(comp);
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        int hashCode3 = this._network.GetHashCode(comp);
        num = -1640531527 + (hashCode3 + ((num << 6) + (num >> 2)));
        int hashCode4 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this._baseDate);
        num = -1640531527 + (hashCode4 + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The base date is compared first. The network, calendars and WBS follow under comp, and the
      /// &amp;&amp; chain stops at the first mismatch.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.UnifiedSchedule<TProcessedCalendar> unifiedSchedule = obj as global::Da.Types.UnifiedSchedule<TProcessedCalendar>;
        if (unifiedSchedule != null && DateTime.Equals(this._baseDate, unifiedSchedule._baseDate) && (this._network.Equals(unifiedSchedule._network, comp) && this._calendars.Equals(unifiedSchedule._calendars, comp)))
          return this._wbs.Equals(unifiedSchedule._wbs, comp);
        return false;
      }

      /// <summary>
      /// Typed variant: the three component records use their typed Equals, which switch to ER
      /// generic equality internally.
      /// </summary>
      public bool Equals(global::Da.Types.UnifiedSchedule<TProcessedCalendar> obj)
      {
        if (obj != null && DateTime.Equals(this._baseDate, obj._baseDate) && (this._network.Equals(obj._network) && this._calendars.Equals(obj._calendars)))
          return this._wbs.Equals(obj._wbs);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.UnifiedSchedule<TProcessedCalendar> unifiedSchedule = obj as global::Da.Types.UnifiedSchedule<TProcessedCalendar>;
        if (unifiedSchedule != null)
          return this.Equals(unifiedSchedule);
        return false;
      }
    }

    /// <summary>
    /// One recorded state of a project under a Guid snapshotId: a project id, project info, an int
    /// data date, an optional int project finish, then bool and int arrays for WBS nodes,
    /// activities and relationships, calendar versions, an int-keyed suspend/resume map and an int
    /// array alapActivities. Equality checks project id, project info and Guid before any array, so
    /// snapshots with different ids fail fast. Hashing and the longer equality tails live in the
    /// static helpers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScheduleSnapshot : IEquatable<global::Da.Types.ScheduleSnapshot>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _projectId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Primavera.ProjectInfo _xerProject;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Guid _snapshotId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _dataDate;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpValueOption<int> _xerProjectFinish;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<bool> _wbsNodeExists;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _wbsNodeName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> _calendarVersion;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<bool> _activityExists;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityCalendarId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<Primavera.ActivityType> _activityType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<Primavera.ActivityConstraint> _activityConstraint;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityCalculationConstraint;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityRemainingDuration;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityActualStart;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityActualFinish;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityWbsNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _activityName;
      /// <summary>
      /// Each entry maps an int key to a pair of ints. Equality and hashing treat the Dictionary by
      /// instance, not by contents.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Dictionary<int, ValueTuple<int, int>> _activitySuspendResume;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int[] _alapActivities;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<bool> _relationshipExists;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TypedIndexArray<int> _relationshipLag;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int projectId
      {
        get
        {
          return this._projectId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public Primavera.ProjectInfo xerProject
      {
        get
        {
          return this._xerProject;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public Guid snapshotId
      {
        get
        {
          return this._snapshotId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int dataDate
      {
        get
        {
          return this._dataDate;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpValueOption<int> xerProjectFinish
      {
        get
        {
          return this._xerProjectFinish;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public TypedIndexArray<bool> wbsNodeExists
      {
        get
        {
          return this._wbsNodeExists;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public TypedIndexArray<int> wbsNodeName
      {
        get
        {
          return this._wbsNodeName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> calendarVersion
      {
        get
        {
          return this._calendarVersion;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public TypedIndexArray<bool> activityExists
      {
        get
        {
          return this._activityExists;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public TypedIndexArray<int> activityCalendarId
      {
        get
        {
          return this._activityCalendarId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public TypedIndexArray<Primavera.ActivityType> activityType
      {
        get
        {
          return this._activityType;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public TypedIndexArray<Primavera.ActivityConstraint> activityConstraint
      {
        get
        {
          return this._activityConstraint;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 12)]
      public TypedIndexArray<int> activityCalculationConstraint
      {
        get
        {
          return this._activityCalculationConstraint;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 13)]
      public TypedIndexArray<int> activityRemainingDuration
      {
        get
        {
          return this._activityRemainingDuration;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 14)]
      public TypedIndexArray<int> activityActualStart
      {
        get
        {
          return this._activityActualStart;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 15)]
      public TypedIndexArray<int> activityActualFinish
      {
        get
        {
          return this._activityActualFinish;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 16)]
      public TypedIndexArray<int> activityWbsNode
      {
        get
        {
          return this._activityWbsNode;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 17)]
      public TypedIndexArray<int> activityName
      {
        get
        {
          return this._activityName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 18)]
      public Dictionary<int, ValueTuple<int, int>> activitySuspendResume
      {
        get
        {
          return this._activitySuspendResume;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 19)]
      public int[] alapActivities
      {
        get
        {
          return this._alapActivities;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 20)]
      public TypedIndexArray<bool> relationshipExists
      {
        get
        {
          return this._relationshipExists;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 21)]
      public TypedIndexArray<int> relationshipLag
      {
        get
        {
          return this._relationshipLag;
        }
      }

      /// <summary>
      /// Stores all twenty-two values as given. Nothing checks that the per-activity arrays share
      /// one length or that the relationship arrays match each other.
      /// </summary>
      public ScheduleSnapshot(int projectId, Primavera.ProjectInfo xerProject, Guid snapshotId, int dataDate, FSharpValueOption<int> xerProjectFinish, TypedIndexArray<bool> wbsNodeExists, TypedIndexArray<int> wbsNodeName, TypedIndexArray<global::Da.Types.UnifiedCalendarVersion> calendarVersion, TypedIndexArray<bool> activityExists, TypedIndexArray<int> activityCalendarId, TypedIndexArray<Primavera.ActivityType> activityType, TypedIndexArray<Primavera.ActivityConstraint> activityConstraint, TypedIndexArray<int> activityCalculationConstraint, TypedIndexArray<int> activityRemainingDuration, TypedIndexArray<int> activityActualStart, TypedIndexArray<int> activityActualFinish, TypedIndexArray<int> activityWbsNode, TypedIndexArray<int> activityName, Dictionary<int, ValueTuple<int, int>> activitySuspendResume, int[] alapActivities, TypedIndexArray<bool> relationshipExists, TypedIndexArray<int> relationshipLag)
      {
        this._projectId = projectId;
        this._xerProject = xerProject;
        this._snapshotId = snapshotId;
        this._dataDate = dataDate;
        this._xerProjectFinish = xerProjectFinish;
        this._wbsNodeExists = wbsNodeExists;
        this._wbsNodeName = wbsNodeName;
        this._calendarVersion = calendarVersion;
        this._activityExists = activityExists;
        this._activityCalendarId = activityCalendarId;
        this._activityType = activityType;
        this._activityConstraint = activityConstraint;
        this._activityCalculationConstraint = activityCalculationConstraint;
        this._activityRemainingDuration = activityRemainingDuration;
        this._activityActualStart = activityActualStart;
        this._activityActualFinish = activityActualFinish;
        this._activityWbsNode = activityWbsNode;
        this._activityName = activityName;
        this._activitySuspendResume = activitySuspendResume;
        this._alapActivities = alapActivities;
        this._relationshipExists = relationshipExists;
        this._relationshipLag = relationshipLag;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.ScheduleSnapshot, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.ScheduleSnapshot, string>, Unit, string, string, global::Da.Types.ScheduleSnapshot>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Delegates to HashScheduleSnapshot, which folds all twenty-two fields.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return global::Da.Types.HashScheduleSnapshot(comp, this, null);
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The comparer path checks dataDate, xerProjectFinish and wbsNodeExists inline before
      /// calling EqualsRemainingScheduleSnapshotWith. The typed path below leaves those three to
      /// its own helper.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.ScheduleSnapshot scheduleSnapshot = obj as global::Da.Types.ScheduleSnapshot;
        if (scheduleSnapshot != null && this._projectId == scheduleSnapshot._projectId && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Primavera.ProjectInfo>(comp, this._xerProject, scheduleSnapshot._xerProject) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this._snapshotId, scheduleSnapshot._snapshotId)) && (this._dataDate == scheduleSnapshot._dataDate && this._xerProjectFinish.Equals((object) scheduleSnapshot._xerProjectFinish, comp)))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<bool>>(comp, this._wbsNodeExists, scheduleSnapshot._wbsNodeExists) && global::Da.Types.EqualsRemainingScheduleSnapshotWith(this, scheduleSnapshot, comp, null);
        return false;
      }

      /// <summary>
      /// Checks project id, project info and the Guid under ER equality, then hands dataDate onward
      /// to EqualsRemainingScheduleSnapshot.
      /// </summary>
      public bool Equals(global::Da.Types.ScheduleSnapshot obj)
      {
        if (obj != null && this._projectId == obj._projectId && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Primavera.ProjectInfo>(this._xerProject, obj._xerProject) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this._snapshotId, obj._snapshotId))
          return global::Da.Types.EqualsRemainingScheduleSnapshot(this, obj, null);
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.ScheduleSnapshot scheduleSnapshot = obj as global::Da.Types.ScheduleSnapshot;
        if (scheduleSnapshot != null)
          return this.Equals(scheduleSnapshot);
        return false;
      }
    }

    /// <summary>
    /// Two-case union: Complete carrying an item of T, or Canceled with no data. The Canceled
    /// property returns one cached instance per T, and Complete values come from NewComplete. Tag
    /// is 0 for Complete and 1 for Canceled. Ordering puts a Complete before Canceled and compares
    /// two Complete items with F# generic comparison. Equality requires the same case and, for
    /// Complete, equal items.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Cancellable<T> : IEquatable<global::Da.Types.Cancellable<T>>, IStructuralEquatable, IComparable<global::Da.Types.Cancellable<T>>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Static readonly in a generic class, so each closed type such as Cancellable&lt;int&gt;
      /// gets its own instance.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly global::Da.Types.Cancellable<T> _unique_Canceled = new global::Da.Types.Cancellable<T>._Canceled();

      /// <summary>
      /// The internal constructor keeps subclassing inside this assembly, where the two case
      /// classes below derive from it.
      /// </summary>
      [DebuggerNonUserCode]
      internal Cancellable()
      {
      }

      /// <summary>
      /// Creates a new Complete on each call. A null item is stored as given.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static global::Da.Types.Cancellable<T> NewComplete(T item)
      {
        return new global::Da.Types.Cancellable<T>.Complete(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsComplete
      {
        [DebuggerNonUserCode] get
        {
          return this is global::Da.Types.Cancellable<T>.Complete;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static global::Da.Types.Cancellable<T> Canceled
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get
        {
          return global::Da.Types.Cancellable<T>._unique_Canceled;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCanceled
      {
        [DebuggerNonUserCode] get
        {
          return this is global::Da.Types.Cancellable<T>._Canceled;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode] get
        {
          // Any instance that is not _Canceled reports 0, the Complete tag.
          return this is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
        }
      }

      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        // Supplies the text for the DebuggerDisplay attribute on the union and its cases.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.Cancellable<T>, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.Cancellable<T>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.Cancellable<T>, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.Cancellable<T>, string>, Unit, string, string, global::Da.Types.Cancellable<T>>("%+A")).Invoke(this);
      }

      /// <summary>
      /// A null argument returns 1. Differing tags return num1 - num2, so Complete (0) against
      /// Canceled (1) gives -1 and the reverse gives 1. With equal tags, two Canceled values give
      /// 0, and two Complete values compare their items with F#'s generic comparer, which throws at
      /// run time if T's values cannot be compared.
      /// </summary>
      public int CompareTo(global::Da.Types.Cancellable<T> obj)
      {
        if (obj == null)
          return 1;
        int num1 = this is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
        int num2 = obj is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
        if (num1 != num2)
          return num1 - num2;
        if (this is global::Da.Types.Cancellable<T>.Complete)
        {
          global::Da.Types.Cancellable<T>.Complete complete1 = (global::Da.Types.Cancellable<T>.Complete) this;
          // Equal tags with this not being _Canceled mean obj is not _Canceled either, so with the
          // two shown cases the cast lands on a Complete.
          global::Da.Types.Cancellable<T>.Complete complete2 = (global::Da.Types.Cancellable<T>.Complete) obj;
          T obj1 = complete1.item;
          T obj2 = complete2.item;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(LanguagePrimitives.GenericComparer, obj1, obj2);
        }
        return 0;
      }

      public int CompareTo(object obj)
      {
        return this.CompareTo((global::Da.Types.Cancellable<T>) obj);
      }

      /// <summary>
      /// Same rules as the typed overload, but the items are compared with the supplied comp. The
      /// cast throws InvalidCastException for another type.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        global::Da.Types.Cancellable<T> cancellable = (global::Da.Types.Cancellable<T>) obj;
        if (cancellable == null)
          return 1;
        int num1 = this is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
        int num2 = cancellable is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
        if (num1 != num2)
          return num1 - num2;
        if (this is global::Da.Types.Cancellable<T>.Complete)
        {
          global::Da.Types.Cancellable<T>.Complete complete1 = (global::Da.Types.Cancellable<T>.Complete) this;
          global::Da.Types.Cancellable<T>.Complete complete2 = (global::Da.Types.Cancellable<T>.Complete) cancellable;
          T obj1 = complete1.item;
          T obj2 = complete2.item;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, obj1, obj2);
        }
        return 0;
      }

      /// <summary>
      /// Complete folds its item's hash once through the shared step, so an item hashing to 10
      /// gives -1640531527 + 10 = -1640531517. Canceled returns 1. A Complete whose mixed hash
      /// happens to be 1 shares a hash with Canceled, and Equals still tells them apart.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this is global::Da.Types.Cancellable<T>.Complete)
        {
          global::Da.Types.Cancellable<T>.Complete complete = (global::Da.Types.Cancellable<T>.Complete) this;
          int num1 = 0;
          T obj = complete.item;
          int hashCode = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, obj);
          num1 = -1640531527 + (hashCode + ((num1 << 6) + (num1 >> 2)));
          return num1;
        }
        return this is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
      }

      public sealed override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false for null, another type or differing tags. Two Canceled values are equal, and
      /// two Complete values compare items with comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.Cancellable<T> cancellable = obj as global::Da.Types.Cancellable<T>;
        if (cancellable != null)
        {
          int num1 = this is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
          int num2 = cancellable is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
          if (num1 == num2)
          {
            if (this is global::Da.Types.Cancellable<T>.Complete)
            {
              global::Da.Types.Cancellable<T>.Complete complete1 = (global::Da.Types.Cancellable<T>.Complete) this;
              global::Da.Types.Cancellable<T>.Complete complete2 = (global::Da.Types.Cancellable<T>.Complete) cancellable;
              T obj1 = complete1.item;
              T obj2 = complete2.item;
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, obj1, obj2);
            }
            return true;
          }
          return false;
        }
        return false;
      }

      /// <summary>
      /// Typed variant: items are compared with ER generic equality, so a NaN item equals another
      /// NaN item here.
      /// </summary>
      public bool Equals(global::Da.Types.Cancellable<T> obj)
      {
        if (obj != null)
        {
          int num1 = this is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
          int num2 = obj is global::Da.Types.Cancellable<T>._Canceled ? 1 : 0;
          if (num1 == num2)
          {
            if (this is global::Da.Types.Cancellable<T>.Complete)
            {
              global::Da.Types.Cancellable<T>.Complete complete1 = (global::Da.Types.Cancellable<T>.Complete) this;
              global::Da.Types.Cancellable<T>.Complete complete2 = (global::Da.Types.Cancellable<T>.Complete) obj;
              T obj1 = complete1.item;
              T obj2 = complete2.item;
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(obj1, obj2);
            }
            return true;
          }
          return false;
        }
        return false;
      }

      public sealed override bool Equals(object obj)
      {
        global::Da.Types.Cancellable<T> cancellable = obj as global::Da.Types.Cancellable<T>;
        if (cancellable != null)
          return this.Equals(cancellable);
        return false;
      }

      /// <summary>
      /// The Complete case. Its readonly item is set by the internal constructor, which NewComplete
      /// calls, and exposed through Item.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (global::Da.Types.Cancellable<>.CompleteDebugView))]
      public class Complete : global::Da.Types.Cancellable<T>
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly T item;

        [DebuggerNonUserCode]
        internal Complete(T item)
          : base()
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public T Item
        {
          [DebuggerNonUserCode] get
          {
            return this.item;
          }
        }
      }

      /// <summary>
      /// The data-less Canceled case. _unique_Canceled holds the instance that the Canceled
      /// property returns.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (global::Da.Types.Cancellable<>.CanceledDebugView))]
      internal class _Canceled : global::Da.Types.Cancellable<T>
      {
        [DebuggerNonUserCode]
        internal _Canceled()
          : base()
        {
        }
      }

      /// <summary>
      /// Debugger type proxy named by Complete's DebuggerTypeProxy attribute. It shows only Item
      /// and hides the tag and Is properties.
      /// </summary>
      [SpecialName]
      internal class CompleteDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Da.Types.Cancellable<T>.Complete _obj;

        [DebuggerNonUserCode]
        public CompleteDebugView(global::Da.Types.Cancellable<T>.Complete obj)
          : base()
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public T Item
        {
          [DebuggerNonUserCode] get
          {
            return this._obj.item;
          }
        }
      }

      /// <summary>
      /// Proxy for the Canceled case. It exposes no members, so the debugger shows nothing to
      /// expand.
      /// </summary>
      [SpecialName]
      internal class CanceledDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Da.Types.Cancellable<T>._Canceled _obj;

        [DebuggerNonUserCode]
        public CanceledDebugView(global::Da.Types.Cancellable<T>._Canceled obj)
          : base()
        {
          this._obj = obj;
        }
      }
    }

    /// <summary>
    /// Pairs a calendar version with a Color. Equality compares the calendar version first and the
    /// color second, and the hash folds color and then calendar. _calendar is called into directly
    /// by hashing and equality, so it must be non-null. The Color's own comparer-aware Equals and
    /// GetHashCode decide its part.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CalendarView : IEquatable<global::Da.Types.CalendarView>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::Da.Types.UnifiedCalendarVersion _calendar;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Color _color;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public global::Da.Types.UnifiedCalendarVersion calendar
      {
        get
        {
          return this._calendar;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public Color color
      {
        get
        {
          return this._color;
        }
      }

      public CalendarView(global::Da.Types.UnifiedCalendarVersion calendar, Color color)
      {
        this._calendar = calendar;
        this._color = color;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.Types.CalendarView, string>>(new PrintfFormat<FSharpFunc<global::Da.Types.CalendarView, string>, Unit, string, string, global::Da.Types.CalendarView>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Folds the color's comparer-aware hash first and the calendar version's second, the reverse
      /// of declaration order.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = 0;
        Color color = this._color;
        int hashCode1 = color.GetHashCode(comp);
        num = -1640531527 + (hashCode1 + ((num << 6) + (num >> 2)));
        int hashCode2 = this._calendar.GetHashCode(comp);
        num = -1640531527 + (hashCode2 + ((num << 6) + (num >> 2)));
        return num;
      }

      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The color is compared only after the calendar versions match under comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        global::Da.Types.CalendarView calendarView = obj as global::Da.Types.CalendarView;
        if (calendarView != null && this._calendar.Equals(calendarView._calendar, comp))
        {
          Color color = this._color;
          return color.Equals(calendarView._color, comp);
        }
        return false;
      }

      /// <summary>
      /// Typed variant using the calendar's and the color's typed Equals.
      /// </summary>
      public bool Equals(global::Da.Types.CalendarView obj)
      {
        if (obj != null && this._calendar.Equals(obj._calendar))
        {
          Color color = this._color;
          return color.Equals(obj._color);
        }
        return false;
      }

      public override bool Equals(object obj)
      {
        global::Da.Types.CalendarView calendarView = obj as global::Da.Types.CalendarView;
        if (calendarView != null)
          return this.Equals(calendarView);
        return false;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public partial class GlobalActivityView : INotifyPropertyChanged
    {
      /// <summary>
      /// Id and Code expose id and code read-only. exists, isMilestone and isCalloutActive have no
      /// property or change notification here.
      /// </summary>
      internal FSharpValueOption<int> id;
      internal string code;
      /// <summary>
      /// Backs PropertyChanged. Add and remove forward to its published event, and Trigger raises
      /// it with this object as sender.
      /// </summary>
      internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> propertyChangedEvent = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
      internal bool exists;
      internal string name;
      internal bool isMilestone;
      internal bool isCalloutActive;
      internal Color color;

      public event PropertyChangedEventHandler PropertyChanged
      {
        add => this.propertyChangedEvent.Publish.AddHandler(value);
        remove => this.propertyChangedEvent.Publish.RemoveHandler(value);
      }

      public FSharpValueOption<int> Id => this.id;

      public string Code => this.code;

      /// <summary>
      /// Raises PropertyChanged for "Name" only when the new value differs ordinally from the
      /// current one. Assigning the same string, or null over null, raises nothing, so bound views
      /// are not refreshed without a change.
      /// </summary>
      public string Name
      {
        get => this.name;
        set
        {
          if (string.Equals(value, this.name))
            return;
          // The field is updated before the event fires, so a handler reading Name sees the new
          // value.
          this.name = value;
          this.propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs("Name"));
        }
      }

      /// <summary>
      /// Same pattern as Name: the new color is checked with its comparer-aware Equals under F#'s
      /// generic equality comparer, and PropertyChanged for "Color" is raised only on a real
      /// change, after the field is updated.
      /// </summary>
      public Color Color
      {
        get => this.color;
        set
        {
          Color color = this.color;
          if (value.Equals(color, LanguagePrimitives.GenericEqualityComparer))
            return;
          this.color = value;
          this.propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs("Color"));
        }
      }
    }
  }
}
