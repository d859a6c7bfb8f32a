/*
 * Provides singleton F# function objects behind two sort-key pickers (slot 1 and slot 2) for three
 * revision kinds: actual start, actual finish and forecast duration. For each kind and slot, an
 * Index closure uses a Matches predicate to find where the row's current key sits in a shared
 * static key array. A Selected closure turns a chosen index back into a ChangeRevisionSortKey
 * message read from that same array, so the two must always name the same array. IsAscending reads
 * the slot's direction as a bool, and DirectionSelected turns a bool back into a
 * ChangeRevisionSortKeyDirection message. Rows are pairs whose second item holds the
 * RevisionSortKeys, and the Invoke methods here read at most that second item.
 */
using System;
using System.Diagnostics;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;



namespace Da;



public static partial class Program {

    internal sealed partial class SortKeyLabels4<TFirst, TSecond> : FSharpFunc<Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys>, string[]> { internal static readonly SortKeyLabels4<TFirst, TSecond> Instance = new SortKeyLabels4<TFirst, TSecond>(); }
    
    /// <summary>
    /// Predicate closure that captures one RevisionSortKeys value. ActualStartKey1Index builds a
    /// fresh one for each row, so FindIndex can test every candidate key against that row's slot-1
    /// actual-start key.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey1Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Captured sort keys, set once by the constructor. Invoke reads ActualStartRevised1 from
        /// this field on every call, so assigning a different value later changes which key
        /// matches.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ActualStartKey1Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
        /// <summary>
        /// Takes only the key half of the slot-1 tuple. The direction is ignored, so a key matches
        /// whether the slot currently sorts ascending or descending.
        /// </summary>
        public override bool Invoke(Da.Shared.RevisionKey key) {
            Da.Shared.RevisionKey sortKey;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = r.ActualStartRevised1;
            sortKey = entry.Item1;
            // The F# generic equality comparer compares structurally, so an equal key built
            // separately still matches; reference identity is not required.
            return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    
    /// <summary>
    /// Maps a row to the position of its slot-1 actual-start key within
    /// activityBeforeAfterFloatKeys, giving the picker its current selection.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey1Index<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
        [DebuggerNonUserCode]
        internal ActualStartKey1Index() {}
        public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            // Only the sort keys are needed; the inner pair of the row plays no part in the
            // lookup.
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            // FindIndex scans from the front and returns the first match. If no element matches,
            // F#'s Array.findIndex throws KeyNotFoundException, so the row's key must be one of
            // the array's entries. For example, a key equal to the element at position 2 yields 2,
            // and ActualStartKey1Selected given 2 then emits that same element.
            return Microsoft.FSharp.Collections.ArrayModule.FindIndex<Da.Shared.RevisionKey>(new ActualStartKey1Matches(sortKeys), activityBeforeAfterFloatKeys);
        }
        /// <summary>
        /// Each closed generic type (each T1/T2 pair) gets its own Instance. The closure holds no
        /// fields, so one object serves every call.
        /// </summary>
        internal static readonly ActualStartKey1Index<T1, T2> Instance = new ActualStartKey1Index<T1, T2>();
    }

    /// <summary>
    /// Two-argument optimized closure. It turns a picked index into a message that sets the slot-1
    /// key for the actual-start kind.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey1Selected<T1, T2> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualStartKey1Selected() {}
        public override Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            // Reads the key straight from the array that ActualStartKey1Index searched, so an
            // index from that closure round-trips to the same key. An index outside the array
            // throws IndexOutOfRangeException. The result depends only on the index and the fixed
            // kind and slot 1.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActualStartImproperlyChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
        }
        internal static readonly ActualStartKey1Selected<T1, T2> Instance = new ActualStartKey1Selected<T1, T2>();
    }

    /// <summary>
    /// Reports the slot-1 actual-start direction as a bool, which is the form
    /// ActualStartKey1DirectionSelected takes back.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey1IsAscending<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
        [DebuggerNonUserCode]
        internal ActualStartKey1IsAscending() {}
        public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            Da.Shared.RevisionKeyDirection direction;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = sortKeys.ActualStartRevised1;
            direction = entry.Item2;
            Da.Shared.RevisionKeyDirection ascending = Da.Shared.RevisionKeyDirection.Ascending;
            // Returns true only for Ascending; Descending and any other value give false.
            return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
        }
        internal static readonly ActualStartKey1IsAscending<T1, T2> Instance = new ActualStartKey1IsAscending<T1, T2>();
    }

    /// <summary>
    /// Inverse of ActualStartKey1IsAscending: it converts a toggled bool into a direction message
    /// for the actual-start kind, slot 1.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey1DirectionSelected<T1, T2> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualStartKey1DirectionSelected() {}
        public override Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            SyntheticEventKind kind = SyntheticEventKind.ActualStartImproperlyChangedKind;
            int slot = 1;
            Da.Shared.RevisionKeyDirection direction;
            // true maps to Ascending and false to Descending, so feeding in the output of
            // IsAscending reproduces the current direction. For example, Descending yields false,
            // which maps back to Descending.
            if (isAsc) {
                direction = Da.Shared.RevisionKeyDirection.Ascending;
            } else {
                direction = Da.Shared.RevisionKeyDirection.Descending;
            }
            // Kind and slot must match those used by ActualStartKey1Selected so that key and
            // direction changes reach the same slot.
            return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
        }
        internal static readonly ActualStartKey1DirectionSelected<T1, T2> Instance = new ActualStartKey1DirectionSelected<T1, T2>();
    }
    
    /// <summary>
    /// Same predicate as ActualStartKey1Matches, except that it compares against
    /// ActualStartRevised2, the second sort slot.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey2Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Captured sort keys. Invoke reads ActualStartRevised2 from this field on each call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ActualStartKey2Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
        /// <summary>
        /// Compares only the key half of the slot-2 tuple, with structural equality; the direction
        /// is ignored.
        /// </summary>
        public override bool Invoke(Da.Shared.RevisionKey key) {
            Da.Shared.RevisionKey sortKey;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = r.ActualStartRevised2;
            sortKey = entry.Item1;
            return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Slot-2 counterpart of ActualStartKey1Index. It searches the same
    /// activityBeforeAfterFloatKeys array, so both slots offer the same choices.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey2Index<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
        [DebuggerNonUserCode]
        internal ActualStartKey2Index() {}
        public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            // Throws KeyNotFoundException if the slot-2 key is not in the array. Otherwise it
            // returns the first matching position.
            return Microsoft.FSharp.Collections.ArrayModule.FindIndex<Da.Shared.RevisionKey>(new ActualStartKey2Matches(sortKeys), activityBeforeAfterFloatKeys);
        }
        internal static readonly ActualStartKey2Index<T1, T2> Instance = new ActualStartKey2Index<T1, T2>();
    }
    
    /// <summary>
    /// Emits a slot-2 key change for the actual-start kind. The index must come from the same array
    /// that ActualStartKey2Index searches.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey2Selected<T1, T2> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualStartKey2Selected() {}
        public override Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            // Slot number 2 is what tells this message apart from the slot-1 one; the kind and the
            // array are the same.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActualStartImproperlyChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
        }
        internal static readonly ActualStartKey2Selected<T1, T2> Instance = new ActualStartKey2Selected<T1, T2>();
    }

    /// <summary>
    /// Reads the slot-2 actual-start direction and returns true only when it is Ascending.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey2IsAscending<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
        [DebuggerNonUserCode]
        internal ActualStartKey2IsAscending() {}
        public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            Da.Shared.RevisionKeyDirection direction;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = sortKeys.ActualStartRevised2;
            direction = entry.Item2;
            Da.Shared.RevisionKeyDirection ascending = Da.Shared.RevisionKeyDirection.Ascending;
            return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
        }
        internal static readonly ActualStartKey2IsAscending<T1, T2> Instance = new ActualStartKey2IsAscending<T1, T2>();
    }

    /// <summary>
    /// Maps the picker's bool back to a direction message for slot 2 of the actual-start kind,
    /// mirroring ActualStartKey2IsAscending.
    /// </summary>
    [Serializable]
    internal sealed class ActualStartKey2DirectionSelected<T1, T2> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualStartKey2DirectionSelected() {}
        public override Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            SyntheticEventKind kind = SyntheticEventKind.ActualStartImproperlyChangedKind;
            int slot = 2;
            Da.Shared.RevisionKeyDirection direction;
            // true becomes Ascending and any false becomes Descending; there is no third outcome.
            if (isAsc) {
                direction = Da.Shared.RevisionKeyDirection.Ascending;
            } else {
                direction = Da.Shared.RevisionKeyDirection.Descending;
            }
            return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
        }
        internal static readonly ActualStartKey2DirectionSelected<T1, T2> Instance = new ActualStartKey2DirectionSelected<T1, T2>();
    }

    /// <summary>
    /// Supplies the display labels for the actual-finish picker. Every row gets the same shared
    /// activityBeforeAfterFloatLabels array.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKeyLabels<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, string[]> {
        [DebuggerNonUserCode]
        internal ActualFinishKeyLabels() {}
        public override string[] Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            // Returns the static array itself rather than a copy, so a caller that writes into it
            // changes the labels seen for every row.
            return activityBeforeAfterFloatLabels;
        }
        internal static readonly ActualFinishKeyLabels<T1, T2> Instance = new ActualFinishKeyLabels<T1, T2>();
    }
    
    /// <summary>
    /// Slot-1 predicate for the actual-finish kind. It compares a candidate key with the key half
    /// of ActualFinishRevised1.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey1Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Captured sort keys. Invoke reads ActualFinishRevised1 from this field on each call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ActualFinishKey1Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
        /// <summary>
        /// Structural equality on the key alone; the slot's direction does not affect the match.
        /// </summary>
        public override bool Invoke(Da.Shared.RevisionKey key) {
            Da.Shared.RevisionKey sortKey;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = r.ActualFinishRevised1;
            sortKey = entry.Item1;
            return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    
    /// <summary>
    /// Locates the slot-1 actual-finish key in activityBeforeAfterFloatKeys, the same array the
    /// actual-start pickers use.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey1Index<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
        [DebuggerNonUserCode]
        internal ActualFinishKey1Index() {}
        public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            // Throws KeyNotFoundException when the key is absent. Otherwise it returns the
            // position that ActualFinishKey1Selected can turn back into the same key.
            return Microsoft.FSharp.Collections.ArrayModule.FindIndex<Da.Shared.RevisionKey>(new ActualFinishKey1Matches(sortKeys), activityBeforeAfterFloatKeys);
        }
        internal static readonly ActualFinishKey1Index<T1, T2> Instance = new ActualFinishKey1Index<T1, T2>();
    }
    
    /// <summary>
    /// Emits a slot-1 key change tagged ActualFinishImproperlyChangedKind, with the key read from
    /// activityBeforeAfterFloatKeys at the picked index.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey1Selected<T1, T2> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualFinishKey1Selected() {}
        public override Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            // An index outside the array's range throws IndexOutOfRangeException before any
            // message is built.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActualFinishImproperlyChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
        }
        internal static readonly ActualFinishKey1Selected<T1, T2> Instance = new ActualFinishKey1Selected<T1, T2>();
    }

    /// <summary>
    /// True only when the slot-1 actual-finish direction equals Ascending.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey1IsAscending<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
        [DebuggerNonUserCode]
        internal ActualFinishKey1IsAscending() {}
        public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            Da.Shared.RevisionKeyDirection direction;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = sortKeys.ActualFinishRevised1;
            direction = entry.Item2;
            Da.Shared.RevisionKeyDirection ascending = Da.Shared.RevisionKeyDirection.Ascending;
            return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
        }
        internal static readonly ActualFinishKey1IsAscending<T1, T2> Instance = new ActualFinishKey1IsAscending<T1, T2>();
    }

    /// <summary>
    /// Turns the picker's bool into a slot-1 direction message for the actual-finish kind.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey1DirectionSelected<T1, T2> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualFinishKey1DirectionSelected() {}
        public override Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            SyntheticEventKind kind = SyntheticEventKind.ActualFinishImproperlyChangedKind;
            int slot = 1;
            Da.Shared.RevisionKeyDirection direction;
            // true gives Ascending and false gives Descending, the inverse of
            // ActualFinishKey1IsAscending.
            if (isAsc) {
                direction = Da.Shared.RevisionKeyDirection.Ascending;
            } else {
                direction = Da.Shared.RevisionKeyDirection.Descending;
            }
            return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
        }
        internal static readonly ActualFinishKey1DirectionSelected<T1, T2> Instance = new ActualFinishKey1DirectionSelected<T1, T2>();
    }
    
    /// <summary>
    /// Slot-2 predicate for the actual-finish kind, matching against the key half of
    /// ActualFinishRevised2.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey2Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Captured sort keys. Invoke reads ActualFinishRevised2 from this field on each call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ActualFinishKey2Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
        public override bool Invoke(Da.Shared.RevisionKey key) {
            Da.Shared.RevisionKey sortKey;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = r.ActualFinishRevised2;
            sortKey = entry.Item1;
            return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    
    /// <summary>
    /// Position of the slot-2 actual-finish key in activityBeforeAfterFloatKeys, or
    /// KeyNotFoundException when it is absent.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey2Index<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
        [DebuggerNonUserCode]
        internal ActualFinishKey2Index() {}
        public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            return Microsoft.FSharp.Collections.ArrayModule.FindIndex<Da.Shared.RevisionKey>(new ActualFinishKey2Matches(sortKeys), activityBeforeAfterFloatKeys);
        }
        internal static readonly ActualFinishKey2Index<T1, T2> Instance = new ActualFinishKey2Index<T1, T2>();
    }

    /// <summary>
    /// Emits a slot-2 key change for the actual-finish kind. The index must be a valid position in
    /// activityBeforeAfterFloatKeys.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey2Selected<T1, T2> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualFinishKey2Selected() {}
        public override Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActualFinishImproperlyChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
        }
        internal static readonly ActualFinishKey2Selected<T1, T2> Instance = new ActualFinishKey2Selected<T1, T2>();
    }
    
    /// <summary>
    /// True only when the slot-2 actual-finish direction is Ascending.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey2IsAscending<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
        [DebuggerNonUserCode]
        internal ActualFinishKey2IsAscending() {}
        public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            Da.Shared.RevisionKeyDirection direction;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = sortKeys.ActualFinishRevised2;
            direction = entry.Item2;
            Da.Shared.RevisionKeyDirection ascending = Da.Shared.RevisionKeyDirection.Ascending;
            return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
        }
        internal static readonly ActualFinishKey2IsAscending<T1, T2> Instance = new ActualFinishKey2IsAscending<T1, T2>();
    }

    /// <summary>
    /// Bool-to-direction message for slot 2 of the actual-finish kind: true gives Ascending, false
    /// gives Descending.
    /// </summary>
    [Serializable]
    internal sealed class ActualFinishKey2DirectionSelected<T1, T2> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ActualFinishKey2DirectionSelected() {}
        public override Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            SyntheticEventKind kind = SyntheticEventKind.ActualFinishImproperlyChangedKind;
            int slot = 2;
            Da.Shared.RevisionKeyDirection direction;
            if (isAsc) {
                direction = Da.Shared.RevisionKeyDirection.Ascending;
            } else {
                direction = Da.Shared.RevisionKeyDirection.Descending;
            }
            return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
        }
        internal static readonly ActualFinishKey2DirectionSelected<T1, T2> Instance = new ActualFinishKey2DirectionSelected<T1, T2>();
    }

    /// <summary>
    /// Label source for the forecast-duration pickers. It returns forecastDurationChangedKeyLabels,
    /// a different array from the one the actual-start and actual-finish pickers use.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKeyLabels<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, string[]> {
        [DebuggerNonUserCode]
        internal ForecastDurationKeyLabels() {}
        public override string[] Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            // The same static array instance is returned for every row.
            return forecastDurationChangedKeyLabels;
        }
        internal static readonly ForecastDurationKeyLabels<T1, T2> Instance = new ForecastDurationKeyLabels<T1, T2>();
    }

    /// <summary>
    /// Slot-1 predicate for the forecast-duration pickers. It compares against
    /// RemainingDurationRevised1, which is the field these closures pair with
    /// ForecastDurationChangedKind.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey1Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Captured sort keys. Invoke reads RemainingDurationRevised1 from this field on each call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ForecastDurationKey1Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
        /// <summary>
        /// Only the key half of RemainingDurationRevised1 takes part; the direction is ignored.
        /// </summary>
        public override bool Invoke(Da.Shared.RevisionKey key) {
            Da.Shared.RevisionKey sortKey;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = r.RemainingDurationRevised1;
            sortKey = entry.Item1;
            return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    
    /// <summary>
    /// Finds the slot-1 remaining-duration key in forecastDurationChangedKeys, so this picker's
    /// choices come from that array rather than the actual-date one.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey1Index<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey1Index() {}
        public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            // Returns the first matching position, or throws KeyNotFoundException if the key is
            // not among forecastDurationChangedKeys.
            return Microsoft.FSharp.Collections.ArrayModule.FindIndex<Da.Shared.RevisionKey>(new ForecastDurationKey1Matches(sortKeys), forecastDurationChangedKeys);
        }
        internal static readonly ForecastDurationKey1Index<T1, T2> Instance = new ForecastDurationKey1Index<T1, T2>();
    }

    /// <summary>
    /// Emits a slot-1 key change tagged ForecastDurationChangedKind. The key is read from
    /// forecastDurationChangedKeys, the array ForecastDurationKey1Index searched.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey1Selected<T1, T2> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey1Selected() {}
        public override Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            // Both the index and the array must come from the forecast-duration set; an index
            // taken from the actual-date array could select the wrong key or run out of range.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ForecastDurationChangedKind, 1, forecastDurationChangedKeys[idx]);
        }
        internal static readonly ForecastDurationKey1Selected<T1, T2> Instance = new ForecastDurationKey1Selected<T1, T2>();
    }

    /// <summary>
    /// True only when the direction in RemainingDurationRevised1 is Ascending.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey1IsAscending<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey1IsAscending() {}
        public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            Da.Shared.RevisionKeyDirection direction;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = sortKeys.RemainingDurationRevised1;
            direction = entry.Item2;
            Da.Shared.RevisionKeyDirection ascending = Da.Shared.RevisionKeyDirection.Ascending;
            return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
        }
        internal static readonly ForecastDurationKey1IsAscending<T1, T2> Instance = new ForecastDurationKey1IsAscending<T1, T2>();
    }

    /// <summary>
    /// Bool-to-direction message for slot 1 of ForecastDurationChangedKind: true gives Ascending,
    /// false gives Descending.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey1DirectionSelected<T1, T2> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey1DirectionSelected() {}
        public override Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            SyntheticEventKind kind = SyntheticEventKind.ForecastDurationChangedKind;
            int slot = 1;
            Da.Shared.RevisionKeyDirection direction;
            if (isAsc) {
                direction = Da.Shared.RevisionKeyDirection.Ascending;
            } else {
                direction = Da.Shared.RevisionKeyDirection.Descending;
            }
            return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
        }
        internal static readonly ForecastDurationKey1DirectionSelected<T1, T2> Instance = new ForecastDurationKey1DirectionSelected<T1, T2>();
    }
    
    /// <summary>
    /// Slot-2 predicate for the forecast-duration pickers, matching against the key half of
    /// RemainingDurationRevised2.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey2Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Captured sort keys. Invoke reads RemainingDurationRevised2 from this field on each call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ForecastDurationKey2Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
        public override bool Invoke(Da.Shared.RevisionKey key) {
            Da.Shared.RevisionKey sortKey;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = r.RemainingDurationRevised2;
            sortKey = entry.Item1;
            return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    
    /// <summary>
    /// Position of the slot-2 remaining-duration key within forecastDurationChangedKeys, or
    /// KeyNotFoundException when it is missing.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey2Index<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, int> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey2Index() {}
        public override int Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            return Microsoft.FSharp.Collections.ArrayModule.FindIndex<Da.Shared.RevisionKey>(new ForecastDurationKey2Matches(sortKeys), forecastDurationChangedKeys);
        }
        internal static readonly ForecastDurationKey2Index<T1, T2> Instance = new ForecastDurationKey2Index<T1, T2>();
    }

    /// <summary>
    /// Emits a slot-2 key change for ForecastDurationChangedKind, with the key read from
    /// forecastDurationChangedKeys at the picked index.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey2Selected<T1, T2> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey2Selected() {}
        public override Msg Invoke(int idx, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ForecastDurationChangedKind, 2, forecastDurationChangedKeys[idx]);
        }
        internal static readonly ForecastDurationKey2Selected<T1, T2> Instance = new ForecastDurationKey2Selected<T1, T2>();
    }

    /// <summary>
    /// True only when the direction in RemainingDurationRevised2 is Ascending.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey2IsAscending<T1, T2> : FSharpFunc<Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, bool> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey2IsAscending() {}
        public override bool Invoke(Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> tupledArg) {
            TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
            Da.Shared.RevisionKeyDirection direction;
            (Da.Shared.RevisionKey, Da.Shared.RevisionKeyDirection) entry = sortKeys.RemainingDurationRevised2;
            direction = entry.Item2;
            Da.Shared.RevisionKeyDirection ascending = Da.Shared.RevisionKeyDirection.Ascending;
            return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
        }
        internal static readonly ForecastDurationKey2IsAscending<T1, T2> Instance = new ForecastDurationKey2IsAscending<T1, T2>();
    }

    /// <summary>
    /// Bool-to-direction message for slot 2 of ForecastDurationChangedKind, the inverse of
    /// ForecastDurationKey2IsAscending.
    /// </summary>
    [Serializable]
    internal sealed class ForecastDurationKey2DirectionSelected<T1, T2> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys>, Msg> {
        [DebuggerNonUserCode]
        internal ForecastDurationKey2DirectionSelected() {}
        public override Msg Invoke(bool isAsc, Tuple<Tuple<T1, T2>, TimelineModule.RevisionSortKeys> row) {
            SyntheticEventKind kind = SyntheticEventKind.ForecastDurationChangedKind;
            int slot = 2;
            Da.Shared.RevisionKeyDirection direction;
            if (isAsc) {
                direction = Da.Shared.RevisionKeyDirection.Ascending;
            } else {
                direction = Da.Shared.RevisionKeyDirection.Descending;
            }
            return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
        }
        internal static readonly ForecastDurationKey2DirectionSelected<T1, T2> Instance = new ForecastDurationKey2DirectionSelected<T1, T2>();
    }
    
    [Serializable]
    internal sealed partial class ActivityNameKey2Matches : FSharpFunc<Da.Shared.RevisionKey, bool> {
        /// <summary>
        /// Sort keys captured for this predicate, set once by the constructor below. It follows the
        /// same capture pattern as the other Matches closures.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;
        [DebuggerNonUserCode]
        internal ActivityNameKey2Matches(TimelineModule.RevisionSortKeys r) {
            this.r = r;
        }
    }
}
