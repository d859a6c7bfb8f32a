using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Microsoft.FSharp.Core;

namespace Da.Shared;

/// <summary>Payload of the timeline "details" panel.</summary>
public interface ITimelineNodeDetails
{
    FSharpValueOption<GeometryCalloutData> CalloutData { get; }
}

/// <summary>Description part of a timeline node's details.</summary>
public interface ITimelineEventDescription { }

/// <summary>Line-item list part of a timeline node's details.</summary>
public interface ITimelineEventLineItems { }

/// <summary>One section of a sectioned list.</summary>
public interface IListSection
{
    object SectionItem { get; }
    IList Elements { get; }
}

/// <summary>The visible part of one section after a search.</summary>
public interface IListVisibleSection
{
    int SectionIdx { get; }
    bool IsFirstElementPhantom { get; }
    IReadOnlyList<int> SortedVisibleElementIdxs { get; }
}

/// <summary>A sectioned list the find box can search.</summary>
public interface ISearchableListSource
{
    IReadOnlyList<IListSection> Sections { get; }
    IReadOnlyList<IListVisibleSection> Query(string searchText);
}

/// <summary>A sectioned list with an identity.</summary>
public interface IListSource
{
    Guid Id { get; }
    IReadOnlyList<IListSection> Sections { get; }
}

/// <summary>Whether a callout targets a network node or an edge.</summary>
public sealed class GeometryType : FsUnion<GeometryType>
{
    GeometryType(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Node = 0, Edge = 1; }
    public static GeometryType Node { get; } = new(Tags.Node, nameof(Node));
    public static GeometryType Edge { get; } = new(Tags.Edge, nameof(Edge));
}

/// <summary>Icon of a callout subannotation.</summary>
public sealed class GeometrySubannotationIcon : FsUnion<GeometrySubannotationIcon>
{
    GeometrySubannotationIcon(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Nothing = 0; }
    public static GeometrySubannotationIcon Nothing { get; } = new(Tags.Nothing, nameof(Nothing));
}

/// <summary>The measurement shown by a callout line.</summary>
public abstract class GeometrySubannotationMeasurement : FsUnion<GeometrySubannotationMeasurement>
{
    GeometrySubannotationMeasurement(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Contribution = 0; }
    public static GeometrySubannotationMeasurement NewContribution(int item) => new Contribution(item);

    public sealed class Contribution : GeometrySubannotationMeasurement
    {
        internal Contribution(int item) : base(Tags.Contribution, nameof(Contribution)) => Item = item;
        public int Item { get; }
        protected override object Fields => Item;
    }
}

public sealed record GeometrySubannotationItem(string label, GeometrySubannotationMeasurement measurement) : FsRecord;

public sealed record GeometrySubannotation(string title, string subtitle, GeometrySubannotationIcon icon, GeometrySubannotationItem[] items) : FsRecord
{
    public bool Equals(GeometrySubannotation obj) => obj is not null && Same((title, subtitle, icon, items), (obj.title, obj.subtitle, obj.icon, obj.items));
    public override int GetHashCode() => Hash((title, subtitle, icon, items));
}

public sealed record GeometryAnnotation(int targetId, GeometryType type, Point position, GeometrySubannotation[] subannotations) : FsRecord
{
    public bool Equals(GeometryAnnotation obj) => obj is not null && Same((targetId, type, position, subannotations), (obj.targetId, obj.type, obj.position, obj.subannotations));
    public override int GetHashCode() => Hash((targetId, type, position, subannotations));
}

/// <summary>The callouts drawn on the network diagram for the selected timeline node.</summary>
public sealed record GeometryCalloutData(Guid renderInputsId, Guid annotationSetId, int calloutId, double barScalar, GeometryAnnotation[] annotations) : FsRecord
{
    public bool Equals(GeometryCalloutData obj) => obj is not null && Same((renderInputsId, annotationSetId, calloutId, barScalar, annotations), (obj.renderInputsId, obj.annotationSetId, obj.calloutId, obj.barScalar, obj.annotations));
    public override int GetHashCode() => Hash((renderInputsId, annotationSetId, calloutId, barScalar, annotations));
}

public static class GeometryCalloutDataModule
{
    public static GeometryCalloutData empty { get; } = new(Guid.Empty, Guid.Empty, -1, 0.0, Array.Empty<GeometryAnnotation>());
}

/// <summary>Kind of a line of a structure-changes list.</summary>
public sealed class StructureChangesLineItemType : FsUnion<StructureChangesLineItemType>
{
    StructureChangesLineItemType(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int ActivityAdded = 0, ActivityRemoved = 1, RelationshipAdded = 2, RelationshipRemoved = 3; }
    public static StructureChangesLineItemType ActivityAdded { get; } = new(Tags.ActivityAdded, nameof(ActivityAdded));
    public static StructureChangesLineItemType ActivityRemoved { get; } = new(Tags.ActivityRemoved, nameof(ActivityRemoved));
    public static StructureChangesLineItemType RelationshipAdded { get; } = new(Tags.RelationshipAdded, nameof(RelationshipAdded));
    public static StructureChangesLineItemType RelationshipRemoved { get; } = new(Tags.RelationshipRemoved, nameof(RelationshipRemoved));
}

/// <summary>Description of an actual start or finish changed after the fact.</summary>
public sealed record ActualDateImproperlyChangedDescription(bool isStart, DateTime? beforeDate, DateTime? afterDate, DateTime periodBeforeDate)
    : FsRecord, ITimelineEventDescription;

/// <summary>Whether a shift label of a calendar diff is unchanged, added or removed.</summary>
public sealed class CalendarDiffShiftLabelType : FsUnion<CalendarDiffShiftLabelType>
{
    CalendarDiffShiftLabelType(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int NonModifying = 0, Added = 1, Removed = 2; }
    public static CalendarDiffShiftLabelType NonModifying { get; } = new(Tags.NonModifying, nameof(NonModifying));
    public static CalendarDiffShiftLabelType Added { get; } = new(Tags.Added, nameof(Added));
    public static CalendarDiffShiftLabelType Removed { get; } = new(Tags.Removed, nameof(Removed));
}

/// <summary>One label of a calendar diff in the details panel.</summary>
public sealed record CalendarDiffShiftLabel(CalendarDiffShiftLabelType labelType, string label) : FsRecord;
