/*
 * Defines the closed option sets of the views as FsUnion subclasses. Each has a private
 * constructor, a Tags class of int constants and one static property per case. Because
 * construction is private, each nullary case exists only as its singleton, so reference equality
 * and FsUnion's tag check agree. FsUnion orders and hashes cases by Tag, so the constant values
 * fix sort order and hash codes. RevisionKey alone adds cases that carry a string.
 */
namespace Da.Shared;

/// <summary>The main view shown.</summary>
public sealed class Screen : FsUnion<Screen>
{
    /// <summary>
    /// Private, so Screen values exist only as the four properties below.
    /// </summary>
    Screen(int tag, string name) : base(tag, name) { }
    /// <summary>
    /// Tag values follow declaration order, so CompareTo sorts Timeline, Report, Network, then
    /// Gantt. Each nullary case hashes to its tag, e.g. Gantt to 3.
    /// </summary>
    public static class Tags { public const int Timeline = 0, Report = 1, Network = 2, Gantt = 3; }
    public static Screen Timeline { get; } = new(Tags.Timeline, nameof(Timeline));
    public static Screen Report { get; } = new(Tags.Report, nameof(Report));
    public static Screen Network { get; } = new(Tags.Network, nameof(Network));
    public static Screen Gantt { get; } = new(Tags.Gantt, nameof(Gantt));
}

/// <summary>Labels drawn on the network-diagram vertices; array order is the combo-box order.</summary>
public sealed class LabelsMode : FsUnion<LabelsMode>
{
    LabelsMode(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int NoLabel = 0, Ids = 1, IdsAndNames = 2; }
    public static LabelsMode NoLabel { get; } = new(Tags.NoLabel, nameof(NoLabel));
    public static LabelsMode Ids { get; } = new(Tags.Ids, nameof(Ids));
    public static LabelsMode IdsAndNames { get; } = new(Tags.IdsAndNames, nameof(IdsAndNames));
    /// <summary>
    /// These tests use the tag rather than the type, since all cases share one class.
    /// </summary>
    public bool IsNoLabel => Tag == Tags.NoLabel;
    public bool IsIds => Tag == Tags.Ids;
    public bool IsIdsAndNames => Tag == Tags.IdsAndNames;
}

/// <summary>How network vertices are coloured. The tags matter: callers switch on 1 = WBS ... 5 = finish date.</summary>
public sealed class ColorsMode : FsUnion<ColorsMode>
{
    ColorsMode(int tag, string name) : base(tag, name) { }
    public static class Tags
    {
        public const int NoColors = 0, WbsColors = 1, CalendarColors = 2, ConstraintColors = 3, StartDateColors = 4, FinishDateColors = 5;
    }
    /// <summary>
    /// ToString of a nullary case prints just its name, e.g. "WbsColors", since its Fields is null.
    /// </summary>
    public static ColorsMode NoColors { get; } = new(Tags.NoColors, nameof(NoColors));
    public static ColorsMode WbsColors { get; } = new(Tags.WbsColors, nameof(WbsColors));
    public static ColorsMode CalendarColors { get; } = new(Tags.CalendarColors, nameof(CalendarColors));
    public static ColorsMode ConstraintColors { get; } = new(Tags.ConstraintColors, nameof(ConstraintColors));
    public static ColorsMode StartDateColors { get; } = new(Tags.StartDateColors, nameof(StartDateColors));
    public static ColorsMode FinishDateColors { get; } = new(Tags.FinishDateColors, nameof(FinishDateColors));
    /// <summary>
    /// Each Is property is true for exactly one of the six singletons.
    /// </summary>
    public bool IsNoColors => Tag == Tags.NoColors;
    public bool IsWbsColors => Tag == Tags.WbsColors;
    public bool IsCalendarColors => Tag == Tags.CalendarColors;
    public bool IsConstraintColors => Tag == Tags.ConstraintColors;
    public bool IsStartDateColors => Tag == Tags.StartDateColors;
    public bool IsFinishDateColors => Tag == Tags.FinishDateColors;
}

/// <summary>How the timeline periods are partitioned. One instance per case: callers compare by reference.</summary>
public sealed class TimelinePartitionScheme : FsUnion<TimelinePartitionScheme>
{
    /// <summary>
    /// The private constructor is what lets callers compare by reference: no second instance of a
    /// case can be made.
    /// </summary>
    TimelinePartitionScheme(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Compressed = 0, Daily = 1, Weekly = 2; }
    public static TimelinePartitionScheme Compressed { get; } = new(Tags.Compressed, nameof(Compressed));
    public static TimelinePartitionScheme Daily { get; } = new(Tags.Daily, nameof(Daily));
    public static TimelinePartitionScheme Weekly { get; } = new(Tags.Weekly, nameof(Weekly));
}

/// <summary>Kind of the report section shown.</summary>
public sealed class ReportSectionType : FsUnion<ReportSectionType>
{
    ReportSectionType(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Period = 0, Summary = 1; }
    public static ReportSectionType Period { get; } = new(Tags.Period, nameof(Period));
    public static ReportSectionType Summary { get; } = new(Tags.Summary, nameof(Summary));
}

/// <summary>Caption state of the "open project" window.</summary>
public sealed class OpenProjectCaption : FsUnion<OpenProjectCaption>
{
    OpenProjectCaption(int tag, string name) : base(tag, name) { }
    public static class Tags
    {
        /// <summary>
        /// Seven cases, from Closing to Unknown. Unknown has the highest tag, so it sorts last
        /// under CompareTo.
        /// </summary>
        public const int Closing = 0, OpenedViaManualOpen = 1, QuickLoaded = 2, OpeningFromQueue = 3, QuickLoadPending = 4, OpenActiveDatasetsExist = 5, Unknown = 6;
    }
    public static OpenProjectCaption Closing { get; } = new(Tags.Closing, nameof(Closing));
    public static OpenProjectCaption OpenedViaManualOpen { get; } = new(Tags.OpenedViaManualOpen, nameof(OpenedViaManualOpen));
    public static OpenProjectCaption QuickLoaded { get; } = new(Tags.QuickLoaded, nameof(QuickLoaded));
    public static OpenProjectCaption OpeningFromQueue { get; } = new(Tags.OpeningFromQueue, nameof(OpeningFromQueue));
    public static OpenProjectCaption QuickLoadPending { get; } = new(Tags.QuickLoadPending, nameof(QuickLoadPending));
    public static OpenProjectCaption OpenActiveDatasetsExist { get; } = new(Tags.OpenActiveDatasetsExist, nameof(OpenActiveDatasetsExist));
    public static OpenProjectCaption Unknown { get; } = new(Tags.Unknown, nameof(Unknown));
}

/// <summary>Result of comparing two critical-path sets.</summary>
public sealed class CriticalSetStatus : FsUnion<CriticalSetStatus>
{
    CriticalSetStatus(int tag, string name) : base(tag, name) { }
    /// <summary>
    /// Equal CriticalSetStatus values are the same instance, so Equals reduces to comparing tags,
    /// with null Fields on both sides.
    /// </summary>
    public static class Tags { public const int CriticalSetSizeChanged = 0, CriticalSetChanged = 1, CriticalSetUnchanged = 2; }
    public static CriticalSetStatus CriticalSetSizeChanged { get; } = new(Tags.CriticalSetSizeChanged, nameof(CriticalSetSizeChanged));
    public static CriticalSetStatus CriticalSetChanged { get; } = new(Tags.CriticalSetChanged, nameof(CriticalSetChanged));
    public static CriticalSetStatus CriticalSetUnchanged { get; } = new(Tags.CriticalSetUnchanged, nameof(CriticalSetUnchanged));
}

/// <summary>Sort direction of a revision sort key.</summary>
public sealed class RevisionKeyDirection : FsUnion<RevisionKeyDirection>
{
    RevisionKeyDirection(int tag, string name) : base(tag, name) { }
    /// <summary>
    /// Ascending is 0 and Descending 1, so CompareTo puts Ascending first.
    /// </summary>
    public static class Tags { public const int Ascending = 0, Descending = 1; }
    public static RevisionKeyDirection Ascending { get; } = new(Tags.Ascending, nameof(Ascending));
    public static RevisionKeyDirection Descending { get; } = new(Tags.Descending, nameof(Descending));
}

/// <summary>The column (metric) revision rows of the timeline are sorted by.</summary>
public class RevisionKey : FsUnion<RevisionKey>
{
    /// <summary>
    /// Private, but reachable from the nested Short and Name classes, which add the payload cases.
    /// The class cannot be sealed, since they derive from it.
    /// </summary>
    RevisionKey(int tag, string name) : base(tag, name) { }
    public static class Tags
    {
        /// <summary>
        /// Tags 0 to 10 are nullary, and 11 and 12 belong to Short and Name.
        /// Helpers.getRevisionKeyLabel takes the label of those two from their Item and maps the
        /// others to fixed column labels.
        /// </summary>
        public const int FloatBefore = 0, FloatAfter = 1,
            StructureChangeNumActivitiesAdded = 2, StructureChangeNumActivitiesRemoved = 3,
            StructureChangeNumRelationshipsAdded = 4, StructureChangeNumRelationshipsRemoved = 5,
            CalendarEditedNumActivitiesAfter = 6, Magnitude = 7, AbsoluteMagnitude = 8,
            DateTime = 9, PriorRevisionDateTime = 10, Short = 11, Name = 12;
    }
    public static RevisionKey FloatBefore { get; } = new(Tags.FloatBefore, nameof(FloatBefore));
    public static RevisionKey FloatAfter { get; } = new(Tags.FloatAfter, nameof(FloatAfter));
    public static RevisionKey StructureChangeNumActivitiesAdded { get; } = new(Tags.StructureChangeNumActivitiesAdded, nameof(StructureChangeNumActivitiesAdded));
    public static RevisionKey StructureChangeNumActivitiesRemoved { get; } = new(Tags.StructureChangeNumActivitiesRemoved, nameof(StructureChangeNumActivitiesRemoved));
    public static RevisionKey StructureChangeNumRelationshipsAdded { get; } = new(Tags.StructureChangeNumRelationshipsAdded, nameof(StructureChangeNumRelationshipsAdded));
    public static RevisionKey StructureChangeNumRelationshipsRemoved { get; } = new(Tags.StructureChangeNumRelationshipsRemoved, nameof(StructureChangeNumRelationshipsRemoved));
    public static RevisionKey CalendarEditedNumActivitiesAfter { get; } = new(Tags.CalendarEditedNumActivitiesAfter, nameof(CalendarEditedNumActivitiesAfter));
    public static RevisionKey Magnitude { get; } = new(Tags.Magnitude, nameof(Magnitude));
    public static RevisionKey AbsoluteMagnitude { get; } = new(Tags.AbsoluteMagnitude, nameof(AbsoluteMagnitude));
    public static RevisionKey DateTime { get; } = new(Tags.DateTime, nameof(DateTime));
    public static RevisionKey PriorRevisionDateTime { get; } = new(Tags.PriorRevisionDateTime, nameof(PriorRevisionDateTime));
    /// <summary>
    /// Each call makes a new instance. Two Short keys with the same string are still Equal, since
    /// FsUnion compares the tag and then the Item as Fields.
    /// </summary>
    public static RevisionKey NewShort(string item) => new Short(item);
    public static RevisionKey NewName(string item) => new Name(item);
    /// <summary>
    /// Only Magnitude and AbsoluteMagnitude get Is tests here.
    /// </summary>
    public bool IsMagnitude => Tag == Tags.Magnitude;
    public bool IsAbsoluteMagnitude => Tag == Tags.AbsoluteMagnitude;

    /// <summary>A key carrying its own label.</summary>
    public sealed class Short : RevisionKey
    {
        /// <summary>
        /// The case name is a literal, so ToString yields "Short " followed by Item, e.g. "Short
        /// Float" for NewShort("Float").
        /// </summary>
        internal Short(string item) : base(Tags.Short, "Short") => Item = item;
        public string Item { get; }
        /// <summary>
        /// Fields returns Item, so equality, hashing and comparison between two Short keys come
        /// down to the string. The hash is 11 * -1640531527 plus the string's hash.
        /// </summary>
        protected override object Fields => Item;
    }

    /// <summary>A key carrying its own label.</summary>
    public sealed class Name : RevisionKey
    {
        /// <summary>
        /// Same shape as Short, under tag 12. A Short and a Name with the same string differ, since
        /// tags are compared first.
        /// </summary>
        internal Name(string item) : base(Tags.Name, "Name") => Item = item;
        public string Item { get; }
        protected override object Fields => Item;
    }
}

/// <summary>Styling of one run of text.</summary>
public sealed class TextFragmentEmphasis : FsUnion<TextFragmentEmphasis>
{
    TextFragmentEmphasis(int tag, string name) : base(tag, name) { }
    /// <summary>
    /// Helpers.getNiceDateTimeFragments uses all three: Subdued for the weekday, Emphasized for the
    /// date and Plain for the time.
    /// </summary>
    public static class Tags { public const int Plain = 0, Subdued = 1, Emphasized = 2; }
    public static TextFragmentEmphasis Plain { get; } = new(Tags.Plain, nameof(Plain));
    public static TextFragmentEmphasis Subdued { get; } = new(Tags.Subdued, nameof(Subdued));
    public static TextFragmentEmphasis Emphasized { get; } = new(Tags.Emphasized, nameof(Emphasized));
}
