/*
 * Models a closed set of seven timeline node kinds as an F# sum type, where each kind wraps
 * exactly one props object. Callers build values through the static New* factories. Each factory
 * calls a nested case class whose constructor stamps a fixed integer tag into the shared base
 * field. Equality, ordering and hashing all branch on that tag first and only then hand off to the
 * wrapped props object, so two nodes can match only when they are the same kind. The nested proxy
 * classes only shape what a debugger shows.
 */
namespace Da
{
  using Microsoft.FSharp.Core;
  
  /// <summary>
  /// The CompilationMapping SumType attribute lets F# code treat this class as a union with pattern
  /// matching. DebuggerDisplay sends the debugger's one-line summary through __DebugDisplay instead
  /// of ToString.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class TimelineNodeType : global::System.IEquatable<TimelineNodeType>, global::System.Collections.IStructuralEquatable, global::System.IComparable<TimelineNodeType>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Holds the case discriminator and is written only by the constructor. The seven nested case
    /// constructors pass 0 through 6. Every Is* property, switch, comparison and hash in this class
    /// reads it before touching any case data.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TimelineNodeType(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// This factory is the public way to build tag 0. The index in its CompilationMapping attribute
    /// matches the tag that the TimelinePeriod constructor passes to the base. The item is stored
    /// as given.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static TimelineNodeType NewTimelinePeriod(TimelinePeriodProps item)
    {
      return new TimelineNodeType.TimelinePeriod(item);
    }

    /// <summary>
    /// Tests the tag number rather than the runtime type, so it agrees with the switches below as
    /// long as each case class keeps passing its own constant.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTimelinePeriod
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 0;
      }
    }

    /// <summary>
    /// Builds tag 1. The wrapped TimelineInstantProps becomes the only data the node carries, and
    /// it is readable later through the case's Item property.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static TimelineNodeType NewTimelineInstant(TimelineInstantProps item)
    {
      return new TimelineNodeType.TimelineInstant(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTimelineInstant
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Builds tag 2, wrapping a ProgressIntervalProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    public static TimelineNodeType NewProgressInterval(ProgressIntervalProps item)
    {
      return new TimelineNodeType.ProgressInterval(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsProgressInterval
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 2;
      }
    }

    /// <summary>
    /// Builds tag 3, wrapping a ScheduleRevisedEventProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    public static TimelineNodeType NewScheduleRevisedEvent(ScheduleRevisedEventProps item)
    {
      return new TimelineNodeType.ScheduleRevisedEvent(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsScheduleRevisedEvent
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 3;
      }
    }

    /// <summary>
    /// Builds tag 4, wrapping an EngineEventProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    public static TimelineNodeType NewEngineEvent(EngineEventProps item)
    {
      return new TimelineNodeType.EngineEvent(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsEngineEvent
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 4;
      }
    }

    /// <summary>
    /// Builds tag 5, wrapping a ScheduleRevisionGroupProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
    public static TimelineNodeType NewScheduleRevisionGroup(ScheduleRevisionGroupProps item)
    {
      return new TimelineNodeType.ScheduleRevisionGroup(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsScheduleRevisionGroup
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 5;
      }
    }

    /// <summary>
    /// Builds tag 6, the highest tag, wrapping a ScheduleRevisionProps. Because cross-kind ordering
    /// uses tag difference, this kind sorts after every other kind.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
    public static TimelineNodeType NewScheduleRevision(ScheduleRevisionProps item)
    {
      return new TimelineNodeType.ScheduleRevision(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsScheduleRevision
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 6;
      }
    }

    /// <summary>
    /// Public view of the discriminator. F# pattern matching and the switches in this class
    /// dispatch on it, so a case's tag must not change once assigned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this._tag;
      }
    }

    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Renders the node with F# structured printf formatting for debugger windows. It uses a
      // different format string from ToString, so the debugger text may differ from what ToString
      // returns.
      return ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<TimelineNodeType, string>>(new PrintfFormat<FSharpFunc<TimelineNodeType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Uses F# %+A structured formatting, which prints the case name followed by the wrapped
      // props value.
      return ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<TimelineNodeType, string>>(new PrintfFormat<FSharpFunc<TimelineNodeType, string>, Unit, string, string, TimelineNodeType>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders first by kind, then by content. Nodes of different kinds compare by tag alone, and
    /// nodes of the same kind defer to the wrapped props' own comparison.
    /// </summary>
    public int CompareTo(TimelineNodeType obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // When the tags differ, the result is tag1 - tag2, so the item contents are never
          // consulted. For example, a TimelinePeriod (0) against a ScheduleRevision (6) gives -6,
          // and an EngineEvent (4) against a TimelineInstant (1) gives 3.
          int tag1 = this._tag;
          int tag2 = obj._tag;
          if (tag1 == tag2)
          {
            // The tags are equal here, so the cast of obj to the same case class as this matches
            // the case just selected.
            switch (this.Tag)
            {
              // Tags 1 to 6 call the props' one-argument CompareTo. Their ordering rules are
              // whatever those props types define.
              case 1:
                TimelineNodeType.TimelineInstant timelineInstant1 = (TimelineNodeType.TimelineInstant) this;
                TimelineNodeType.TimelineInstant timelineInstant2 = (TimelineNodeType.TimelineInstant) obj;
                return timelineInstant1.item.CompareTo(timelineInstant2.item);
              case 2:
                TimelineNodeType.ProgressInterval progressInterval1 = (TimelineNodeType.ProgressInterval) this;
                TimelineNodeType.ProgressInterval progressInterval2 = (TimelineNodeType.ProgressInterval) obj;
                return progressInterval1.item.CompareTo(progressInterval2.item);
              case 3:
                TimelineNodeType.ScheduleRevisedEvent revisedEvent1 = (TimelineNodeType.ScheduleRevisedEvent) this;
                TimelineNodeType.ScheduleRevisedEvent revisedEvent2 = (TimelineNodeType.ScheduleRevisedEvent) obj;
                return revisedEvent1.item.CompareTo(revisedEvent2.item);
              case 4:
                TimelineNodeType.EngineEvent engineEvent1 = (TimelineNodeType.EngineEvent) this;
                TimelineNodeType.EngineEvent engineEvent2 = (TimelineNodeType.EngineEvent) obj;
                return engineEvent1.item.CompareTo(engineEvent2.item);
              case 5:
                TimelineNodeType.ScheduleRevisionGroup revisionGroup1 = (TimelineNodeType.ScheduleRevisionGroup) this;
                TimelineNodeType.ScheduleRevisionGroup revisionGroup2 = (TimelineNodeType.ScheduleRevisionGroup) obj;
                return revisionGroup1.item.CompareTo(revisionGroup2.item);
              case 6:
                TimelineNodeType.ScheduleRevision revision1 = (TimelineNodeType.ScheduleRevision) this;
                TimelineNodeType.ScheduleRevision revision2 = (TimelineNodeType.ScheduleRevision) obj;
                return revision1.item.CompareTo(revision2.item);
              // Tag 0 is compared differently from the other cases: it calls the two-argument
              // overload with F#'s GenericComparer. The default label shares this branch, so a tag
              // outside 0 to 6 would reach the TimelinePeriod cast and throw InvalidCastException
              // unless the object really is a TimelinePeriod.
              case 0:
              default:
                // Both casts succeed because equal tags were checked above and tag 0 is only ever
                // set by the TimelinePeriod constructor.
                TimelineNodeType.TimelinePeriod timelinePeriod1 = (TimelineNodeType.TimelinePeriod) this;
                TimelineNodeType.TimelinePeriod timelinePeriod2 = (TimelineNodeType.TimelinePeriod) obj;
                global::System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                TimelinePeriodProps timelinePeriodProps1 = timelinePeriod1.item;
                TimelinePeriodProps timelinePeriodProps2 = timelinePeriod2.item;
                return timelinePeriodProps1.CompareTo(timelinePeriodProps2, genericComparer);
            }
          }
          else
            return tag1 - tag2;
        }
        else
          return 1;
      }
      else
      {
        if (obj != null)
          return -1;
        return 0;
      }
    }

    /// <summary>
    /// Serves the non-generic IComparable. The cast throws InvalidCastException for any object that
    /// is not a TimelineNodeType. A null argument passes the cast and reaches the generic overload,
    /// which returns 1, so nulls sort before any node.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((TimelineNodeType) obj);
    }

    /// <summary>
    /// The IStructuralComparable entry point. It follows the same tag-first rule as the generic
    /// CompareTo, but it threads the caller's comparer into every case, so custom element ordering
    /// reaches the props of all seven kinds.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      // This is a direct cast, so a non-union argument throws before any tag is read. A null
      // argument gives 1 through the branch below.
      TimelineNodeType timelineNodeType = (TimelineNodeType) obj;
      if (this != null)
      {
        if (timelineNodeType != null)
        {
          int tag1 = this._tag;
          int tag2 = timelineNodeType._tag;
          if (tag1 == tag2)
          {
            // Each case unwraps both items and calls the props' CompareTo(other, comp). The result
            // therefore depends on comp only for equal kinds.
            switch (this.Tag)
            {
              case 1:
                TimelineNodeType.TimelineInstant timelineInstant1 = (TimelineNodeType.TimelineInstant) this;
                TimelineNodeType.TimelineInstant timelineInstant2 = (TimelineNodeType.TimelineInstant) timelineNodeType;
                TimelineInstantProps timelineInstantProps1 = timelineInstant1.item;
                TimelineInstantProps timelineInstantProps2 = timelineInstant2.item;
                return timelineInstantProps1.CompareTo(timelineInstantProps2, comp);
              case 2:
                TimelineNodeType.ProgressInterval progressInterval1 = (TimelineNodeType.ProgressInterval) this;
                TimelineNodeType.ProgressInterval progressInterval2 = (TimelineNodeType.ProgressInterval) timelineNodeType;
                ProgressIntervalProps progressIntervalProps1 = progressInterval1.item;
                ProgressIntervalProps progressIntervalProps2 = progressInterval2.item;
                return progressIntervalProps1.CompareTo(progressIntervalProps2, comp);
              case 3:
                TimelineNodeType.ScheduleRevisedEvent revisedEvent1 = (TimelineNodeType.ScheduleRevisedEvent) this;
                TimelineNodeType.ScheduleRevisedEvent revisedEvent2 = (TimelineNodeType.ScheduleRevisedEvent) timelineNodeType;
                ScheduleRevisedEventProps revisedEventProps1 = revisedEvent1.item;
                ScheduleRevisedEventProps revisedEventProps2 = revisedEvent2.item;
                return revisedEventProps1.CompareTo(revisedEventProps2, comp);
              case 4:
                TimelineNodeType.EngineEvent engineEvent1 = (TimelineNodeType.EngineEvent) this;
                TimelineNodeType.EngineEvent engineEvent2 = (TimelineNodeType.EngineEvent) timelineNodeType;
                EngineEventProps engineEventProps1 = engineEvent1.item;
                EngineEventProps engineEventProps2 = engineEvent2.item;
                return engineEventProps1.CompareTo(engineEventProps2, comp);
              case 5:
                TimelineNodeType.ScheduleRevisionGroup revisionGroup1 = (TimelineNodeType.ScheduleRevisionGroup) this;
                TimelineNodeType.ScheduleRevisionGroup revisionGroup2 = (TimelineNodeType.ScheduleRevisionGroup) timelineNodeType;
                ScheduleRevisionGroupProps revisionGroupProps1 = revisionGroup1.item;
                ScheduleRevisionGroupProps revisionGroupProps2 = revisionGroup2.item;
                return revisionGroupProps1.CompareTo(revisionGroupProps2, comp);
              case 6:
                TimelineNodeType.ScheduleRevision revision1 = (TimelineNodeType.ScheduleRevision) this;
                TimelineNodeType.ScheduleRevision revision2 = (TimelineNodeType.ScheduleRevision) timelineNodeType;
                ScheduleRevisionProps revisionProps1 = revision1.item;
                ScheduleRevisionProps revisionProps2 = revision2.item;
                return revisionProps1.CompareTo(revisionProps2, comp);
              // Tag 0 and any unexpected tag end up here. Unlike the generic overload, this path
              // uses the supplied comp instead of GenericComparer.
              case 0:
              default:
                TimelineNodeType.TimelinePeriod timelinePeriod1 = (TimelineNodeType.TimelinePeriod) this;
                TimelineNodeType.TimelinePeriod timelinePeriod2 = (TimelineNodeType.TimelinePeriod) timelineNodeType;
                TimelinePeriodProps timelinePeriodProps1 = timelinePeriod1.item;
                TimelinePeriodProps timelinePeriodProps2 = timelinePeriod2.item;
                return timelinePeriodProps1.CompareTo(timelinePeriodProps2, comp);
            }
          }
          else
            return tag1 - tag2;
        }
        else
          return 1;
      }
      else
      {
        if (timelineNodeType != null)
          return -1;
        return 0;
      }
    }

    /// <summary>
    /// Mixes the tag into the item's hash so that equal props wrapped in different kinds usually
    /// hash apart. num is first set to the tag, then replaced by -1640531527 + itemHash + (tag
    /// &lt;&lt; 6) + (tag &gt;&gt; 2). Int arithmetic wraps rather than throws in the default
    /// unchecked context.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        switch (this.Tag)
        {
          // For tag 1: 1 << 6 = 64 and 1 >> 2 = 0, so the result is -1640531527 + itemHash + 64.
          case 1:
            TimelineNodeType.TimelineInstant timelineInstant = (TimelineNodeType.TimelineInstant) this;
            num = 1;
            num = -1640531527 + (timelineInstant.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
          // For tag 2: 2 << 6 = 128 and 2 >> 2 = 0, which adds 128.
          case 2:
            TimelineNodeType.ProgressInterval progressInterval = (TimelineNodeType.ProgressInterval) this;
            num = 2;
            num = -1640531527 + (progressInterval.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
          // For tag 3: 3 << 6 = 192 and 3 >> 2 = 0, which adds 192.
          case 3:
            TimelineNodeType.ScheduleRevisedEvent revisedEvent = (TimelineNodeType.ScheduleRevisedEvent) this;
            num = 3;
            num = -1640531527 + (revisedEvent.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
          // For tag 4: 4 << 6 = 256 and 4 >> 2 = 1, which adds 257.
          case 4:
            TimelineNodeType.EngineEvent engineEvent = (TimelineNodeType.EngineEvent) this;
            num = 4;
            num = -1640531527 + (engineEvent.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
          // For tag 5: 5 << 6 = 320 and 5 >> 2 = 1, which adds 321.
          case 5:
            TimelineNodeType.ScheduleRevisionGroup revisionGroup = (TimelineNodeType.ScheduleRevisionGroup) this;
            num = 5;
            num = -1640531527 + (revisionGroup.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
          // For tag 6: 6 << 6 = 384 and 6 >> 2 = 1, which adds 385.
          case 6:
            TimelineNodeType.ScheduleRevision revision = (TimelineNodeType.ScheduleRevision) this;
            num = 6;
            num = -1640531527 + (revision.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
          // For tag 0 both shifts give 0, so the result is -1640531527 + itemHash. As in
          // CompareTo, the default label sends unexpected tags down the TimelinePeriod cast.
          case 0:
          default:
            TimelineNodeType.TimelinePeriod timelinePeriod = (TimelineNodeType.TimelinePeriod) this;
            num = 0;
            num = -1640531527 + (timelinePeriod.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            break;
        }
        return num;
      }
      return 0;
    }

    /// <summary>
    /// Sealed so that no case class can break the pairing with the Equals overloads. Nodes that
    /// Equals treats as equal get the same hash only if each props type keeps its own Equals and
    /// GetHashCode consistent.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The IStructuralEquatable entry point. It uses a soft `as` cast, so null or a foreign type
    /// returns false instead of throwing. Different tags are never equal, and equal tags defer to
    /// the props' Equals(other, comp) with the caller's comparer.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        TimelineNodeType timelineNodeType = obj as TimelineNodeType;
        if (timelineNodeType != null)
        {
          int tag1 = this._tag;
          int tag2 = timelineNodeType._tag;
          if (tag1 == tag2)
          {
            // Each branch unwraps both items of the same case and compares them with comp. No
            // cross-kind comparison of props ever happens.
            switch (this.Tag)
            {
              case 1:
                TimelineNodeType.TimelineInstant timelineInstant1 = (TimelineNodeType.TimelineInstant) this;
                TimelineNodeType.TimelineInstant timelineInstant2 = (TimelineNodeType.TimelineInstant) timelineNodeType;
                TimelineInstantProps timelineInstantProps1 = timelineInstant1.item;
                TimelineInstantProps timelineInstantProps2 = timelineInstant2.item;
                return timelineInstantProps1.Equals(timelineInstantProps2, comp);
              case 2:
                TimelineNodeType.ProgressInterval progressInterval1 = (TimelineNodeType.ProgressInterval) this;
                TimelineNodeType.ProgressInterval progressInterval2 = (TimelineNodeType.ProgressInterval) timelineNodeType;
                ProgressIntervalProps progressIntervalProps1 = progressInterval1.item;
                ProgressIntervalProps progressIntervalProps2 = progressInterval2.item;
                return progressIntervalProps1.Equals(progressIntervalProps2, comp);
              case 3:
                TimelineNodeType.ScheduleRevisedEvent revisedEvent1 = (TimelineNodeType.ScheduleRevisedEvent) this;
                TimelineNodeType.ScheduleRevisedEvent revisedEvent2 = (TimelineNodeType.ScheduleRevisedEvent) timelineNodeType;
                ScheduleRevisedEventProps revisedEventProps1 = revisedEvent1.item;
                ScheduleRevisedEventProps revisedEventProps2 = revisedEvent2.item;
                return revisedEventProps1.Equals(revisedEventProps2, comp);
              case 4:
                TimelineNodeType.EngineEvent engineEvent1 = (TimelineNodeType.EngineEvent) this;
                TimelineNodeType.EngineEvent engineEvent2 = (TimelineNodeType.EngineEvent) timelineNodeType;
                EngineEventProps engineEventProps1 = engineEvent1.item;
                EngineEventProps engineEventProps2 = engineEvent2.item;
                return engineEventProps1.Equals(engineEventProps2, comp);
              case 5:
                TimelineNodeType.ScheduleRevisionGroup revisionGroup1 = (TimelineNodeType.ScheduleRevisionGroup) this;
                TimelineNodeType.ScheduleRevisionGroup revisionGroup2 = (TimelineNodeType.ScheduleRevisionGroup) timelineNodeType;
                ScheduleRevisionGroupProps revisionGroupProps1 = revisionGroup1.item;
                ScheduleRevisionGroupProps revisionGroupProps2 = revisionGroup2.item;
                return revisionGroupProps1.Equals(revisionGroupProps2, comp);
              case 6:
                TimelineNodeType.ScheduleRevision revision1 = (TimelineNodeType.ScheduleRevision) this;
                TimelineNodeType.ScheduleRevision revision2 = (TimelineNodeType.ScheduleRevision) timelineNodeType;
                ScheduleRevisionProps revisionProps1 = revision1.item;
                ScheduleRevisionProps revisionProps2 = revision2.item;
                return revisionProps1.Equals(revisionProps2, comp);
              // Tag 0 and any unexpected tag take the TimelinePeriod branch, which has the same
              // cast risk as in CompareTo.
              case 0:
              default:
                TimelineNodeType.TimelinePeriod timelinePeriod1 = (TimelineNodeType.TimelinePeriod) this;
                TimelineNodeType.TimelinePeriod timelinePeriod2 = (TimelineNodeType.TimelinePeriod) timelineNodeType;
                TimelinePeriodProps timelinePeriodProps1 = timelinePeriod1.item;
                TimelinePeriodProps timelinePeriodProps2 = timelinePeriod2.item;
                return timelinePeriodProps1.Equals(timelinePeriodProps2, comp);
            }
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// The IEquatable overload used by most collections. It has the same tag gate as the structural
    /// Equals, but each case calls the props' one-argument Equals instead of passing a comparer. A
    /// null argument gives false.
    /// </summary>
    public bool Equals(TimelineNodeType obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag1 = this._tag;
          int tag2 = obj._tag;
          if (tag1 == tag2)
          {
            // This is reached only with matching tags, so both casts below target the same case
            // class.
            switch (this.Tag)
            {
              case 1:
                TimelineNodeType.TimelineInstant timelineInstant1 = (TimelineNodeType.TimelineInstant) this;
                TimelineNodeType.TimelineInstant timelineInstant2 = (TimelineNodeType.TimelineInstant) obj;
                return timelineInstant1.item.Equals(timelineInstant2.item);
              case 2:
                TimelineNodeType.ProgressInterval progressInterval1 = (TimelineNodeType.ProgressInterval) this;
                TimelineNodeType.ProgressInterval progressInterval2 = (TimelineNodeType.ProgressInterval) obj;
                return progressInterval1.item.Equals(progressInterval2.item);
              case 3:
                TimelineNodeType.ScheduleRevisedEvent revisedEvent1 = (TimelineNodeType.ScheduleRevisedEvent) this;
                TimelineNodeType.ScheduleRevisedEvent revisedEvent2 = (TimelineNodeType.ScheduleRevisedEvent) obj;
                return revisedEvent1.item.Equals(revisedEvent2.item);
              case 4:
                TimelineNodeType.EngineEvent engineEvent1 = (TimelineNodeType.EngineEvent) this;
                TimelineNodeType.EngineEvent engineEvent2 = (TimelineNodeType.EngineEvent) obj;
                return engineEvent1.item.Equals(engineEvent2.item);
              case 5:
                TimelineNodeType.ScheduleRevisionGroup revisionGroup1 = (TimelineNodeType.ScheduleRevisionGroup) this;
                TimelineNodeType.ScheduleRevisionGroup revisionGroup2 = (TimelineNodeType.ScheduleRevisionGroup) obj;
                return revisionGroup1.item.Equals(revisionGroup2.item);
              case 6:
                TimelineNodeType.ScheduleRevision revision1 = (TimelineNodeType.ScheduleRevision) this;
                TimelineNodeType.ScheduleRevision revision2 = (TimelineNodeType.ScheduleRevision) obj;
                return revision1.item.Equals(revision2.item);
              case 0:
              default:
                TimelineNodeType.TimelinePeriod timelinePeriod1 = (TimelineNodeType.TimelinePeriod) this;
                TimelineNodeType.TimelinePeriod timelinePeriod2 = (TimelineNodeType.TimelinePeriod) obj;
                return timelinePeriod1.item.Equals(timelinePeriod2.item);
            }
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Sealed override that filters out null and non-union objects with false, then delegates to
    /// the typed Equals. It therefore never throws for a foreign argument.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      TimelineNodeType timelineNodeType = obj as TimelineNodeType;
      if (timelineNodeType != null)
        return this.Equals(timelineNodeType);
      return false;
    }

    /// <summary>
    /// Case class for tag 0. It carries a single TimelinePeriodProps. Its DebuggerTypeProxy makes
    /// the debugger show only Item.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.TimelinePeriodProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class TimelinePeriod : TimelineNodeType
    {
      /// <summary>
      /// Hidden from the debugger so that only the Item property appears. Being readonly, it cannot
      /// be reassigned after construction, so the value hashed and compared stays the same
      /// reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly TimelinePeriodProps item;

      /// <summary>
      /// Passes tag 0 to the base. Because the constructor is internal, outside code reaches it
      /// only through NewTimelinePeriod.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TimelinePeriod(TimelinePeriodProps item)
        : base(0)
      {
        this.item = item;
      }

      /// <summary>
      /// The Field mapping (case 0, field 0) tells F# tooling that this property is the case's
      /// first and only field.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public TimelinePeriodProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case class for tag 1, carrying a single TimelineInstantProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.TimelineInstantProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class TimelineInstant : TimelineNodeType
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly TimelineInstantProps item;

      /// <summary>
      /// Passes tag 1 to the base. Outside code creates it through NewTimelineInstant.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TimelineInstant(TimelineInstantProps item)
        : base(1)
      {
        this.item = item;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public TimelineInstantProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case class for tag 2, carrying a single ProgressIntervalProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.ProgressIntervalProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class ProgressInterval : TimelineNodeType
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly ProgressIntervalProps item;

      /// <summary>
      /// Passes tag 2 to the base. Outside code creates it through NewProgressInterval.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProgressInterval(ProgressIntervalProps item)
        : base(2)
      {
        this.item = item;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ProgressIntervalProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case class for tag 3, carrying a single ScheduleRevisedEventProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.ScheduleRevisedEventProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class ScheduleRevisedEvent : TimelineNodeType
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly ScheduleRevisedEventProps item;

      /// <summary>
      /// Passes tag 3 to the base. Outside code creates it through NewScheduleRevisedEvent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ScheduleRevisedEvent(ScheduleRevisedEventProps item)
        : base(3)
      {
        this.item = item;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisedEventProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case class for tag 4, carrying a single EngineEventProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.EngineEventProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class EngineEvent : TimelineNodeType
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly EngineEventProps item;

      /// <summary>
      /// Passes tag 4 to the base. Outside code creates it through NewEngineEvent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal EngineEvent(EngineEventProps item)
        : base(4)
      {
        this.item = item;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public EngineEventProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case class for tag 5, carrying a single ScheduleRevisionGroupProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.ScheduleRevisionGroupProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class ScheduleRevisionGroup : TimelineNodeType
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly ScheduleRevisionGroupProps item;

      /// <summary>
      /// Passes tag 5 to the base. Outside code creates it through NewScheduleRevisionGroup.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ScheduleRevisionGroup(ScheduleRevisionGroupProps item)
        : base(5)
      {
        this.item = item;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisionGroupProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case class for tag 6, carrying a single ScheduleRevisionProps.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof (TimelineNodeType.ScheduleRevisionProxy))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public class ScheduleRevision : TimelineNodeType
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly ScheduleRevisionProps item;

      /// <summary>
      /// Passes tag 6 to the base. Outside code creates it through NewScheduleRevision.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ScheduleRevision(ScheduleRevisionProps item)
        : base(6)
      {
        this.item = item;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisionProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for TimelinePeriod, named by its DebuggerTypeProxy attribute. The debugger
    /// builds it around the inspected node and lists only Item, not the tag or the hidden field.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class TimelinePeriodProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.TimelinePeriod _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public TimelinePeriodProxy(TimelineNodeType.TimelinePeriod obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public TimelinePeriodProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          // Reads the case's internal field directly, which shows the same value as the case's
          // public Item.
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for TimelineInstant. It works the same way as the TimelinePeriod view.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class TimelineInstantProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.TimelineInstant _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public TimelineInstantProxy(TimelineNodeType.TimelineInstant obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public TimelineInstantProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for ProgressInterval, exposing only its wrapped props.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class ProgressIntervalProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.ProgressInterval _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public ProgressIntervalProxy(TimelineNodeType.ProgressInterval obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ProgressIntervalProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for ScheduleRevisedEvent, exposing only its wrapped props.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class ScheduleRevisedEventProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.ScheduleRevisedEvent _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisedEventProxy(TimelineNodeType.ScheduleRevisedEvent obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisedEventProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for EngineEvent, exposing only its wrapped props.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class EngineEventProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.EngineEvent _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public EngineEventProxy(TimelineNodeType.EngineEvent obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public EngineEventProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for ScheduleRevisionGroup, exposing only its wrapped props.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class ScheduleRevisionGroupProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.ScheduleRevisionGroup _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisionGroupProxy(TimelineNodeType.ScheduleRevisionGroup obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisionGroupProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for ScheduleRevision, the last of the seven proxies, exposing only its wrapped
    /// props.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal class ScheduleRevisionProxy
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal TimelineNodeType.ScheduleRevision _obj;

      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisionProxy(TimelineNodeType.ScheduleRevision obj)
      {
        this._obj = obj;
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ScheduleRevisionProps Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          // Returns the wrapped props of the inspected node.
          return this._obj.item;
        }
      }
    }
  }
}
