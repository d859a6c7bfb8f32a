/*
 * Defines four immutable event records that hold integer ids with before and after values, or a
 * flag, and give each one value equality, hashing and ordering over all of its fields. The shown
 * code writes the fields only in each constructor; after that they are read through properties
 * that return the internal fields. Ordering is lexicographic in field declaration order and
 * equality checks the same fields. Hashing folds the fields from last to first, so two equal
 * instances always hash alike. LagChangedEvent hands every comparison step after relId to the
 * static LagChangedEventComparison helper, which keeps the same field order.
 */
namespace Da;

/// <summary>
/// Records an actId together with its beforeName and afterName values. Because the class is
/// Serializable, runtime serializers persist its fields by name, so renaming the internal fields
/// changes the stored shape.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class ActivityNameChangedEvent
    : System.IEquatable<Da.ActivityNameChangedEvent>, System.Collections.IStructuralEquatable,
      System.IComparable<Da.ActivityNameChangedEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Backing field for actId. It is hidden from the debugger so that the variables view shows the
    /// property instead. It is the first key in ordering and the last value folded into the hash.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int actIdField;

    /// <summary>
    /// Second ordering key; CompareTo reads it only when actId ties.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int beforeNameField;

    /// <summary>
    /// Last ordering key, and the first value mixed into the hash.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int afterNameField;

    /// <summary>
    /// Field indexes 0, 1 and 2 give the declaration order that F# reflection and printing use.
    /// Keep them contiguous and in the order CompareTo walks the fields.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int actId
    {
        get
        {
            return actIdField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int beforeName
    {
        get
        {
            return beforeNameField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int afterName
    {
        get
        {
            return afterNameField;
        }
    }
    /// <summary>
    /// Stores the three values as given. Nothing checks their range or sign, so zero and negative
    /// ints are accepted.
    /// </summary>
    public ActivityNameChangedEvent(int actId, int beforeName, int afterName)
    {
        actIdField = actId;
        beforeNameField = beforeName;
        afterNameField = afterName;
    }
    public override string ToString()
    {
        // The F# "%+A" structured formatter prints the record with its field names and values. The
        // exact text comes from the FSharp.Core printer.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityNameChangedEvent,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.ActivityNameChangedEvent>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders lexicographically by actId, then beforeName, then afterName, comparing each as a
    /// signed int and reducing it to -1, 0 or 1. For (1, 5, 9) against (1, 7, 0), actId ties and
    /// beforeName gives 5 &lt; 7, so the method returns -1 without reading afterName. A null
    /// argument returns 1, so any instance sorts after null.
    /// </summary>
    public int CompareTo(Da.ActivityNameChangedEvent obj)
    {
        if (this == null)
            return obj == null ? 0 : -1;
        else
        if (obj == null)
            return 1;
        else
        {
            int i;
            int rel = actIdField;
            int other = obj.actIdField;
            int rel1;
            if (rel < other)
                rel1 = -1;
            else
            if (rel > other)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                int i1;
                other = beforeNameField;
                int other1 = obj.beforeNameField;
                int rel2;
                if (other < other1)
                    rel2 = -1;
                else
                if (other > other1)
                    rel2 = 1;
                else
                    rel2 = 0;
                i1 = rel2;
                if (i1 < 0)
                    return i1;
                else
                {
                    if (i1 > 0)
                        return i1;
                    int i2;
                    other1 = afterNameField;
                    other = obj.afterNameField;
                    int rel3;
                    if (other1 < other)
                        rel3 = -1;
                    else
                    if (other1 > other)
                        rel3 = 1;
                    else
                        rel3 = 0;
                    i2 = rel3;
                    // When all three fields tie, the result is 0, which matches Equals returning
                    // true for the same pair. This agreement keeps sorted sets and dictionaries
                    // consistent.
                    if (i2 < 0)
                        return i2;
                    else
                        return i2 > 0 ? i2 : 0;
                }
            }
        }
    }
    /// <summary>
    /// Casts to the record type before comparing, so an object of any other type throws
    /// InvalidCastException. A null argument passes the cast and makes this instance sort after it.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((Da.ActivityNameChangedEvent)obj);
    }
    /// <summary>
    /// Entry point for structural comparison, such as F# compare on tuples or lists of these
    /// events. It walks the same three fields in the same order as the typed overload, so both
    /// return the same sign. The cast runs first, so a mismatched type throws before any field is
    /// read.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        Da.ActivityNameChangedEvent other = (Da.ActivityNameChangedEvent)obj;
        if (this == null)
            return (Da.ActivityNameChangedEvent)obj == null ? 0 : -1;
        else
        if ((Da.ActivityNameChangedEvent)obj == null)
            return 1;
        else
        {
            int i;
            int rel = actIdField;
            int other1 = other.actIdField;
            int rel1;
            if (rel < other1)
                rel1 = -1;
            else
            if (rel > other1)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                int i1;
                other1 = beforeNameField;
                int other2 = other.beforeNameField;
                int rel2;
                if (other1 < other2)
                    rel2 = -1;
                else
                if (other1 > other2)
                    rel2 = 1;
                else
                    rel2 = 0;
                i1 = rel2;
                if (i1 < 0)
                    return i1;
                else
                {
                    if (i1 > 0)
                        return i1;
                    int i2;
                    other2 = afterNameField;
                    int other3 = other.afterNameField;
                    int rel3;
                    if (other2 < other3)
                        rel3 = -1;
                    else
                    if (other2 > other3)
                        rel3 = 1;
                    else
                        rel3 = 0;
                    i2 = rel3;
                    if (i2 < 0)
                        return i2;
                    else
                        return i2 > 0 ? i2 : 0;
                }
            }
        }
    }
    /// <summary>
    /// Folds the fields from afterName back to actId. Each step adds the constant, the field and
    /// (rel &lt;&lt; 6) + (rel &gt;&gt; 2) of the running value, and wraps on overflow because the
    /// arithmetic is unchecked. Starting from 0, an afterName of 3 gives -1640531527 + 3 + 0 =
    /// -1640531524 after the first step, because both shifts of 0 are 0. The right shift is
    /// arithmetic, so a negative running value keeps its sign bits.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return 0;
        else
        {
            int rel = 0;
            rel = unchecked(-1640531527 + afterNameField + ((rel << 6) + (rel >> 2)));
            rel = unchecked(-1640531527 + beforeNameField + ((rel << 6) + (rel >> 2)));
            return unchecked(-1640531527 + actIdField + ((rel << 6) + (rel >> 2)));
        }
    }
    /// <summary>
    /// Forwards to the structural overload with the F# generic equality comparer, so both entry
    /// points return the same number. Instances that are equal under Equals therefore land in the
    /// same hash bucket.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Returns true only when obj is this record type and all three fields match. Any other type,
    /// or null, gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return obj == null;
        else
        {
            Da.ActivityNameChangedEvent other;
            if ((other = obj as Da.ActivityNameChangedEvent) != null)
            {
                if (actIdField == other.actIdField)
                {
                    if (beforeNameField == other.beforeNameField)
                        return afterNameField == other.afterNameField;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Compares actId, beforeName and afterName in turn and stops at the first mismatch. A null
    /// argument gives false.
    /// </summary>
    public bool Equals(Da.ActivityNameChangedEvent obj)
    {
        if (this == null)
            return obj == null;
        else
        if (obj != null)
        {
            if (actIdField == obj.actIdField)
            {
                if (beforeNameField == obj.beforeNameField)
                    return afterNameField == obj.afterNameField;
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;
    }
    /// <summary>
    /// Filters by type with as and then forwards to the typed Equals. A value of another event type
    /// is never equal, even when its numbers match.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        Da.ActivityNameChangedEvent other;
        if ((other = obj as Da.ActivityNameChangedEvent) != null)
            return Equals(other);
        else
            return false;
    }
}

/// <summary>
/// Records a change to relation relId between predId and succId, holding the lag before and after
/// the change. Delta derives the signed difference between the two lags.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class LagChangedEvent
    : System.IEquatable<Da.LagChangedEvent>, System.Collections.IStructuralEquatable,
      System.IComparable<Da.LagChangedEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// relId is the only key that CompareTo compares inline. Every later key goes through
    /// LagChangedEventComparison.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int relIdField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int predIdField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int succIdField;

    /// <summary>
    /// Fourth ordering key. Delta also reads it, as the value being subtracted.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int beforeLagField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int afterLagField;

    /// <summary>
    /// Field indexes 0 to 4 set the declaration order: relId, predId, succId, beforeLag, afterLag.
    /// CompareRemaining relies on that same order.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int relId
    {
        get
        {
            return relIdField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int predId
    {
        get
        {
            return predIdField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int succId
    {
        get
        {
            return succIdField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int beforeLag
    {
        get
        {
            return beforeLagField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public int afterLag
    {
        get
        {
            return afterLagField;
        }
    }
    /// <summary>
    /// Stores all five values without checks, in the order relId, predId, succId, beforeLag,
    /// afterLag. Every parameter is an int, so passing two arguments in swapped positions still
    /// compiles.
    /// </summary>
    public LagChangedEvent(int relId, int predId, int succId, int beforeLag, int afterLag)
    {
        relIdField = relId;
        predIdField = predId;
        succIdField = succId;
        beforeLagField = beforeLag;
        afterLagField = afterLag;
    }
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.LagChangedEvent,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.LagChangedEvent>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Compares relId here and, on a tie, continues through CompareRemaining with predId, succId,
    /// beforeLag and afterLag. For two events that share relId 4, predId 1 and succId 2, with
    /// beforeLag 0 against 5, the beforeLag step returns a negative value. A null argument returns
    /// 1.
    /// </summary>
    public int CompareTo(Da.LagChangedEvent obj)
    {
        if (this == null)
            return obj == null ? 0 : -1;
        else
        if (obj == null)
            return 1;
        else
        {
            int i;
            int rel = relIdField;
            int other = obj.relIdField;
            int rel1;
            if (rel < other)
                rel1 = -1;
            else
            if (rel > other)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                // Reached only when relId ties. The helper's result is returned as it is, so
                // callers should read its sign, not its magnitude.
                return global::Da.LagChangedEventComparison.CompareRemaining(this, obj, null);
            }
        }
    }
    public int CompareTo(object obj)
    {
        return CompareTo((Da.LagChangedEvent)obj);
    }
    /// <summary>
    /// The structural path ends in CompareRemainingStructural, which forwards to CompareRemaining,
    /// so this overload orders exactly like the typed one.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        Da.LagChangedEvent other = (Da.LagChangedEvent)obj;
        if (this == null)
            return (Da.LagChangedEvent)obj == null ? 0 : -1;
        else
        if ((Da.LagChangedEvent)obj == null)
            return 1;
        else
        {
            int i;
            int rel = relIdField;
            int other1 = other.relIdField;
            int rel1;
            if (rel < other1)
                rel1 = -1;
            else
            if (rel > other1)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                return global::Da.LagChangedEventComparison.CompareRemainingStructural(this, other, null);
            }
        }
    }
    /// <summary>
    /// Folds five fields, afterLag first and relId last, with the same step as the other records.
    /// Because Delta is derived from two of these fields, it adds nothing to the hash.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return 0;
        else
        {
            int offset = 0;
            offset = unchecked(-1640531527 + afterLagField + ((offset << 6) + (offset >> 2)));
            offset = unchecked(-1640531527 + beforeLagField + ((offset << 6) + (offset >> 2)));
            offset = unchecked(-1640531527 + succIdField + ((offset << 6) + (offset >> 2)));
            offset = unchecked(-1640531527 + predIdField + ((offset << 6) + (offset >> 2)));
            return unchecked(-1640531527 + relIdField + ((offset << 6) + (offset >> 2)));
        }
    }
    public sealed override int GetHashCode()
    {
        return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks relId, predId, succId, beforeLag and afterLag in declaration order and returns false
    /// at the first mismatch or for a non-matching type.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return obj == null;
        else
        {
            Da.LagChangedEvent other;
            if ((other = obj as Da.LagChangedEvent) != null)
            {
                if (relIdField == other.relIdField)
                {
                    if (predIdField == other.predIdField)
                    {
                        if (succIdField == other.succIdField)
                        {
                            if (beforeLagField == other.beforeLagField)
                                return afterLagField == other.afterLagField;
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Equals afterLag minus beforeLag: it is positive when the lag grew, negative when it shrank
    /// and zero when it is unchanged. For example, beforeLag 3 and afterLag 5 give 2, and the
    /// reverse gives -2. It is computed on every read and never stored.
    /// </summary>
    public int Delta
    {
        get
        {
            return afterLagField - beforeLagField;
        }
    }
    /// <summary>
    /// Typed equality over all five fields; a null argument gives false.
    /// </summary>
    public bool Equals(Da.LagChangedEvent obj)
    {
        if (this == null)
            return obj == null;
        else
        if (obj != null)
        {
            if (relIdField == obj.relIdField)
            {
                if (predIdField == obj.predIdField)
                {
                    if (succIdField == obj.succIdField)
                    {
                        if (beforeLagField == obj.beforeLagField)
                            return afterLagField == obj.afterLagField;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;
    }
    /// <summary>
    /// Forwards to the typed Equals after an as check, so any other type compares unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        Da.LagChangedEvent other;
        if ((other = obj as Da.LagChangedEvent) != null)
            return Equals(other);
        else
            return false;
    }
}

/// <summary>
/// A single record covers both directions of a WBS node change; the isAdded flag is the only thing
/// that tells them apart. sourceProject is a plain int stored beside the node id.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class WbsNodeAddedOrRemovedEvent
    : System.IEquatable<Da.WbsNodeAddedOrRemovedEvent>, System.Collections.IStructuralEquatable,
      System.IComparable<Da.WbsNodeAddedOrRemovedEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int wbsNodeIdField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int sourceProjectField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool isAddedField;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int wbsNodeId
    {
        get
        {
            return wbsNodeIdField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int sourceProject
    {
        get
        {
            return sourceProjectField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public bool isAdded
    {
        get
        {
            return isAddedField;
        }
    }
    public WbsNodeAddedOrRemovedEvent(int wbsNodeId, int sourceProject, bool isAdded)
    {
        wbsNodeIdField = wbsNodeId;
        sourceProjectField = sourceProject;
        isAddedField = isAdded;
    }
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.WbsNodeAddedOrRemovedEvent,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.WbsNodeAddedOrRemovedEvent>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by wbsNodeId, then sourceProject, then isAdded, with false sorting before true. Two
    /// events for node 8 in project 2 that differ only in the flag compare as -1 when this one
    /// holds false.
    /// </summary>
    public int CompareTo(Da.WbsNodeAddedOrRemovedEvent obj)
    {
        if (this == null)
            return obj == null ? 0 : -1;
        else
        if (obj == null)
            return 1;
        else
        {
            int i;
            int rel = wbsNodeIdField;
            int other = obj.wbsNodeIdField;
            int rel1;
            if (rel < other)
                rel1 = -1;
            else
            if (rel > other)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                int i1;
                other = sourceProjectField;
                int other1 = obj.sourceProjectField;
                int rel2;
                if (other < other1)
                    rel2 = -1;
                else
                if (other > other1)
                    rel2 = 1;
                else
                    rel2 = 0;
                i1 = rel2;
                if (i1 < 0)
                    return i1;
                else
                {
                    if (i1 > 0)
                        return i1;
                    int i2;
                    // Maps the flag pair to a sign: (true, false) gives 1, (false, true) gives -1,
                    // and equal flags give 0.
                    bool flag = isAddedField;
                    bool flag1 = obj.isAddedField;
                    int rel3;
                    if (flag)
                        if (flag1)
                            rel3 = 0;
                        else
                            rel3 = 1;
                    else
                    if (flag1)
                        rel3 = -1;
                    else
                        rel3 = 0;
                    i2 = rel3;
                    if (i2 < 0)
                        return i2;
                    else
                        return i2 > 0 ? i2 : 0;
                }
            }
        }
    }
    public int CompareTo(object obj)
    {
        return CompareTo((Da.WbsNodeAddedOrRemovedEvent)obj);
    }
    /// <summary>
    /// Same three steps as the typed overload, including the false-before-true rule for isAdded.
    /// The cast comes first, so a mismatched type throws.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        Da.WbsNodeAddedOrRemovedEvent other = (Da.WbsNodeAddedOrRemovedEvent)obj;
        if (this == null)
            return (Da.WbsNodeAddedOrRemovedEvent)obj == null ? 0 : -1;
        else
        if ((Da.WbsNodeAddedOrRemovedEvent)obj == null)
            return 1;
        else
        {
            int i;
            int rel = wbsNodeIdField;
            int other1 = other.wbsNodeIdField;
            int rel1;
            if (rel < other1)
                rel1 = -1;
            else
            if (rel > other1)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                int i1;
                other1 = sourceProjectField;
                int other2 = other.sourceProjectField;
                int rel2;
                if (other1 < other2)
                    rel2 = -1;
                else
                if (other1 > other2)
                    rel2 = 1;
                else
                    rel2 = 0;
                i1 = rel2;
                if (i1 < 0)
                    return i1;
                else
                {
                    if (i1 > 0)
                        return i1;
                    int i2;
                    bool flag = isAddedField;
                    bool flag1 = other.isAddedField;
                    int rel3;
                    if (flag)
                        if (flag1)
                            rel3 = 0;
                        else
                            rel3 = 1;
                    else
                    if (flag1)
                        rel3 = -1;
                    else
                        rel3 = 0;
                    i2 = rel3;
                    if (i2 < 0)
                        return i2;
                    else
                        return i2 > 0 ? i2 : 0;
                }
            }
        }
    }
    /// <summary>
    /// Folds isAdded as 1 or 0, then sourceProject, then wbsNodeId. On the first step, true gives
    /// -1640531526 and false gives -1640531527, so an add and a remove of the same node in the same
    /// project hash differently.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return 0;
        else
        {
            int rel = 0;
            rel = unchecked(-1640531527 + ((isAddedField ? 1 : 0) + ((rel << 6) + (rel >> 2))));
            rel = unchecked(-1640531527 + sourceProjectField + ((rel << 6) + (rel >> 2)));
            return unchecked(-1640531527 + wbsNodeIdField + ((rel << 6) + (rel >> 2)));
        }
    }
    public sealed override int GetHashCode()
    {
        return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Structural equality requires the same record type and matching wbsNodeId, sourceProject and
    /// isAdded.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return obj == null;
        else
        {
            Da.WbsNodeAddedOrRemovedEvent other;
            if ((other = obj as Da.WbsNodeAddedOrRemovedEvent) != null)
            {
                if (wbsNodeIdField == other.wbsNodeIdField)
                {
                    if (sourceProjectField == other.sourceProjectField)
                        return isAddedField == other.isAddedField;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Compares the node id, then the project, then the flag, and returns false at the first
    /// mismatch or for null.
    /// </summary>
    public bool Equals(Da.WbsNodeAddedOrRemovedEvent obj)
    {
        if (this == null)
            return obj == null;
        else
        if (obj != null)
        {
            if (wbsNodeIdField == obj.wbsNodeIdField)
            {
                if (sourceProjectField == obj.sourceProjectField)
                    return isAddedField == obj.isAddedField;
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;
    }
    public sealed override bool Equals(object obj)
    {
        Da.WbsNodeAddedOrRemovedEvent other;
        if ((other = obj as Da.WbsNodeAddedOrRemovedEvent) != null)
            return Equals(other);
        else
            return false;
    }
}

/// <summary>
/// Has the same shape as ActivityNameChangedEvent but is keyed by wbsNodeId. Because the types are
/// distinct, an instance of one never equals an instance of the other, even with identical numbers.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class WbsNodeNameChangedEvent
    : System.IEquatable<Da.WbsNodeNameChangedEvent>, System.Collections.IStructuralEquatable,
      System.IComparable<Da.WbsNodeNameChangedEvent>, System.IComparable, System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int wbsNodeIdField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int beforeNameField;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int afterNameField;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int wbsNodeId
    {
        get
        {
            return wbsNodeIdField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int beforeName
    {
        get
        {
            return beforeNameField;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int afterName
    {
        get
        {
            return afterNameField;
        }
    }
    /// <summary>
    /// Stores the node id and both name values unchecked, in parameter order.
    /// </summary>
    public WbsNodeNameChangedEvent(int wbsNodeId, int beforeName, int afterName)
    {
        wbsNodeIdField = wbsNodeId;
        beforeNameField = beforeName;
        afterNameField = afterName;
    }
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.WbsNodeNameChangedEvent,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.WbsNodeNameChangedEvent>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by wbsNodeId, then beforeName, then afterName. For example, (3, 1, 9) sorts before
    /// (3, 2, 0), because the decision is made at beforeName. A null argument returns 1.
    /// </summary>
    public int CompareTo(Da.WbsNodeNameChangedEvent obj)
    {
        if (this == null)
            return obj == null ? 0 : -1;
        else
        if (obj == null)
            return 1;
        else
        {
            int i;
            int rel = wbsNodeIdField;
            int other = obj.wbsNodeIdField;
            int rel1;
            if (rel < other)
                rel1 = -1;
            else
            if (rel > other)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                int i1;
                other = beforeNameField;
                int other1 = obj.beforeNameField;
                int rel2;
                if (other < other1)
                    rel2 = -1;
                else
                if (other > other1)
                    rel2 = 1;
                else
                    rel2 = 0;
                i1 = rel2;
                if (i1 < 0)
                    return i1;
                else
                {
                    if (i1 > 0)
                        return i1;
                    int i2;
                    other1 = afterNameField;
                    other = obj.afterNameField;
                    int rel3;
                    if (other1 < other)
                        rel3 = -1;
                    else
                    if (other1 > other)
                        rel3 = 1;
                    else
                        rel3 = 0;
                    i2 = rel3;
                    if (i2 < 0)
                        return i2;
                    else
                        return i2 > 0 ? i2 : 0;
                }
            }
        }
    }
    public int CompareTo(object obj)
    {
        return CompareTo((Da.WbsNodeNameChangedEvent)obj);
    }
    /// <summary>
    /// Structural comparison over the same three fields and in the same order as the typed
    /// overload, so the two agree in sign.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        Da.WbsNodeNameChangedEvent other = (Da.WbsNodeNameChangedEvent)obj;
        if (this == null)
            return (Da.WbsNodeNameChangedEvent)obj == null ? 0 : -1;
        else
        if ((Da.WbsNodeNameChangedEvent)obj == null)
            return 1;
        else
        {
            int i;
            int rel = wbsNodeIdField;
            int other1 = other.wbsNodeIdField;
            int rel1;
            if (rel < other1)
                rel1 = -1;
            else
            if (rel > other1)
                rel1 = 1;
            else
                rel1 = 0;
            i = rel1;
            if (i < 0)
                return i;
            else
            {
                if (i > 0)
                    return i;
                int i1;
                other1 = beforeNameField;
                int other2 = other.beforeNameField;
                int rel2;
                if (other1 < other2)
                    rel2 = -1;
                else
                if (other1 > other2)
                    rel2 = 1;
                else
                    rel2 = 0;
                i1 = rel2;
                if (i1 < 0)
                    return i1;
                else
                {
                    if (i1 > 0)
                        return i1;
                    int i2;
                    other2 = afterNameField;
                    int other3 = other.afterNameField;
                    int rel3;
                    if (other2 < other3)
                        rel3 = -1;
                    else
                    if (other2 > other3)
                        rel3 = 1;
                    else
                        rel3 = 0;
                    i2 = rel3;
                    if (i2 < 0)
                        return i2;
                    else
                        return i2 > 0 ? i2 : 0;
                }
            }
        }
    }
    /// <summary>
    /// Folds afterName, beforeName and wbsNodeId in that order, wrapping on overflow. Equal
    /// instances produce equal hashes because the same three fields drive Equals.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return 0;
        else
        {
            int rel = 0;
            rel = unchecked(-1640531527 + afterNameField + ((rel << 6) + (rel >> 2)));
            rel = unchecked(-1640531527 + beforeNameField + ((rel << 6) + (rel >> 2)));
            return unchecked(-1640531527 + wbsNodeIdField + ((rel << 6) + (rel >> 2)));
        }
    }
    public sealed override int GetHashCode()
    {
        return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Returns true only for a WbsNodeNameChangedEvent whose three fields all match; other types
    /// and null give false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return obj == null;
        else
        {
            Da.WbsNodeNameChangedEvent other;
            if ((other = obj as Da.WbsNodeNameChangedEvent) != null)
            {
                if (wbsNodeIdField == other.wbsNodeIdField)
                {
                    if (beforeNameField == other.beforeNameField)
                        return afterNameField == other.afterNameField;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Typed equality that stops at the first differing field; a null argument gives false.
    /// </summary>
    public bool Equals(Da.WbsNodeNameChangedEvent obj)
    {
        if (this == null)
            return obj == null;
        else
        if (obj != null)
        {
            if (wbsNodeIdField == obj.wbsNodeIdField)
            {
                if (beforeNameField == obj.beforeNameField)
                    return afterNameField == obj.afterNameField;
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;
    }
    /// <summary>
    /// An as check followed by the typed Equals, so values of other types are never equal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        Da.WbsNodeNameChangedEvent other;
        if ((other = obj as Da.WbsNodeNameChangedEvent) != null)
            return Equals(other);
        else
            return false;
    }
}

/// <summary>The rest of <see cref="LagChangedEvent"/>'s comparison after relId: predId, succId, beforeLag, afterLag.</summary>
internal static class LagChangedEventComparison
{
    /// <summary>
    /// Each step uses Int32.CompareTo and returns at the first non-zero result, so only the sign is
    /// meaningful. The caller has already settled relId, so this method begins at predId.
    /// </summary>
    internal static int CompareRemaining(LagChangedEvent x, LagChangedEvent y, object _)
    {
        int c = x.predIdField.CompareTo(y.predIdField);
        if (c != 0) return c;
        c = x.succIdField.CompareTo(y.succIdField);
        if (c != 0) return c;
        c = x.beforeLagField.CompareTo(y.beforeLagField);
        // afterLag decides the order only when predId, succId and beforeLag all tie. A full tie
        // returns 0, which matches LagChangedEvent.Equals.
        return c != 0 ? c : x.afterLagField.CompareTo(y.afterLagField);
    }

    /// <summary>
    /// Entry point for the structural CompareTo. It forwards to CompareRemaining, which keeps both
    /// comparison overloads of LagChangedEvent in agreement.
    /// </summary>
    internal static int CompareRemainingStructural(LagChangedEvent x, LagChangedEvent y, object _) => CompareRemaining(x, y, null);
}
