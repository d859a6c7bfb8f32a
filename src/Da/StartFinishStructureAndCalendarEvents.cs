/*
 * Holds event payloads for activity start and finish times, schedule-structure change batches and
 * calendar version edits, as five record types: two structs and three sealed classes. Each
 * constructor stores its arguments into internal backing fields, and public getter properties read
 * them back; nothing else in these types writes those fields. Every type provides equality,
 * hashing and ordering. Comparisons go field by field in declaration order and stop at the first
 * difference, equality needs every field to match, and hashes fold the fields from last to first
 * with one shared mixing step, so equal values hash alike. Batch fields defer to the batch type's
 * own comparison and equality, and batch arrays go through FSharp.Core's generic routines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;


namespace Da 
{
  /// <summary>
  /// Value-type record that pairs an activity id with its actual start. Being a struct, it is
  /// copied on assignment, and its default value has both fields zero.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.Struct]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public struct ActivityStartedEvent : IEquatable<ActivityStartedEvent>, IStructuralEquatable, IComparable<ActivityStartedEvent>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing field for actId. The attribute hides it in the debugger so that only the property
    /// shows.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int actIdValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int actualStartValue;

    /// <summary>
    /// The field index 0 marks this as the first record field, which is also the first key that
    /// CompareTo checks.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int actId
    {
      get { return actIdValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int actualStart
    {
      get { return actualStartValue; }
    }

    public ActivityStartedEvent(int actId, int actualStart)
    {
      actIdValue = actId;
      actualStartValue = actualStart;
    }

    /// <summary>
    /// Formats the value with FSharp.Core's "%+A" printf pattern, which prints the record together
    /// with its field names. Each call builds a new format object.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityStartedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityStartedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.ActivityStartedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic order: actId first, and actualStart only when the ids tie. For example, (3,10)
    /// against (3,7) gives 1, and (2,99) against (3,0) gives -1 without reading either start.
    /// </summary>
    public int CompareTo(ActivityStartedEvent obj)
    {
      int num = 0;
      int num2 = this.actIdValue;
      int num3 = obj.actIdValue;
      // Explicit < and > tests give exactly -1, 0 or 1, and they cannot overflow the way
      // subtracting two ints near the range ends can.
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      // Any nonzero actId result decides the order, in either direction.
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      // Reached only when the actIds are equal, so the start values break the tie.
      num2 = this.actualStartValue;
      num3 = obj.actualStartValue;
      return ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
    }

    /// <summary>
    /// The unboxing cast throws on null and on any other type, so this overload only orders boxed
    /// ActivityStartedEvent values.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((ActivityStartedEvent)obj);
    }

    /// <summary>
    /// The comparer goes unused because both fields are ints, so the result always matches the
    /// typed CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ActivityStartedEvent activityStartedEvent = (ActivityStartedEvent)obj;
      int num = 0;
      int num2 = this.actIdValue;
      int num3 = activityStartedEvent.actIdValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      num2 = this.actualStartValue;
      num3 = activityStartedEvent.actualStartValue;
      return ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
    }

    /// <summary>
    /// Mixes actualStart first and actId second. Each step adds the constant, the field, and the
    /// running value shifted left 6 plus shifted right 2 (arithmetic shift for negatives), and int
    /// overflow wraps. With num starting at 0, the first step reduces to -1640531527 + actualStart:
    /// a start of 5 gives -1640531522, which then seeds the actId step. The comparer is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = -1640531527 + actualStartValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + actIdValue + (((num << 6) + (num >> 2)));
      return num;
    }

    /// <summary>
    /// Passes FSharp.Core's generic equality comparer, which the overload above ignores, so both
    /// hash forms always agree.
    /// </summary>
    public override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The type test fails for null or for any other type, and the method then returns false rather
    /// than throwing as CompareTo(object) does.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      bool flag = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<ActivityStartedEvent>(obj);
      if (!flag)
      {
        return false;
      }

      ActivityStartedEvent activityStartedEvent = (ActivityStartedEvent)obj;
      // actId is checked first, so a mismatch there returns false without reading the start
      // values.
      if (this.actIdValue == activityStartedEvent.actIdValue)
      {
        return this.actualStartValue == activityStartedEvent.actualStartValue;
      }

      return false;
    }


    /// <summary>
    /// True exactly when CompareTo would return 0, which keeps equality consistent with ordering
    /// and hashing.
    /// </summary>
    public bool Equals(ActivityStartedEvent obj)
    {
      if (this.actIdValue == obj.actIdValue)
      {
        return this.actualStartValue == obj.actualStartValue;
      }

      return false;
    }

    /// <summary>
    /// Boxed entry point: it type-tests and then reuses the typed Equals, so null or a different
    /// type yields false.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool flag = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<ActivityStartedEvent>(obj);
      if (flag)
      {
        return this.Equals((ActivityStartedEvent)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Value-type record with the same layout and rules as ActivityStartedEvent, but holding an
  /// actual finish. It is a separate type, so a finish and a start carrying the same two numbers
  /// are never Equal, and comparing them throws.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.Struct]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public struct ActivityFinishedEvent : IEquatable<ActivityFinishedEvent>, IStructuralEquatable, IComparable<ActivityFinishedEvent>, IComparable, IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int actIdValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int actualFinishValue;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int actId
    {
      get { return actIdValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int actualFinish
    {
      get { return actualFinishValue; }
    }

    public ActivityFinishedEvent(int actId, int actualFinish)
    {
      actIdValue = actId;
      actualFinishValue = actualFinish;
    }

    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityFinishedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.ActivityFinishedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.ActivityFinishedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Ordered by actId, then by actualFinish. For example, (4,20) against (4,20) gives 0, and
    /// (4,20) against (5,1) gives -1.
    /// </summary>
    public int CompareTo(ActivityFinishedEvent obj)
    {
      int num = 0;
      int num2 = this.actIdValue;
      int num3 = obj.actIdValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      num2 = this.actualFinishValue;
      num3 = obj.actualFinishValue;
      return ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
    }

    /// <summary>
    /// The cast throws for null, and for an ActivityStartedEvent even when its fields match.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((ActivityFinishedEvent)obj);
    }

    /// <summary>
    /// The comparer plays no part, since only int fields are compared.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ActivityFinishedEvent activityFinishedEvent = (ActivityFinishedEvent)obj;
      int num = 0;
      int num2 = this.actIdValue;
      int num3 = activityFinishedEvent.actIdValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      num2 = this.actualFinishValue;
      num3 = activityFinishedEvent.actualFinishValue;
      return ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
    }

    /// <summary>
    /// Folds actualFinish first and then actId, using the same mixing step as the start event. The
    /// comparer is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = -1640531527 + actualFinishValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + actIdValue + (((num << 6) + (num >> 2)));
      return num;
    }

    public override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false for any other type, including an ActivityStartedEvent with identical numbers.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      bool flag = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<ActivityFinishedEvent>(obj);
      if (!flag)
      {
        return false;
      }

      ActivityFinishedEvent activityFinishedEvent = (ActivityFinishedEvent)obj;
      if (this.actIdValue == activityFinishedEvent.actIdValue)
      {
        return this.actualFinishValue == activityFinishedEvent.actualFinishValue;
      }

      return false;
    }

    public bool Equals(ActivityFinishedEvent obj)
    {
      if (this.actIdValue == obj.actIdValue)
      {
        return this.actualFinishValue == obj.actualFinishValue;
      }

      return false;
    }

    public override bool Equals(object obj)
    {
      bool flag = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<ActivityFinishedEvent>(obj);
      if (flag)
      {
        return this.Equals((ActivityFinishedEvent)obj);
      }

      return false;
    }
  }


  /// <summary>
  /// Reference-type record that pairs a source project number with one StructureChangeBatch. Its
  /// equality, ordering and hash extend to the batch through the batch's own methods.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class StructureChangedEvent : IEquatable<StructureChangedEvent>, IStructuralEquatable, IComparable<StructureChangedEvent>, IComparable, IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int sourceProjectValue;
    /// <summary>
    /// Holds whatever batch was passed to the constructor, which does no checking.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Da.ScheduleStructure.StructureChangeBatch batchValue;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int sourceProject
    {
      get { return sourceProjectValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Da.ScheduleStructure.StructureChangeBatch batch
    {
      get { return batchValue; }
    }

    public StructureChangedEvent(int sourceProject, global::Da.ScheduleStructure.StructureChangeBatch batch)
    {
      sourceProjectValue = sourceProject;
      batchValue = batch;
    }

    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.StructureChangedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.StructureChangedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.StructureChangedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by sourceProject, then hands ties to the batch's comparison using FSharp.Core's
    /// generic comparer. A null argument sorts before any instance, so x.CompareTo(null) returns 1.
    /// </summary>
    public int CompareTo(StructureChangedEvent obj)
    {
      if (this == null)
      {
        if (obj == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        // A non-null receiver against a null argument gives 1, which places nulls first.
        if (obj == null)
        {
          return 1;
        }
      }

      int num = 0;
      int num2 = this.sourceProjectValue;
      int num3 = obj.sourceProjectValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      // This overload receives no comparer, so it supplies the generic one for the batch
      // comparison.
      IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      global::Da.ScheduleStructure.StructureChangeBatch structureChangeBatch = this.batchValue;
      global::Da.ScheduleStructure.StructureChangeBatch structureChangeBatch2 = obj.batchValue;
      return structureChangeBatch.CompareTo(structureChangeBatch2, genericComparer);
    }

    /// <summary>
    /// The reference cast lets null through, and null reaches the null branch and returns 1.
    /// Objects of other types throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((StructureChangedEvent)obj);
    }

    /// <summary>
    /// Same ordering as the typed overload, but the caller's comparer is forwarded into the batch
    /// comparison. A custom comparer therefore affects only the batch part, since sourceProject is
    /// compared directly.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      StructureChangedEvent structureChangedEvent = (StructureChangedEvent)obj;
      if (this == null)
      {
        if ((StructureChangedEvent)obj == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        if ((StructureChangedEvent)obj == null)
        {
          return 1;
        }
      }

      int num = 0;
      int num2 = this.sourceProjectValue;
      int num3 = structureChangedEvent.sourceProjectValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      global::Da.ScheduleStructure.StructureChangeBatch structureChangeBatch = this.batchValue;
      global::Da.ScheduleStructure.StructureChangeBatch structureChangeBatch2 = structureChangedEvent.batchValue;
      return structureChangeBatch.CompareTo(structureChangeBatch2, comp);
    }

    /// <summary>
    /// Hashes the batch under the supplied comparer first, then mixes in sourceProject with the
    /// shared step. The result agrees with Equals(object, comp), which checks the same two fields.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }

      int num = 0;
      num = -1640531527 + batchValue.GetHashCode(comp) + (((num << 6) + (num >> 2)));
      num = -1640531527 + sourceProjectValue + (((num << 6) + (num >> 2)));
      return num;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The as-cast yields null for other types, so those compare unequal instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
      {
        return obj == null;
      }

      StructureChangedEvent structureChangedEvent = obj as StructureChangedEvent;
      if (structureChangedEvent != null)
      {
        // The project numbers must match before the batch is consulted, and the batch comparison
        // uses the caller's comparer.
        if (this.sourceProjectValue == structureChangedEvent.sourceProjectValue)
        {
          global::Da.ScheduleStructure.StructureChangeBatch structureChangeBatch = this.batchValue;
          global::Da.ScheduleStructure.StructureChangeBatch structureChangeBatch2 = structureChangedEvent.batchValue;
          return structureChangeBatch.Equals(structureChangeBatch2, comp);
        }

        return false;
      }

      return false;
    }


    /// <summary>
    /// Unlike the comparer overload, this one relies on the batch's own Equals. A null argument
    /// returns false.
    /// </summary>
    public bool Equals(StructureChangedEvent obj)
    {
      if (this == null)
      {
        return obj == null;
      }

      if (obj != null)
      {
        if (this.sourceProjectValue == obj.sourceProjectValue)
        {
          return this.batchValue.Equals(obj.batchValue);
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Routes through the typed Equals after the as-cast, so null and other types give false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      StructureChangedEvent structureChangedEvent = obj as StructureChangedEvent;
      if (structureChangedEvent != null)
      {
        return this.Equals(structureChangedEvent);
      }

      return false;
    }
  }

  /// <summary>
  /// Reference-type record that holds a source project, an array of structure-change batches, and
  /// before and after structure numbers. Equality, ordering and hashing treat the array by content
  /// through FSharp.Core's generic routines, not by reference.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class StructureInvertedEvent : IEquatable<StructureInvertedEvent>, IStructuralEquatable, IComparable<StructureInvertedEvent>, IComparable, IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int sourceProjectValue;
    /// <summary>
    /// The constructor keeps the caller's array reference, so any later writes to that array change
    /// this event's equality, ordering and hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Da.ScheduleStructure.StructureChangeBatch[] batchesValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int beforeStructureValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int afterStructureValue;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int sourceProject
    {
      get { return sourceProjectValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Da.ScheduleStructure.StructureChangeBatch[] batches
    {
      get { return batchesValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int beforeStructure
    {
      get { return beforeStructureValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int afterStructure
    {
      get { return afterStructureValue; }
    }

    public StructureInvertedEvent(int sourceProject, global::Da.ScheduleStructure.StructureChangeBatch[] batches, int beforeStructure, int afterStructure)
    {
      sourceProjectValue = sourceProject;
      batchesValue = batches;
      beforeStructureValue = beforeStructure;
      afterStructureValue = afterStructure;
    }

    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.StructureInvertedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.StructureInvertedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.StructureInvertedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Shared by both CompareTo overloads. It compares sourceProject, then the batches under comp,
    /// then beforeStructure, then afterStructure, and returns the first nonzero result. For
    /// example, with equal projects and batches, before values of 3 against 5 give -1, and
    /// afterStructure is never read.
    /// </summary>
    private static int CompareFields(IComparer comp, StructureInvertedEvent x, StructureInvertedEvent y)
    {
      int num = ((x.sourceProjectValue < y.sourceProjectValue) ? -1 : ((x.sourceProjectValue > y.sourceProjectValue) ? 1 : 0));
      if (num != 0)
      {
        return num;
      }

      // FSharp.Core's generic comparison compares the two arrays structurally, applying comp to
      // the elements, instead of comparing references.
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Da.ScheduleStructure.StructureChangeBatch[]>(comp, x.batchesValue, y.batchesValue);
      if (num != 0)
      {
        return num;
      }

      num = ((x.beforeStructureValue < y.beforeStructureValue) ? -1 : ((x.beforeStructureValue > y.beforeStructureValue) ? 1 : 0));
      if (num != 0)
      {
        return num;
      }

      return ((x.afterStructureValue < y.afterStructureValue) ? -1 : ((x.afterStructureValue > y.afterStructureValue) ? 1 : 0));
    }

    /// <summary>
    /// Nulls sort first. The typed overload fixes the comparer to FSharp.Core's generic one.
    /// </summary>
    public int CompareTo(StructureInvertedEvent obj)
    {
      if (this == null)
      {
        if (obj == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        if (obj == null)
        {
          return 1;
        }
      }

      return CompareFields(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this, obj);
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((StructureInvertedEvent)obj);
    }

    /// <summary>
    /// Same null handling, but the caller's comparer reaches the array comparison. Non-matching
    /// types make the initial cast throw.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      StructureInvertedEvent structureInvertedEvent = (StructureInvertedEvent)obj;
      if (this == null)
      {
        if ((StructureInvertedEvent)obj == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        if ((StructureInvertedEvent)obj == null)
        {
          return 1;
        }
      }

      return CompareFields(comp, this, structureInvertedEvent);
    }

    /// <summary>
    /// Folds afterStructure, beforeStructure, the array hash and then sourceProject, the reverse of
    /// declaration order. The array is hashed by content, so two distinct arrays with equal
    /// elements produce the same hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }

      int num = 0;
      num = -1640531527 + afterStructureValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + beforeStructureValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.ScheduleStructure.StructureChangeBatch[]>(comp, batchesValue) + (((num << 6) + (num >> 2)));
      num = -1640531527 + sourceProjectValue + (((num << 6) + (num >> 2)));
      return num;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks sourceProject, then the arrays by content under comp, then both structure numbers. It
    /// returns false at the first mismatch or when the argument is not this type.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
      {
        return obj == null;
      }

      StructureInvertedEvent structureInvertedEvent = obj as StructureInvertedEvent;
      if (structureInvertedEvent != null)
      {
        if (this.sourceProjectValue == structureInvertedEvent.sourceProjectValue)
        {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Da.ScheduleStructure.StructureChangeBatch[]>(comp, batchesValue, structureInvertedEvent.batchesValue))
          {
            if (this.beforeStructureValue == structureInvertedEvent.beforeStructureValue)
            {
              return this.afterStructureValue == structureInvertedEvent.afterStructureValue;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Checks the same four fields, but compares the arrays with FSharp.Core's ER generic equality,
    /// which takes no comparer argument.
    /// </summary>
    public bool Equals(StructureInvertedEvent obj)
    {
      if (this == null)
      {
        return obj == null;
      }

      if (obj != null)
      {
        if (this.sourceProjectValue == obj.sourceProjectValue)
        {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.ScheduleStructure.StructureChangeBatch[]>(batchesValue, obj.batchesValue))
          {
            if (this.beforeStructureValue == obj.beforeStructureValue)
            {
              return this.afterStructureValue == obj.afterStructureValue;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// The as-cast maps null and other types to false; everything else goes to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      StructureInvertedEvent structureInvertedEvent = obj as StructureInvertedEvent;
      if (structureInvertedEvent != null)
      {
        return this.Equals(structureInvertedEvent);
      }

      return false;
    }
  }

  /// <summary>
  /// Reference-type record that holds a calendar id plus version and processed ids from before and
  /// after an edit. All five fields are ints, so the comparer arguments never change any result.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class CalendarEditedEvent : IEquatable<CalendarEditedEvent>, IStructuralEquatable, IComparable<CalendarEditedEvent>, IComparable, IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int calIdValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int beforeVersionIdValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int beforeProcessedIdValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int afterVersionIdValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int afterProcessedIdValue;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int calId
    {
      get { return calIdValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int beforeVersionId
    {
      get { return beforeVersionIdValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int beforeProcessedId
    {
      get { return beforeProcessedIdValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int afterVersionId
    {
      get { return afterVersionIdValue; }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public int afterProcessedId
    {
      get { return afterProcessedIdValue; }
    }

    public CalendarEditedEvent(int calId, int beforeVersionId, int beforeProcessedId, int afterVersionId, int afterProcessedId)
    {
      calIdValue = calId;
      beforeVersionIdValue = beforeVersionId;
      beforeProcessedIdValue = beforeProcessedId;
      afterVersionIdValue = afterVersionId;
      afterProcessedIdValue = afterProcessedId;
    }

    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.CalendarEditedEvent, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.CalendarEditedEvent, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.CalendarEditedEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares the four fields after calId in declaration order and returns the first nonzero
    /// result. It never reads calId, so callers must already have found the calIds equal.
    /// </summary>
    private static int CompareRemainingFields(CalendarEditedEvent x, CalendarEditedEvent y)
    {
      int num = ((x.beforeVersionIdValue < y.beforeVersionIdValue) ? -1 : ((x.beforeVersionIdValue > y.beforeVersionIdValue) ? 1 : 0));
      if (num != 0)
      {
        return num;
      }

      num = ((x.beforeProcessedIdValue < y.beforeProcessedIdValue) ? -1 : ((x.beforeProcessedIdValue > y.beforeProcessedIdValue) ? 1 : 0));
      if (num != 0)
      {
        return num;
      }

      num = ((x.afterVersionIdValue < y.afterVersionIdValue) ? -1 : ((x.afterVersionIdValue > y.afterVersionIdValue) ? 1 : 0));
      if (num != 0)
      {
        return num;
      }

      return ((x.afterProcessedIdValue < y.afterProcessedIdValue) ? -1 : ((x.afterProcessedIdValue > y.afterProcessedIdValue) ? 1 : 0));
    }

    /// <summary>
    /// Orders by calId and then by the helper. For example, (7,1,1,2,2) against (7,1,1,3,0) ties on
    /// calId and on the before pair, then afterVersionId 2 &lt; 3 gives -1, and afterProcessedId is
    /// never read.
    /// </summary>
    public int CompareTo(CalendarEditedEvent obj)
    {
      if (this == null)
      {
        if (obj == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        // A non-null receiver against a null argument returns 1, so nulls sort first.
        if (obj == null)
        {
          return 1;
        }
      }

      int num = 0;
      int num2 = this.calIdValue;
      int num3 = obj.calIdValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      // Reached only on a calId tie, which meets the helper's precondition.
      return CompareRemainingFields(this, obj);
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((CalendarEditedEvent)obj);
    }

    /// <summary>
    /// Same order as the typed overload; comp is not used because every field is an int.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      CalendarEditedEvent calendarEditedEvent = (CalendarEditedEvent)obj;
      if (this == null)
      {
        if ((CalendarEditedEvent)obj == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        if ((CalendarEditedEvent)obj == null)
        {
          return 1;
        }
      }

      int num = 0;
      int num2 = this.calIdValue;
      int num3 = calendarEditedEvent.calIdValue;
      int num1 = ((num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0));
      num = num1;
      if (num < 0)
      {
        return num1;
      }
      else
      {
        if (num > 0)
        {
          return num1;
        }
      }

      return CompareRemainingFields(this, calendarEditedEvent);
    }

    /// <summary>
    /// Five mixing steps run from afterProcessedId back to calId. Any change to the field list must
    /// be mirrored here, in both Equals overloads and in the comparison helper.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }

      int num = 0;
      num = -1640531527 + afterProcessedIdValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + afterVersionIdValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + beforeProcessedIdValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + beforeVersionIdValue + (((num << 6) + (num >> 2)));
      num = -1640531527 + calIdValue + (((num << 6) + (num >> 2)));
      return num;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Requires all five ints to match in declaration order, and returns false at the first
    /// mismatch, for null, or for another type.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
      {
        return obj == null;
      }

      CalendarEditedEvent calendarEditedEvent = obj as CalendarEditedEvent;
      if (calendarEditedEvent != null)
      {
        if (this.calIdValue == calendarEditedEvent.calIdValue)
        {
          if (this.beforeVersionIdValue == calendarEditedEvent.beforeVersionIdValue)
          {
            if (this.beforeProcessedIdValue == calendarEditedEvent.beforeProcessedIdValue)
            {
              if (this.afterVersionIdValue == calendarEditedEvent.afterVersionIdValue)
              {
                return this.afterProcessedIdValue == calendarEditedEvent.afterProcessedIdValue;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Same five-field check without a comparer. A null argument returns false.
    /// </summary>
    public bool Equals(CalendarEditedEvent obj)
    {
      if (this == null)
      {
        return obj == null;
      }

      if (obj != null)
      {
        if (this.calIdValue == obj.calIdValue)
        {
          if (this.beforeVersionIdValue == obj.beforeVersionIdValue)
          {
            if (this.beforeProcessedIdValue == obj.beforeProcessedIdValue)
            {
              if (this.afterVersionIdValue == obj.afterVersionIdValue)
              {
                return this.afterProcessedIdValue == obj.afterProcessedIdValue;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Delegates to the typed Equals after the as-cast, so null and other types yield false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      CalendarEditedEvent calendarEditedEvent = obj as CalendarEditedEvent;
      if (calendarEditedEvent != null)
      {
        return this.Equals(calendarEditedEvent);
      }

      return false;
    }
  }
}
