/*
 * Models a synthetic event as a closed union of fifteen cases, each a nested subclass that stores
 * one event object and passes a fixed tag from 0 to 14 to the base constructor. New... factories
 * build the cases, and the Is... properties and Tag report which case a value is. Comparison,
 * hashing and equality check tags first, then cast both sides to the subclass for that tag and
 * compare the stored events with the events' own structural methods. Case names and numbers line
 * up with SyntheticEventKind, which SyntheticEventModule converts to. Small proxy classes give the
 * debugger a view of just the stored event.
 */
namespace Da {
    /// <summary>Syntheticly created events that aren't supplied by P6.</summary>
    [System.Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class SyntheticEvent : System.IEquatable<SyntheticEvent>, System.Collections.IStructuralEquatable, System.IComparable<SyntheticEvent>, System.IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// The case number, from 0 to 14, set only here and read by every comparison, hash and
        /// equality member before any cast. Each nested case class passes its own constant, so
        /// equal tags mean both values are the same subclass.
        /// </summary>
        internal readonly int _tag;
        /// <summary>
        /// Only the nested case classes call this. A tag that did not match the calling subclass
        /// would make the tag-driven casts in CompareTo, GetHashCode and Equals throw
        /// InvalidCastException.
        /// </summary>
        internal SyntheticEvent(int _tag) { this._tag = _tag; }

        /// <summary>
        /// Each New... factory wraps one event in its case class and returns it typed as the base.
        /// The Is... property that follows compares the tag with that case's number; for example,
        /// NewLagChanged(e).IsLagChanged is true and its Tag is 12.
        /// </summary>
        public static SyntheticEvent NewStructureChanged(StructureChangedEvent item) => new StructureChanged(item);
        public bool IsStructureChanged { get => Tag == 0; }
        public static SyntheticEvent NewStructureInverted(StructureInvertedEvent item) => new StructureInverted(item);
        public bool IsStructureInverted { get => Tag == 1; }
        public static SyntheticEvent NewCalendarEdited(CalendarEditedEvent item) => new CalendarEdited(item);
        public bool IsCalendarEdited { get => Tag == 2; }
        /// <summary>
        /// The calendar reassignment case takes an ActivityCalendarReassignedEvent. The factory is
        /// named after the case, not the event type.
        /// </summary>
        public static SyntheticEvent NewCalendarReassigned(ActivityCalendarReassignedEvent item) => new CalendarReassigned(item);
        public bool IsCalendarReassigned { get => Tag == 3; }
        public static SyntheticEvent NewActivityTypeChanged(ActivityTypeChangedEvent item) => new ActivityTypeChanged(item);
        public bool IsActivityTypeChanged { get => Tag == 4; }
        public static SyntheticEvent NewConstraintChanged(ConstraintChangedEvent item) => new ConstraintChanged(item);
        public bool IsConstraintChanged { get => Tag == 5; }
        public static SyntheticEvent NewActualStartImproperlyChanged(ActualStartImproperlyChangedEvent item) => new ActualStartImproperlyChanged(item);
        public bool IsActualStartImproperlyChanged { get => Tag == 6; }
        public static SyntheticEvent NewActualFinishImproperlyChanged(ActualFinishImproperlyChangedEvent item) => new ActualFinishImproperlyChanged(item);
        public bool IsActualFinishImproperlyChanged { get => Tag == 7; }
        public static SyntheticEvent NewForecastDurationChanged(ForecastDurationChangedEvent item) => new ForecastDurationChanged(item);
        public bool IsForecastDurationChanged { get => Tag == 8; }
        public static SyntheticEvent NewSuspendResumeChanged(SuspendResumeChangedEvent item) => new SuspendResumeChanged(item);
        public bool IsSuspendResumeChanged { get => Tag == 9; }
        public static SyntheticEvent NewActivityWbsNodeChanged(ActivityWbsNodeChangedEvent item) => new ActivityWbsNodeChanged(item);
        public bool IsActivityWbsNodeChanged { get => Tag == 10; }
        public static SyntheticEvent NewActivityNameChanged(ActivityNameChangedEvent item) => new ActivityNameChanged(item);
        public bool IsActivityNameChanged { get => Tag == 11; }
        public static SyntheticEvent NewLagChanged(LagChangedEvent item) => new LagChanged(item);
        public bool IsLagChanged { get => Tag == 12; }
        /// <summary>
        /// The two WBS node cases, tags 13 and 14, come last. CompareTo therefore sorts them after
        /// every structure, calendar, activity and lag case.
        /// </summary>
        public static SyntheticEvent NewWbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) => new WbsNodeAddedOrRemoved(item);
        public bool IsWbsNodeAddedOrRemoved { get => Tag == 13; }
        public static SyntheticEvent NewWbsNodeNameChanged(WbsNodeNameChangedEvent item) => new WbsNodeNameChanged(item);
        public bool IsWbsNodeNameChanged { get => Tag == 14; }
        /// <summary>
        /// Read by the Is... properties and by SyntheticEventModule.getKind. It returns _tag
        /// unchanged.
        /// </summary>
        public int Tag { get => _tag; }
        /// <summary>
        /// Named case numbers used by SyntheticEventModule. The case classes, Is... properties and
        /// comparison branches use literal numbers, not these constants. Changing a value here
        /// without changing those literals would make Tags disagree with the tags that values
        /// actually carry.
        /// </summary>
        public static class Tags {
            public const int StructureChanged = 0;
            public const int StructureInverted = 1;
            public const int CalendarEdited = 2;
            public const int CalendarReassigned = 3;
            public const int ActivityTypeChanged = 4;
            public const int ConstraintChanged = 5;
            public const int ActualStartImproperlyChanged = 6;
            public const int ActualFinishImproperlyChanged = 7;
            public const int ForecastDurationChanged = 8;
            public const int SuspendResumeChanged = 9;
            public const int ActivityWbsNodeChanged = 10;
            public const int ActivityNameChanged = 11;
            public const int LagChanged = 12;
            public const int WbsNodeAddedOrRemoved = 13;
            public const int WbsNodeNameChanged = 14;
        }
        /// <summary>
        /// Supplies the text for the DebuggerDisplay attributes on the union and on every case
        /// class. It formats with the "%+0.8A" pattern of the F# core printf functions and builds a
        /// new formatter on each call.
        /// </summary>
        internal object __DebugDisplay() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<SyntheticEvent, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        /// <summary>
        /// Uses the plain "%+A" structured format rather than the debugger's "%+0.8A" pattern, so
        /// logged text can differ from what the debugger shows.
        /// </summary>
        public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<SyntheticEvent, string>, Microsoft.FSharp.Core.Unit, string, string, SyntheticEvent>("%+A")).Invoke(this);
        /// <summary>
        /// Orders values first by case number and then by stored event. A null argument returns 1,
        /// so null sorts first. Different tags return their difference: ConstraintChanged (5)
        /// against StructureInverted (1) gives 4. Equal tags cast both sides to the subclass for
        /// that tag and return the event's own CompareTo result, with
        /// LanguagePrimitives.GenericComparer as the comparer.
        /// </summary>
        public int CompareTo(SyntheticEvent obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag = _tag;
                    int otherTag = obj._tag;
                    // From here both values are the same case class, so each branch casts this and
                    // obj directly. The chain tests tags in ascending order, and tag 14 is handled
                    // by the final else.
                    if (thisTag == otherTag)
                    {
                        // A case added to the union needs its own branch before the final else.
                        // Otherwise it would reach the else, be cast to WbsNodeNameChanged and
                        // throw InvalidCastException.
                        if (Tag == 0)
                        {
                            // Direct casts, not "as", because the matching tags have already fixed
                            // the class of both sides.
                            var self = (StructureChanged)this;
                            var other = (StructureChanged)obj;
                            // The typed overload receives no comparer, so each branch fetches the
                            // F# generic comparer and passes it to the event's structural
                            // CompareTo.
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            StructureChangedEvent selfItem = self.item;
                            StructureChangedEvent otherItem = other.item;
                            // The event's result is returned unchanged, so its sign and any
                            // exception it raises pass straight to the caller.
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 1)
                        {
                            var self = (StructureInverted)this;
                            var other = (StructureInverted)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            StructureInvertedEvent selfItem = self.item;
                            StructureInvertedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 2)
                        {
                            var self = (CalendarEdited)this;
                            var other = (CalendarEdited)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            CalendarEditedEvent selfItem = self.item;
                            CalendarEditedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 3)
                        {
                            var self = (CalendarReassigned)this;
                            var other = (CalendarReassigned)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ActivityCalendarReassignedEvent selfItem = self.item;
                            ActivityCalendarReassignedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 4)
                        {
                            var self = (ActivityTypeChanged)this;
                            var other = (ActivityTypeChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ActivityTypeChangedEvent selfItem = self.item;
                            ActivityTypeChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 5)
                        {
                            var self = (ConstraintChanged)this;
                            var other = (ConstraintChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ConstraintChangedEvent selfItem = self.item;
                            ConstraintChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 6)
                        {
                            var self = (ActualStartImproperlyChanged)this;
                            var other = (ActualStartImproperlyChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ActualStartImproperlyChangedEvent selfItem = self.item;
                            ActualStartImproperlyChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 7)
                        {
                            var self = (ActualFinishImproperlyChanged)this;
                            var other = (ActualFinishImproperlyChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ActualFinishImproperlyChangedEvent selfItem = self.item;
                            ActualFinishImproperlyChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 8)
                        {
                            var self = (ForecastDurationChanged)this;
                            var other = (ForecastDurationChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ForecastDurationChangedEvent selfItem = self.item;
                            ForecastDurationChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 9)
                        {
                            var self = (SuspendResumeChanged)this;
                            var other = (SuspendResumeChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            SuspendResumeChangedEvent selfItem = self.item;
                            SuspendResumeChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 10)
                        {
                            var self = (ActivityWbsNodeChanged)this;
                            var other = (ActivityWbsNodeChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ActivityWbsNodeChangedEvent selfItem = self.item;
                            ActivityWbsNodeChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 11)
                        {
                            var self = (ActivityNameChanged)this;
                            var other = (ActivityNameChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            ActivityNameChangedEvent selfItem = self.item;
                            ActivityNameChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 12)
                        {
                            var self = (LagChanged)this;
                            var other = (LagChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            LagChangedEvent selfItem = self.item;
                            LagChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        if (Tag == 13)
                        {
                            var self = (WbsNodeAddedOrRemoved)this;
                            var other = (WbsNodeAddedOrRemoved)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            WbsNodeAddedOrRemovedEvent selfItem = self.item;
                            WbsNodeAddedOrRemovedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                        else
                        {
                            // Reached for tag 14 through else rather than an explicit test. Any
                            // value that gets here is cast to WbsNodeNameChanged.
                            var self = (WbsNodeNameChanged)this;
                            var other = (WbsNodeNameChanged)obj;
                            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            WbsNodeNameChangedEvent selfItem = self.item;
                            WbsNodeNameChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comparer);
                        }
                    }
                    // Different cases are ordered by tag difference; for example,
                    // WbsNodeNameChanged (14) against StructureChanged (0) returns 14. With tags
                    // limited to 0 to 14, the result lies between -14 and 14.
                    return thisTag - otherTag;
                }
                return 1;
            }
            if (obj == null) return 0; else return -1;
        }
        /// <summary>
        /// Non-generic IComparable entry. The cast throws InvalidCastException for an object of
        /// another type, while null reaches the typed overload and gives 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SyntheticEvent)obj);
        /// <summary>
        /// IStructuralComparable entry. It uses the same algorithm as the typed overload, but
        /// passes the caller's comparer down to the stored events, so nested comparisons follow the
        /// caller's rules instead of F# generic comparison.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            // The cast happens before the null check. An argument of another type throws
            // InvalidCastException, while null casts to null and produces 1 below.
            var that = (SyntheticEvent)obj;
            if (this != null) {
                if ((SyntheticEvent)obj != null) {
                    int thisTag = _tag;
                    int otherTag = that._tag;
                    if (thisTag == otherTag)
                    {
                        // Each branch matches the typed overload except that comp replaces the
                        // generic comparer, and tag 14 again falls to the final else.
                        if (Tag == 0)
                        {
                            var self = (StructureChanged)this;
                            var other = (StructureChanged)that;
                            StructureChangedEvent selfItem = self.item;
                            StructureChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 1)
                        {
                            var self = (StructureInverted)this;
                            var other = (StructureInverted)that;
                            StructureInvertedEvent selfItem = self.item;
                            StructureInvertedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 2)
                        {
                            var self = (CalendarEdited)this;
                            var other = (CalendarEdited)that;
                            CalendarEditedEvent selfItem = self.item;
                            CalendarEditedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 3)
                        {
                            var self = (CalendarReassigned)this;
                            var other = (CalendarReassigned)that;
                            ActivityCalendarReassignedEvent selfItem = self.item;
                            ActivityCalendarReassignedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 4)
                        {
                            var self = (ActivityTypeChanged)this;
                            var other = (ActivityTypeChanged)that;
                            ActivityTypeChangedEvent selfItem = self.item;
                            ActivityTypeChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 5)
                        {
                            var self = (ConstraintChanged)this;
                            var other = (ConstraintChanged)that;
                            ConstraintChangedEvent selfItem = self.item;
                            ConstraintChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 6)
                        {
                            var self = (ActualStartImproperlyChanged)this;
                            var other = (ActualStartImproperlyChanged)that;
                            ActualStartImproperlyChangedEvent selfItem = self.item;
                            ActualStartImproperlyChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 7)
                        {
                            var self = (ActualFinishImproperlyChanged)this;
                            var other = (ActualFinishImproperlyChanged)that;
                            ActualFinishImproperlyChangedEvent selfItem = self.item;
                            ActualFinishImproperlyChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 8)
                        {
                            var self = (ForecastDurationChanged)this;
                            var other = (ForecastDurationChanged)that;
                            ForecastDurationChangedEvent selfItem = self.item;
                            ForecastDurationChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 9)
                        {
                            var self = (SuspendResumeChanged)this;
                            var other = (SuspendResumeChanged)that;
                            SuspendResumeChangedEvent selfItem = self.item;
                            SuspendResumeChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 10)
                        {
                            var self = (ActivityWbsNodeChanged)this;
                            var other = (ActivityWbsNodeChanged)that;
                            ActivityWbsNodeChangedEvent selfItem = self.item;
                            ActivityWbsNodeChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 11)
                        {
                            var self = (ActivityNameChanged)this;
                            var other = (ActivityNameChanged)that;
                            ActivityNameChangedEvent selfItem = self.item;
                            ActivityNameChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 12)
                        {
                            var self = (LagChanged)this;
                            var other = (LagChanged)that;
                            LagChangedEvent selfItem = self.item;
                            LagChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        if (Tag == 13)
                        {
                            var self = (WbsNodeAddedOrRemoved)this;
                            var other = (WbsNodeAddedOrRemoved)that;
                            WbsNodeAddedOrRemovedEvent selfItem = self.item;
                            WbsNodeAddedOrRemovedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                        else
                        {
                            var self = (WbsNodeNameChanged)this;
                            var other = (WbsNodeNameChanged)that;
                            WbsNodeNameChangedEvent selfItem = self.item;
                            WbsNodeNameChangedEvent otherItem = other.item;
                            return selfItem.CompareTo(otherItem, comp);
                        }
                    }
                    // Tag difference, as in the typed overload. comp plays no part when the cases
                    // differ.
                    return thisTag - otherTag;
                }
                return 1;
            }
            if ((SyntheticEvent)obj == null) return 0; else return -1;
        }
        /// <summary>
        /// Hashes the stored event with the caller's comparer and mixes in the tag. Each branch
        /// loads the tag into hash, then replaces hash with a fixed constant plus the event hash
        /// plus (tag &lt;&lt; 6) + (tag &gt;&gt; 2). Equal payloads stored under different cases
        /// therefore usually hash apart.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                {
                    int hash = 0;
                    // The branches run in tag order. A case added without its own branch would
                    // land in the final else and fail its cast to WbsNodeNameChanged.
                    if (Tag == 0)
                    {
                        var self = (StructureChanged)this;
                        // Tag 0 leaves hash at zero, so its term is (0 << 6) + (0 >> 2) = 0 and
                        // the result is just the constant plus the event hash.
                        hash = 0;
                        // These additions wrap on overflow in the default unchecked context
                        // instead of throwing, so a large event hash still gives a valid int.
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 1)
                    {
                        var self = (StructureInverted)this;
                        // Tag 1 gives (1 << 6) + (1 >> 2) = 64 + 0 = 64. The right shift adds
                        // nothing until the tag reaches 4.
                        hash = 1;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 2)
                    {
                        var self = (CalendarEdited)this;
                        // Tag 2 adds 128 and tag 3 adds 192. The left shift puts consecutive tags
                        // 64 apart before the small right-shift term.
                        hash = 2;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 3)
                    {
                        var self = (CalendarReassigned)this;
                        hash = 3;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 4)
                    {
                        var self = (ActivityTypeChanged)this;
                        // Tag 4 is the first where the right shift contributes: 256 + 1 = 257.
                        // Tags 5 to 7 give 321, 385 and 449.
                        hash = 4;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 5)
                    {
                        var self = (ConstraintChanged)this;
                        hash = 5;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 6)
                    {
                        var self = (ActualStartImproperlyChanged)this;
                        hash = 6;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 7)
                    {
                        var self = (ActualFinishImproperlyChanged)this;
                        hash = 7;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 8)
                    {
                        var self = (ForecastDurationChanged)this;
                        // Tag 8 gives 512 + 2 = 514, and tags 9 to 11 give 578, 642 and 706.
                        hash = 8;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 9)
                    {
                        var self = (SuspendResumeChanged)this;
                        hash = 9;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 10)
                    {
                        var self = (ActivityWbsNodeChanged)this;
                        hash = 10;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 11)
                    {
                        var self = (ActivityNameChanged)this;
                        hash = 11;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 12)
                    {
                        var self = (LagChanged)this;
                        // Tag 12 gives 768 + 3 = 771. The WBS branches below give 835 for tag 13
                        // and 899 for tag 14.
                        hash = 12;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    if (Tag == 13)
                    {
                        var self = (WbsNodeAddedOrRemoved)this;
                        hash = 13;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    else
                    {
                        var self = (WbsNodeNameChanged)this;
                        // The else branch sets 14 as a literal rather than reading the tag, so any
                        // value reaching it is hashed as tag 14.
                        hash = 14;
                        hash = -1640531527 + (self.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Sealed, so no case class can override hashing apart from the sealed Equals(object). It
        /// passes the F# generic equality comparer to the comparer overload.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// IStructuralEquatable equality. A null argument, an object of another type or a different
        /// tag gives false. Equal tags compare the stored events with the caller's comparer.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                // A pattern test rather than a cast, so unlike CompareTo(object, comp), an
                // argument of another type returns false instead of throwing.
                if (obj is SyntheticEvent that) {
                    int thisTag = _tag;
                    int otherTag = that._tag;
                    if (thisTag == otherTag)
                    {
                        // The branch chain has the same shape as in CompareTo, including the final
                        // else for tag 14.
                        if (Tag == 0)
                        {
                            var self = (StructureChanged)this;
                            var other = (StructureChanged)that;
                            StructureChangedEvent selfItem = self.item;
                            StructureChangedEvent otherItem = other.item;
                            // The comparer goes to the event's own structural Equals, so nested
                            // fields are compared under the caller's rules.
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 1)
                        {
                            var self = (StructureInverted)this;
                            var other = (StructureInverted)that;
                            StructureInvertedEvent selfItem = self.item;
                            StructureInvertedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 2)
                        {
                            var self = (CalendarEdited)this;
                            var other = (CalendarEdited)that;
                            CalendarEditedEvent selfItem = self.item;
                            CalendarEditedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 3)
                        {
                            var self = (CalendarReassigned)this;
                            var other = (CalendarReassigned)that;
                            ActivityCalendarReassignedEvent selfItem = self.item;
                            ActivityCalendarReassignedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 4)
                        {
                            var self = (ActivityTypeChanged)this;
                            var other = (ActivityTypeChanged)that;
                            ActivityTypeChangedEvent selfItem = self.item;
                            ActivityTypeChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 5)
                        {
                            var self = (ConstraintChanged)this;
                            var other = (ConstraintChanged)that;
                            ConstraintChangedEvent selfItem = self.item;
                            ConstraintChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 6)
                        {
                            var self = (ActualStartImproperlyChanged)this;
                            var other = (ActualStartImproperlyChanged)that;
                            ActualStartImproperlyChangedEvent selfItem = self.item;
                            ActualStartImproperlyChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 7)
                        {
                            var self = (ActualFinishImproperlyChanged)this;
                            var other = (ActualFinishImproperlyChanged)that;
                            ActualFinishImproperlyChangedEvent selfItem = self.item;
                            ActualFinishImproperlyChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 8)
                        {
                            var self = (ForecastDurationChanged)this;
                            var other = (ForecastDurationChanged)that;
                            ForecastDurationChangedEvent selfItem = self.item;
                            ForecastDurationChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 9)
                        {
                            var self = (SuspendResumeChanged)this;
                            var other = (SuspendResumeChanged)that;
                            SuspendResumeChangedEvent selfItem = self.item;
                            SuspendResumeChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 10)
                        {
                            var self = (ActivityWbsNodeChanged)this;
                            var other = (ActivityWbsNodeChanged)that;
                            ActivityWbsNodeChangedEvent selfItem = self.item;
                            ActivityWbsNodeChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 11)
                        {
                            var self = (ActivityNameChanged)this;
                            var other = (ActivityNameChanged)that;
                            ActivityNameChangedEvent selfItem = self.item;
                            ActivityNameChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 12)
                        {
                            var self = (LagChanged)this;
                            var other = (LagChanged)that;
                            LagChangedEvent selfItem = self.item;
                            LagChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        if (Tag == 13)
                        {
                            var self = (WbsNodeAddedOrRemoved)this;
                            var other = (WbsNodeAddedOrRemoved)that;
                            WbsNodeAddedOrRemovedEvent selfItem = self.item;
                            WbsNodeAddedOrRemovedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                        else
                        {
                            var self = (WbsNodeNameChanged)this;
                            var other = (WbsNodeNameChanged)that;
                            WbsNodeNameChangedEvent selfItem = self.item;
                            WbsNodeNameChangedEvent otherItem = other.item;
                            return selfItem.Equals(otherItem, comp);
                        }
                    }
                    // Same base type but a different case, so the values are unequal without
                    // looking at the events.
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Typed equality, also used by Equals(object). It checks null and tag like the comparer
        /// overload, then compares the stored events with their own Equals, which takes no
        /// comparer.
        /// </summary>
        public bool Equals(SyntheticEvent obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag = _tag;
                    int otherTag = obj._tag;
                    if (thisTag == otherTag)
                    {
                        // The branches follow the same ascending tag order as the other members,
                        // and tag 14 again falls to the else.
                        if (Tag == 0)
                        {
                            var self = (StructureChanged)this;
                            var other = (StructureChanged)obj;
                            // Both sides were cast by tag, so the event types match and the
                            // event's Equals decides. The branches below differ only in the class
                            // they cast to.
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 1)
                        {
                            var self = (StructureInverted)this;
                            var other = (StructureInverted)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 2)
                        {
                            var self = (CalendarEdited)this;
                            var other = (CalendarEdited)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 3)
                        {
                            var self = (CalendarReassigned)this;
                            var other = (CalendarReassigned)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 4)
                        {
                            var self = (ActivityTypeChanged)this;
                            var other = (ActivityTypeChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 5)
                        {
                            var self = (ConstraintChanged)this;
                            var other = (ConstraintChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 6)
                        {
                            var self = (ActualStartImproperlyChanged)this;
                            var other = (ActualStartImproperlyChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 7)
                        {
                            var self = (ActualFinishImproperlyChanged)this;
                            var other = (ActualFinishImproperlyChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 8)
                        {
                            var self = (ForecastDurationChanged)this;
                            var other = (ForecastDurationChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 9)
                        {
                            var self = (SuspendResumeChanged)this;
                            var other = (SuspendResumeChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 10)
                        {
                            var self = (ActivityWbsNodeChanged)this;
                            var other = (ActivityWbsNodeChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 11)
                        {
                            var self = (ActivityNameChanged)this;
                            var other = (ActivityNameChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 12)
                        {
                            var self = (LagChanged)this;
                            var other = (LagChanged)obj;
                            return self.item.Equals(other.item);
                        }
                        if (Tag == 13)
                        {
                            var self = (WbsNodeAddedOrRemoved)this;
                            var other = (WbsNodeAddedOrRemoved)obj;
                            return self.item.Equals(other.item);
                        }
                        else
                        {
                            var self = (WbsNodeNameChanged)this;
                            var other = (WbsNodeNameChanged)obj;
                            return self.item.Equals(other.item);
                        }

                    }
                    // Different tags give false before any cast is made.
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Sealed override. null and objects of other types give false, and any SyntheticEvent goes
        /// to the typed Equals. Two StructureChanged values wrapping equal events are equal, while
        /// a StructureChanged and a StructureInverted never are.
        /// </summary>
        public sealed override bool Equals(object obj) {
            if (obj is SyntheticEvent that) {
                return Equals(that);
            }
            return false;
        }

        /// <summary>
        /// The case classes share one shape: serializable like the base, shown in the debugger
        /// through the base's __DebugDisplay text, and expanded through a proxy that exposes only
        /// Item. Their constructors are internal, so values come from the New... factories.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(StructureChangedProxy))]
        public class StructureChanged : SyntheticEvent {
            /// <summary>
            /// The stored event, assigned once. The base-class members read this field directly,
            /// and Item returns it.
            /// </summary>
            internal readonly StructureChangedEvent item;
            /// <summary>
            /// Passes 0, which matches Tags.StructureChanged and the first branch of every chain in
            /// the base class.
            /// </summary>
            internal StructureChanged(StructureChangedEvent item) : base(0) { this.item = item; }
            public StructureChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 1. Its annotated counterpart is the one case for which
        /// AnnotatedSyntheticEventModule.haveSameKindAndTarget compares no identifier.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(StructureInvertedProxy))]
        public class StructureInverted : SyntheticEvent {
            internal readonly StructureInvertedEvent item;
            internal StructureInverted(StructureInvertedEvent item) : base(1) { this.item = item; }
            public StructureInvertedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 2. The annotated union stores this event type inside an EventWithActivityCount
        /// rather than a FloatChange.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(CalendarEditedProxy))]
        public class CalendarEdited : SyntheticEvent {
            internal readonly CalendarEditedEvent item;
            internal CalendarEdited(CalendarEditedEvent item) : base(2) { this.item = item; }
            public CalendarEditedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 3. This is the only case whose stored type is not its own name plus Event, because
        /// it holds an ActivityCalendarReassignedEvent.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(CalendarReassignedProxy))]
        public class CalendarReassigned : SyntheticEvent {
            internal readonly ActivityCalendarReassignedEvent item;
            internal CalendarReassigned(ActivityCalendarReassignedEvent item) : base(3) { this.item = item; }
            public ActivityCalendarReassignedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 4. SyntheticEventModule maps it to ActivityTypeChangedKind, and the annotated
        /// counterpart is matched by the event's actId.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ActivityTypeChangedProxy))]
        public class ActivityTypeChanged : SyntheticEvent {
            internal readonly ActivityTypeChangedEvent item;
            internal ActivityTypeChanged(ActivityTypeChangedEvent item) : base(4) { this.item = item; }
            public ActivityTypeChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 5. It maps to ConstraintChangedKind and then to RevisionKind.constraintChanged.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ConstraintChangedProxy))]
        public class ConstraintChanged : SyntheticEvent {
            internal readonly ConstraintChangedEvent item;
            internal ConstraintChanged(ConstraintChangedEvent item) : base(5) { this.item = item; }
            public ConstraintChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 6, mapped to ActualStartImproperlyChangedKind. The annotated counterpart uses the
        /// event's actId as its target key.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ActualStartImproperlyChangedProxy))]
        public class ActualStartImproperlyChanged : SyntheticEvent {
            internal readonly ActualStartImproperlyChangedEvent item;
            internal ActualStartImproperlyChanged(ActualStartImproperlyChangedEvent item) : base(6) { this.item = item; }
            public ActualStartImproperlyChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 7, mapped to ActualFinishImproperlyChangedKind. It sorts directly after the actual
        /// start case.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ActualFinishImproperlyChangedProxy))]
        public class ActualFinishImproperlyChanged : SyntheticEvent {
            internal readonly ActualFinishImproperlyChangedEvent item;
            internal ActualFinishImproperlyChanged(ActualFinishImproperlyChangedEvent item) : base(7) { this.item = item; }
            public ActualFinishImproperlyChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 8. The annotated counterpart wraps the same event type in DurationOrNameFloatChange,
        /// as does the activity name case, tag 11.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ForecastDurationChangedProxy))]
        public class ForecastDurationChanged : SyntheticEvent {
            internal readonly ForecastDurationChangedEvent item;
            internal ForecastDurationChanged(ForecastDurationChangedEvent item) : base(8) { this.item = item; }
            public ForecastDurationChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 9, mapped to SuspendResumeChangedKind and to RevisionKind.suspendResumeChanged.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(SuspendResumeChangedProxy))]
        public class SuspendResumeChanged : SyntheticEvent {
            internal readonly SuspendResumeChangedEvent item;
            internal SuspendResumeChanged(SuspendResumeChangedEvent item) : base(9) { this.item = item; }
            public SuspendResumeChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 10. This case moves an activity's WBS node, but the annotated counterpart is keyed
        /// by the activity's actId, not by a WBS node id.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ActivityWbsNodeChangedProxy))]
        public class ActivityWbsNodeChanged : SyntheticEvent {
            internal readonly ActivityWbsNodeChangedEvent item;
            internal ActivityWbsNodeChanged(ActivityWbsNodeChangedEvent item) : base(10) { this.item = item; }
            public ActivityWbsNodeChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 11, mapped to ActivityNameChangedKind. The annotated counterpart is keyed by actId.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ActivityNameChangedProxy))]
        public class ActivityNameChanged : SyntheticEvent {
            internal readonly ActivityNameChangedEvent item;
            internal ActivityNameChanged(ActivityNameChangedEvent item) : base(11) { this.item = item; }
            public ActivityNameChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 12. The annotated counterpart's target for haveSameKindAndTarget is the event's
        /// relId rather than an activity id.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(LagChangedProxy))]
        public class LagChanged : SyntheticEvent {
            internal readonly LagChangedEvent item;
            internal LagChanged(LagChangedEvent item) : base(12) { this.item = item; }
            public LagChangedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 13. The annotated union stores this event type directly, without a wrapper.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(WbsNodeAddedOrRemovedProxy))]
        public class WbsNodeAddedOrRemoved : SyntheticEvent {
            internal readonly WbsNodeAddedOrRemovedEvent item;
            internal WbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) : base(13) { this.item = item; }
            public WbsNodeAddedOrRemovedEvent Item { get => item; }
        }

        /// <summary>
        /// Tag 14, the last case. Every comparison, hash and equality chain reaches it through its
        /// final else.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(WbsNodeNameChangedProxy))]
        public class WbsNodeNameChanged : SyntheticEvent {
            internal readonly WbsNodeNameChangedEvent item;
            internal WbsNodeNameChanged(WbsNodeNameChangedEvent item) : base(14) { this.item = item; }
            public WbsNodeNameChangedEvent Item { get => item; }
        }
        /// <summary>
        /// Debugger type proxy. When a case value is expanded, the debugger shows this object's
        /// Item instead of the case class's own members. It holds a reference to the inspected
        /// value and reads that value's internal field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class StructureChangedProxy {
            /// <summary>
            /// The inspected case value, supplied by the debugger through the public constructor.
            /// </summary>
            internal SyntheticEvent.StructureChanged _obj;
            public StructureChangedProxy(SyntheticEvent.StructureChanged obj) { _obj = obj; }
            /// <summary>
            /// Reads the internal field rather than the case's public Item, so the proxy and Item
            /// show the same stored reference.
            /// </summary>
            public StructureChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class StructureInvertedProxy {
            internal SyntheticEvent.StructureInverted _obj;
            public StructureInvertedProxy(SyntheticEvent.StructureInverted obj) { _obj = obj; }
            public StructureInvertedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class CalendarEditedProxy {
            internal SyntheticEvent.CalendarEdited _obj;
            public CalendarEditedProxy(SyntheticEvent.CalendarEdited obj) { _obj = obj; }
            public CalendarEditedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class CalendarReassignedProxy {
            internal SyntheticEvent.CalendarReassigned _obj;
            public CalendarReassignedProxy(SyntheticEvent.CalendarReassigned obj) { _obj = obj; }
            public ActivityCalendarReassignedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ActivityTypeChangedProxy {
            internal SyntheticEvent.ActivityTypeChanged _obj;
            public ActivityTypeChangedProxy(SyntheticEvent.ActivityTypeChanged obj) { _obj = obj; }
            public ActivityTypeChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ConstraintChangedProxy {
            internal SyntheticEvent.ConstraintChanged _obj;
            public ConstraintChangedProxy(SyntheticEvent.ConstraintChanged obj) { _obj = obj; }
            public ConstraintChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ActualStartImproperlyChangedProxy {
            internal SyntheticEvent.ActualStartImproperlyChanged _obj;
            public ActualStartImproperlyChangedProxy(SyntheticEvent.ActualStartImproperlyChanged obj) { _obj = obj; }
            public ActualStartImproperlyChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ActualFinishImproperlyChangedProxy {
            internal SyntheticEvent.ActualFinishImproperlyChanged _obj;
            public ActualFinishImproperlyChangedProxy(SyntheticEvent.ActualFinishImproperlyChanged obj) { _obj = obj; }
            public ActualFinishImproperlyChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ForecastDurationChangedProxy {
            internal SyntheticEvent.ForecastDurationChanged _obj;
            public ForecastDurationChangedProxy(SyntheticEvent.ForecastDurationChanged obj) { _obj = obj; }
            public ForecastDurationChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class SuspendResumeChangedProxy {
            internal SyntheticEvent.SuspendResumeChanged _obj;
            public SuspendResumeChangedProxy(SyntheticEvent.SuspendResumeChanged obj) { _obj = obj; }
            public SuspendResumeChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ActivityWbsNodeChangedProxy {
            internal SyntheticEvent.ActivityWbsNodeChanged _obj;
            public ActivityWbsNodeChangedProxy(SyntheticEvent.ActivityWbsNodeChanged obj) { _obj = obj; }
            public ActivityWbsNodeChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class ActivityNameChangedProxy {
            internal SyntheticEvent.ActivityNameChanged _obj;
            public ActivityNameChangedProxy(SyntheticEvent.ActivityNameChanged obj) { _obj = obj; }
            public ActivityNameChangedEvent Item { get => _obj.item; }
        }
        /// <summary>
        /// Like every proxy here, it only exposes the stored event. The comparison and equality
        /// members do not use it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class LagChangedProxy {
            internal SyntheticEvent.LagChanged _obj;
            public LagChangedProxy(SyntheticEvent.LagChanged obj) { _obj = obj; }
            public LagChangedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class WbsNodeAddedOrRemovedProxy {
            internal SyntheticEvent.WbsNodeAddedOrRemoved _obj;
            public WbsNodeAddedOrRemovedProxy(SyntheticEvent.WbsNodeAddedOrRemoved obj) { _obj = obj; }
            public WbsNodeAddedOrRemovedEvent Item { get => _obj.item; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal class WbsNodeNameChangedProxy {
            internal SyntheticEvent.WbsNodeNameChanged _obj;
            public WbsNodeNameChangedProxy(SyntheticEvent.WbsNodeNameChanged obj) { _obj = obj; }
            public WbsNodeNameChangedEvent Item { get => _obj.item; }
        }
    }
}
