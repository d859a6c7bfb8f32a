/*
 * Holds an immutable record of four values (a column header node id, a revision kind, a revision
 * count and a node description) with structural equality, ordering and hashing. The constructor
 * sets every field, and the properties only read them. Ordering is lexicographic in declaration
 * order, and hashing folds the fields in reverse. Two derived properties read only revisionKind:
 * IsSortable flags certain kind tags as unsortable, and Discriminant converts the kind into the
 * shared enum through SyntheticEventKindModule.
 */
namespace Da
{
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

[Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class ScheduleRevisionGroupProps : IEquatable<ScheduleRevisionGroupProps>, IStructuralEquatable, IComparable<ScheduleRevisionGroupProps>, IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// Written only in the constructor, so the grouping key and its count never change after
    /// creation.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _columnHeaderNodeId;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal SyntheticEventKind _revisionKind;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _numRevisions;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TimelineNodeDescription _description;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int columnHeaderNodeId
{
  get
  { return this._columnHeaderNodeId; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public SyntheticEventKind revisionKind
{
  get
  { return this._revisionKind; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int numRevisions
{
  get
  { return this._numRevisions; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public TimelineNodeDescription description
{
  get
  { return this._description; }
}

    /// <summary>
    /// No validation is done, so a negative numRevisions or a null kind or description is stored as
    /// given. A null nested value throws once comparison, equality or hashing calls into it.
    /// </summary>
    public ScheduleRevisionGroupProps(int columnHeaderNodeId, SyntheticEventKind revisionKind, int numRevisions, TimelineNodeDescription description)
{
  this._columnHeaderNodeId = columnHeaderNodeId;
  this._revisionKind = revisionKind;
  this._numRevisions = numRevisions;
  this._description = description;
}

        public override string ToString()
{
  return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleRevisionGroupProps, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ScheduleRevisionGroupProps, string>, Microsoft.FSharp.Core.Unit, string, string, ScheduleRevisionGroupProps>("%+A")).Invoke(this);
}

        /// <summary>
        /// Orders by columnHeaderNodeId, then revisionKind, numRevisions and description. Two
        /// groups under the same header with the same kind are therefore ordered by their revision
        /// count.
        /// </summary>
        public int CompareTo(ScheduleRevisionGroupProps obj)
        {
            if (this == null)
                return obj != null ? -1 : 0;
            else
            {
                ScheduleRevisionGroupProps revisionGroupProps = obj;
                // Any instance sorts after null.
                if (object.ReferenceEquals(revisionGroupProps, null))
                    return 1;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num1 = this.columnHeaderNodeId;
                int columnHeaderNodeId = revisionGroupProps.columnHeaderNodeId;
                int num2;
                // A three-way test rather than subtraction, which keeps extreme ids from
                // overflowing. Ids 7 and 2 give 1 straight away.
                if (num1 < columnHeaderNodeId)
                    num2 = -1;
                else
                    num2 = num1 > columnHeaderNodeId ? 1 : 0;
                int num3;
                if (num2 != 0)
                    num3 = num2;
                else
                {
                    IComparer comp1 = genericComparer;
                    SyntheticEventKind revisionKind1 = this.revisionKind;
                    SyntheticEventKind revisionKind2 = revisionGroupProps.revisionKind;
                    int num4 = ((IStructuralComparable) revisionKind1).CompareTo(revisionKind2, comp1);
                    if (num4 != 0)
                        num3 = num4;
                    else
                    {
                        IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                        int num5 = this.numRevisions;
                        int numRevisions = revisionGroupProps.numRevisions;
                        int num6;
                        // Reached only when header and kind tie. With counts 4 and 4 the result is
                        // 0, and the description decides.
                        if (num5 < numRevisions)
                            num6 = -1;
                        else
                            num6 = num5 > numRevisions ? 1 : 0;
                        int num7;
                        if (num6 != 0)
                            num7 = num6;
                        else
                        {
                            IComparer comp2 = genericComparer1;
                            TimelineNodeDescription description1 = this.description;
                            TimelineNodeDescription description2 = revisionGroupProps.description;
                            num7 = ((IStructuralComparable) description1).CompareTo(description2, comp2);
                        }
                        num3 = num7;
                    }
                }
                return num3;
            }
        }

        /// <summary>
        /// Any non-null argument of another type raises InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((ScheduleRevisionGroupProps)obj);

        /// <summary>
        /// Uses the same order as the typed overload but hands the caller's comparer to
        /// revisionKind and description.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ScheduleRevisionGroupProps revisionGroupProps = (ScheduleRevisionGroupProps) obj;
            if (this == null)
                return revisionGroupProps != null ? -1 : 0;
            if (object.ReferenceEquals(revisionGroupProps, null))
                return 1;
            int num1 = this.columnHeaderNodeId;
            int columnHeaderNodeId = revisionGroupProps.columnHeaderNodeId;
            int num2;
            if (num1 < columnHeaderNodeId)
                num2 = -1;
            else
                num2 = num1 > columnHeaderNodeId ? 1 : 0;
            if (num2 != 0)
                return num2;
            int num3 = this.revisionKind.CompareTo(revisionGroupProps.revisionKind, comp);
            if (num3 != 0)
                return num3;
            int num4 = this.numRevisions;
            int numRevisions = revisionGroupProps.numRevisions;
            int num5;
            if (num4 < numRevisions)
                num5 = -1;
            else
                num5 = num4 > numRevisions ? 1 : 0;
            if (num5 != 0)
                return num5;
            return this.description.CompareTo(revisionGroupProps.description, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            int num = 0;
            // Folds description, numRevisions, revisionKind and then columnHeaderNodeId, using
            // constant + part + (num << 6) + (num >> 2) in each step. With num = 0 the first value
            // is -1640531527 + the description hash.
            num = -1640531527 + (this.description.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.numRevisions + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.revisionKind.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.columnHeaderNodeId + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Uses F# generic equality for nested fields, which matches the field-by-field Equals
        /// overloads.
        /// </summary>
        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            // A different type or null fails the cast and gives false.
            ScheduleRevisionGroupProps revisionGroupProps = obj as ScheduleRevisionGroupProps;
            if (revisionGroupProps is null)
                return false;
            if (this.columnHeaderNodeId != revisionGroupProps.columnHeaderNodeId)
                return false;
            if (!this.revisionKind.Equals(revisionGroupProps.revisionKind, comp))
                return false;
            if (this.numRevisions != revisionGroupProps.numRevisions)
                return false;
            return this.description.Equals(revisionGroupProps.description, comp);
        }

        public bool IsSortable
{
  get
  {
    SyntheticEventKind syntheticEventKind = this.revisionKind;
    // Only the tag of revisionKind matters here. Tags 1, 13 and 14 make a group unsortable, and
    // every other tag, including any added later, counts as sortable.
    switch (syntheticEventKind.Tag)
    {
      case 1:
      case 13:
      case 14:
        return false;
      default:
        return true;
    }
  }
}

        public Shared.RevisionKind Discriminant
        {
            // Computed on each read, with no caching. The result depends entirely on how
            // toSharedEnum maps the current kind.
            get => SyntheticEventKindModule.toSharedEnum(this.revisionKind);
        }

        /// <summary>
        /// Compares the two integer fields and the kind before the description, and returns at the
        /// first mismatch.
        /// </summary>
        public bool Equals(ScheduleRevisionGroupProps obj)
        {
            if (this == null)
                return obj == null;
            if (obj is null)
                return false;
            if (this.columnHeaderNodeId != obj.columnHeaderNodeId || !this.revisionKind.Equals(obj.revisionKind) || this.numRevisions != obj.numRevisions)
                return false;
            return this.description.Equals(obj.description);
        }

        /// <summary>
        /// Null or a different type goes through the "as" cast and yields false.
        /// </summary>
        public sealed override bool Equals(object obj) => this.Equals(obj as ScheduleRevisionGroupProps);
    }
}
