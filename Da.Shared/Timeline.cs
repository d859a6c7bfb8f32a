using System;

namespace Da.Shared;

/// <summary>Whether a sub-event pushes or pulls the target finish.</summary>
public sealed class PushPullType : FsUnion<PushPullType>
{
    PushPullType(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Push = 0, Pull = 1; }
    public static PushPullType Push { get; } = new(Tags.Push, nameof(Push));
    public static PushPullType Pull { get; } = new(Tags.Pull, nameof(Pull));
}

/// <summary>Net amount, pushes and pulls (minutes) on the target finish over a timeline node.</summary>
public sealed record PushPullSummary(int amount, int push, int pull) : FsRecord, IComparable<PushPullSummary>, IComparable, System.Collections.IStructuralComparable
{
    public int CompareTo(PushPullSummary obj) => obj is null ? 1 : (amount, push, pull).CompareTo((obj.amount, obj.push, obj.pull));
    public int CompareTo(object obj) => CompareTo((PushPullSummary)obj);
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((PushPullSummary)obj);
}

public static class PushPullSummaryModule
{
    public static PushPullSummary empty { get; } = new(0, 0, 0);
}

/// <summary>An interval of timeline coordinates.</summary>
public sealed record CoordinateInterval(double Start, double Finish) : FsRecord;

/// <summary>The pushes and pulls of a sub-event, as intervals and points of the timeline.</summary>
public sealed record PushPullSequence((CoordinateInterval, PushPullType)[] intervals, (double, PushPullType)[] points) : FsRecord
{
    public bool Equals(PushPullSequence obj) => obj is not null && Same((intervals, points), (obj.intervals, obj.points));
    public override int GetHashCode() => Hash((intervals, points));
}

/// <summary>An interval of an activity on the report timeline (minutes).</summary>
public readonly record struct ActivityTimelineInterval(int Start, int Finish);

/// <summary>An instant event of an activity on the report timeline (minutes).</summary>
public readonly record struct ActivityTimelineInstant(int Instant);

/// <summary>The intervals and instants of one activity, drawn on its report timeline.</summary>
public sealed record ActivityTimelineData(ActivityTimelineInterval[] intervals, ActivityTimelineInstant[] instants) : FsRecord
{
    public bool Equals(ActivityTimelineData obj) => obj is not null && Same((intervals, instants), (obj.intervals, obj.instants));
    public override int GetHashCode() => Hash((intervals, instants));
}

/// <summary>Tool tip of the report timeline: the instant pointed at and its text.</summary>
public sealed record ActivityTimelineToolTipData(DateTime instant, string text) : FsRecord;

/// <summary>Pan/zoom of the report timelines; (0, 1, 0, 1) is the identity.</summary>
public sealed record ActivityTimelineTransform(double offset, double scale, double visibleStartFraction, double visibleFinishFraction) : FsRecord;

/// <summary>A visible date range of a timeline chart.</summary>
public sealed record TimescaleRange(DateTime start, DateTime finish) : FsRecord;

/// <summary>Two parts of a period's delta (removed/added, logic/other).</summary>
public sealed record CurDeltaBreakdown(int first, int second) : FsRecord;

/// <summary>One period of the current/cumulative chart.</summary>
public sealed record CurCumIntervalValues(
    TextFragment[] periodFragments, int periodNumber, int start, int finish, int cumStart, int cumFinish,
    int? xerCumStart, int? xerCumFinish, CurDeltaBreakdown removedAdded, CurDeltaBreakdown logicOther,
    int netImpact, string error, bool isMismatch) : FsRecord
{
    public bool Equals(CurCumIntervalValues obj) => obj is not null && Same(periodFragments, obj.periodFragments)
        && (periodNumber, start, finish, cumStart, cumFinish, xerCumStart, xerCumFinish, removedAdded, logicOther, netImpact, error, isMismatch)
        .Equals((obj.periodNumber, obj.start, obj.finish, obj.cumStart, obj.cumFinish, obj.xerCumStart, obj.xerCumFinish, obj.removedAdded, obj.logicOther, obj.netImpact, obj.error, obj.isMismatch));
    public override int GetHashCode() => HashCode.Combine(Hash(periodFragments), periodNumber, start, finish, cumStart, cumFinish, netImpact, error);
}

/// <summary>The current/cumulative chart of the project overview.</summary>
public sealed record CurCumChartData(CurCumIntervalValues[] intervals) : FsRecord
{
    public bool Equals(CurCumChartData obj) => obj is not null && Same(intervals, obj.intervals);
    public override int GetHashCode() => Hash(intervals);
}
