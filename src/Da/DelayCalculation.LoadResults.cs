/*
 * Defines the result types for loading schedule snapshots. LoadFailure is a closed family of three
 * failure cases: a parse error, a schedule that uses features the loader does not support, or a
 * cycle given as the activities involved. LoadFailureInfo pairs each failing snapshot with its
 * failure, and LoadedDataset holds the projects, schedules and snapshot ids of a successful load
 * together with a base date, a dataset id and a time span. Each type has value equality and
 * hashing over all of its fields, and prints itself with F# structured formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class DelayCalculation {
        public abstract partial class LoadFailure : IEquatable<LoadFailure>, IStructuralEquatable {
            /// <summary>
            /// Numbers the case so equality can reject mismatched cases before casting: HasCycle is
            /// 2, UsesUnsupportedFeatures is 1, and anything else, in practice ParseError, is 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag {
                get {
                    if (this is HasCycle) {
                        return 2;
                    }
                    if (this is UsesUnsupportedFeatures) {
                        return 1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// "%+A" prints the case name and its payload in F# structured form, e.g. HasCycle
            /// followed by its activity array.
            /// </summary>
            public override string ToString() {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadFailure, string>>(
                    new PrintfFormat<FSharpFunc<LoadFailure, string>, Unit, string, string, LoadFailure>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Mixes the case tag with a hash of the payload, so two cases that carry equal-hashing
            /// payloads still tend to hash apart.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                int hash = Tag;
                int itemHash;
                switch (this) {
                    case HasCycle hasCycle:
                        // The activity array is hashed with F# generic hashing through comp, so
                        // its elements count toward the hash and not only its reference.
                        itemHash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Primavera.Activity[]>(comp, hasCycle.item);
                        break;
                    case UsesUnsupportedFeatures usesUnsupportedFeatures:
                        itemHash = usesUnsupportedFeatures.item.GetHashCode(comp);
                        break;
                    default:
                        // Tag 0 covers every LoadFailure that is not one of the two cases above,
                        // so this cast assumes it is a ParseError.
                        itemHash = ((ParseError)this).item.GetHashCode(comp);
                        break;
                }
                // Seeds with a fixed constant and a shifted tag: for HasCycle the tag 2 gives (2
                // << 6) + (2 >> 2) = 128, so the result is the constant + itemHash + 128; for
                // ParseError the tag term is 0. Overflow wraps silently.
                return -1640531527 + (itemHash + ((hash << 6) + (hash >> 2)));
            }

            /// <summary>
            /// Uses F#'s generic equality comparer so that the plain hash agrees with the
            /// structural Equals below.
            /// </summary>
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-driven equality used by structural collections; comp is passed down to the
            /// payload comparison.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                LoadFailure other = obj as LoadFailure;
                // A null, a non-LoadFailure or a different case returns false here, so the casts
                // below always see the same case as this.
                if (other == null || Tag != other.Tag) {
                    return false;
                }
                switch (this) {
                    case HasCycle hasCycle:
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Primavera.Activity[]>(comp, hasCycle.item, ((HasCycle)other).item);
                    case UsesUnsupportedFeatures usesUnsupportedFeatures:
                        return usesUnsupportedFeatures.item.Equals(((UsesUnsupportedFeatures)other).item, comp);
                    default:
                        return ((ParseError)this).item.Equals(((ParseError)other).item, comp);
                }
            }

            /// <summary>
            /// Typed equality. It uses F#'s equivalence-relation mode, in which NaN counts as equal
            /// to itself, unlike the comparer overload, whose behaviour depends on comp.
            /// </summary>
            public bool Equals(LoadFailure obj) {
                if (obj == null || Tag != obj.Tag) {
                    return false;
                }
                switch (this) {
                    case HasCycle hasCycle:
                        // Arrays are compared element by element, so two separately built cycles
                        // with equal activities are equal.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Primavera.Activity[]>(hasCycle.item, ((HasCycle)obj).item);
                    case UsesUnsupportedFeatures usesUnsupportedFeatures:
                        return usesUnsupportedFeatures.item.Equals(((UsesUnsupportedFeatures)obj).item);
                    default:
                        return ((ParseError)this).item.Equals(((ParseError)obj).item);
                }
            }

            /// <summary>
            /// Delegates to the typed Equals, so object equality follows the equivalence-relation
            /// rules above. It is sealed so the cases cannot override it.
            /// </summary>
            public sealed override bool Equals(object obj) {
                LoadFailure other = obj as LoadFailure;
                if (other != null) {
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// Case 0: loading failed because the schedule could not be parsed. It carries the
            /// parser's error.
            /// </summary>
            [Serializable]
            public class ParseError : LoadFailure {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Primavera.XerParser.ParseScheduleError item;

                /// <summary>
                /// The constructor is internal, so code outside this assembly cannot create the
                /// case directly and gets instances only from the loader.
                /// </summary>
                internal ParseError(Primavera.XerParser.ParseScheduleError item) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public Primavera.XerParser.ParseScheduleError Item {
                    get {
                        return item;
                    }
                }
            }
            /// <summary>
            /// Case 1: the schedule parsed but uses features the loader does not support. It
            /// carries the statistics describing which features were found.
            /// </summary>
            [Serializable]
            public class UsesUnsupportedFeatures : LoadFailure {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Primavera.XerParser.AdvancedScheduleFeatureStats item;

                internal UsesUnsupportedFeatures(Primavera.XerParser.AdvancedScheduleFeatureStats item) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Primavera.XerParser.AdvancedScheduleFeatureStats Item {
                    get {
                        return item;
                    }
                }
            }
            /// <summary>
            /// Case 2: the schedule's activities contain a cycle. It carries the activities
            /// involved.
            /// </summary>
            [Serializable]
            public class HasCycle : LoadFailure {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Primavera.Activity[] item;

                internal HasCycle(Primavera.Activity[] item) {
                    this.item = item;
                }

                /// <summary>
                /// Returns the stored array itself, not a copy, so changes made through it also
                /// change later equality and hashing of this failure.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public Primavera.Activity[] Item {
                    get {
                        return item;
                    }
                }
            }
        }
        /// <summary>
        /// Collects every snapshot that failed to load, each paired with the reason it failed.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class LoadFailureInfo : IEquatable<LoadFailureInfo>, IStructuralEquatable {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tuple<SnapshotToLoad, LoadFailure>[] _problemsByProject;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Tuple<SnapshotToLoad, LoadFailure>[] problemsByProject {
                get {
                    return _problemsByProject;
                }
            }
            /// <summary>
            /// Keeps the caller's array without copying or checking it.
            /// </summary>
            public LoadFailureInfo(Tuple<SnapshotToLoad, LoadFailure>[] problemsByProject) {
                _problemsByProject = problemsByProject;
            }
            public override string ToString() {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadFailureInfo, string>>(
                    new PrintfFormat<FSharpFunc<LoadFailureInfo, string>, Unit, string, string, LoadFailureInfo>("%+A")).Invoke(this);
            }
            public int GetHashCode(IEqualityComparer comp) {
                int hash = 0;
                // The seed is 0, so both shift terms vanish and the result is the constant plus
                // the hash of the array. Each tuple's hash folds in its snapshot and its
                // LoadFailure hash.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<SnapshotToLoad, LoadFailure>[]>(comp, _problemsByProject) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Compares the two arrays pair by pair through comp; each LoadFailure in them decides
            /// its own equality.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                LoadFailureInfo other = obj as LoadFailureInfo;
                if (other != null) {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SnapshotToLoad, LoadFailure>[]>(comp, _problemsByProject, other._problemsByProject);
                }
                return false;
            }
            /// <summary>
            /// Equivalence-relation equality over the pairs, in array order, so the same failures
            /// listed in a different order are not equal.
            /// </summary>
            public bool Equals(LoadFailureInfo obj) {
                if (obj != null) {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<SnapshotToLoad, LoadFailure>[]>(_problemsByProject, obj._problemsByProject);
                }
                return false;
            }
            public sealed override bool Equals(object obj) {
                LoadFailureInfo other = obj as LoadFailureInfo;
                if (other != null) {
                    return Equals(other);
                }
                return false;
            }
        }
        /// <summary>
        /// The successful result of a load. The three typed-index arrays hold the project
        /// information, schedules and snapshot ids, and the record also keeps a base date, a
        /// dataset id and a time span.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class LoadedDataset : IEquatable<LoadedDataset>, IStructuralEquatable {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<Primavera.ProjectInfo> _projectInfos;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<Primavera.Schedule> _schedules;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<Guid> _snapshotIds;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _baseDate;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _datasetIdForCalloutPersistence;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimeSpan _time;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public UtilFs.Collections.TypedIndexArray<Primavera.ProjectInfo> projectInfos {
                get {
                    return _projectInfos;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UtilFs.Collections.TypedIndexArray<Primavera.Schedule> schedules {
                get {
                    return _schedules;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public UtilFs.Collections.TypedIndexArray<Guid> snapshotIds {
                get {
                    return _snapshotIds;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public DateTime baseDate {
                get {
                    return _baseDate;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public string datasetIdForCalloutPersistence {
                get {
                    return _datasetIdForCalloutPersistence;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public TimeSpan time {
                get {
                    return _time;
                }
            }
            /// <summary>
            /// Stores each argument as given, with no checks that the three arrays have matching
            /// lengths.
            /// </summary>
            public LoadedDataset(UtilFs.Collections.TypedIndexArray<Primavera.ProjectInfo> projectInfos, UtilFs.Collections.TypedIndexArray<Primavera.Schedule> schedules, UtilFs.Collections.TypedIndexArray<Guid> snapshotIds, DateTime baseDate, string datasetIdForCalloutPersistence, TimeSpan time) {
                _projectInfos = projectInfos;
                _schedules = schedules;
                _snapshotIds = snapshotIds;
                _baseDate = baseDate;
                _datasetIdForCalloutPersistence = datasetIdForCalloutPersistence;
                _time = time;
            }
            public override string ToString() {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadedDataset, string>>(
                    new PrintfFormat<FSharpFunc<LoadedDataset, string>, Unit, string, string, LoadedDataset>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Folds the six fields into one hash in the reverse of their declared order, starting
            /// from time and ending with projectInfos; each step shifts the running hash and adds a
            /// constant and the field's hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                int hash = 0;
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, _time) + ((hash << 6) + (hash >> 2)));
                // The string is hashed with its own GetHashCode rather than through comp, and a
                // null id hashes as 0.
                int datasetIdHash = _datasetIdForCalloutPersistence == null ? 0 : _datasetIdForCalloutPersistence.GetHashCode();
                hash = -1640531527 + (datasetIdHash + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, _baseDate) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Guid>>(comp, _snapshotIds) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Primavera.Schedule>>(comp, _schedules) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Primavera.ProjectInfo>>(comp, _projectInfos) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Compares fields in declared order and stops at the first mismatch. The base date and
            /// the dataset id bypass comp: DateTime.Equals compares ticks, and string.Equals is
            /// ordinal, with two nulls counting as equal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                LoadedDataset other = obj as LoadedDataset;
                if (other == null) {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Primavera.ProjectInfo>>(comp, _projectInfos, other._projectInfos)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Primavera.Schedule>>(comp, _schedules, other._schedules)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Guid>>(comp, _snapshotIds, other._snapshotIds)
                    && DateTime.Equals(_baseDate, other._baseDate)
                    && string.Equals(_datasetIdForCalloutPersistence, other._datasetIdForCalloutPersistence)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, _time, other._time);
            }
            /// <summary>
            /// Same field order as the comparer overload, but the typed-index arrays and the time
            /// use equivalence-relation equality.
            /// </summary>
            public bool Equals(LoadedDataset obj) {
                if (obj == null) {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<Primavera.ProjectInfo>>(_projectInfos, obj._projectInfos)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<Primavera.Schedule>>(_schedules, obj._schedules)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<Guid>>(_snapshotIds, obj._snapshotIds)
                    && DateTime.Equals(_baseDate, obj._baseDate)
                    && string.Equals(_datasetIdForCalloutPersistence, obj._datasetIdForCalloutPersistence)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(_time, obj._time);
            }
            /// <summary>
            /// Routes object equality to the typed overload so that every equality path on
            /// LoadedDataset gives the same answer for the same pair.
            /// </summary>
            public sealed override bool Equals(object obj) {
                LoadedDataset other = obj as LoadedDataset;
                if (other != null) {
                    return Equals(other);
                }
                return false;
            }
        }
    }
}
