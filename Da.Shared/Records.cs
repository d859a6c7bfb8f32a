using System;

namespace Da.Shared;

/// <summary>An RGB colour carried from the model to the views.</summary>
public sealed record Color(byte r, byte g, byte b) : FsRecord, IComparable<Color>, IComparable, System.Collections.IStructuralComparable
{
    public int CompareTo(Color obj) => obj is null ? 1 : (r, g, b).CompareTo((obj.r, obj.g, obj.b));
    public int CompareTo(object obj) => CompareTo((Color)obj);
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((Color)obj);
}

/// <summary>A run of styled text (timeline labels, report headers).</summary>
public sealed record TextFragment(string text, TextFragmentEmphasis emphasis) : FsRecord, IComparable<TextFragment>, IComparable, System.Collections.IStructuralComparable
{
    public int CompareTo(TextFragment obj)
    {
        if (obj is null) return 1;
        int c = string.CompareOrdinal(text, obj.text);
        return c != 0 ? c : emphasis is null ? (obj.emphasis is null ? 0 : -1) : emphasis.CompareTo(obj.emphasis);
    }
    public int CompareTo(object obj) => CompareTo((TextFragment)obj);
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((TextFragment)obj);
}

/// <summary>Address of one element of a sectioned list (find box, target picker).</summary>
public sealed record ElementHandle(int sectionIdx, int elementIdx) : FsRecord, IComparable<ElementHandle>, IComparable, System.Collections.IStructuralComparable
{
    public int CompareTo(ElementHandle obj) => obj is null ? 1 : (sectionIdx, elementIdx).CompareTo((obj.sectionIdx, obj.elementIdx));
    public int CompareTo(object obj) => CompareTo((ElementHandle)obj);
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((ElementHandle)obj);
}

/// <summary>One page of network-diagram annotation callouts (their ids).</summary>
public sealed record AnnotationPage(int[] calloutIds) : FsRecord
{
    public bool Equals(AnnotationPage obj) => obj is not null && Same(calloutIds, obj.calloutIds);
    public override int GetHashCode() => Hash(calloutIds);
}

/// <summary>A working interval of a calendar, in minutes.</summary>
public readonly record struct CalendarWorkingInterval(int start, int finish);

/// <summary>Sent by the view when the user clicks on the timeline.</summary>
public sealed record SetCurrentInstantParameter(bool restrictedToCurrentInterval, int instant);

/// <summary>How a network node was clicked; tag 1 is the double click.</summary>
public sealed class NodeClickType : FsUnion<NodeClickType>
{
    NodeClickType(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Click = 0, DoubleClick = 1; }
    public static NodeClickType Click { get; } = new(Tags.Click, nameof(Click));
    public static NodeClickType DoubleClick { get; } = new(Tags.DoubleClick, nameof(DoubleClick));
}

/// <summary>Sent by the network view when a node is clicked.</summary>
public sealed record NodeClickParameters(int nodeId, NodeClickType clickType);

/// <summary>A node (folder or XER file) of the "open project" tree.</summary>
public interface IOpenedDatasetNode
{
    int Id { get; }
}
