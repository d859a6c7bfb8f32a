/*
 * Immutable record types describe a timeline as a tree of nodes and let code address nodes and
 * events inside a Timeline at a given data date. TimelineNode links each node to an optional
 * parent, its position among siblings and its children, and maps its node type to a push/pull
 * summary. PeriodTimelineEventNodes groups nodes into one indexed collection plus four arrays.
 * TimelineNodePtr and TimelineEventPtr are small value types whose identity is a timeline, some
 * indices and a data date, and TimelineSubEvent carries one activity's summary and sequence. Every
 * type gets value equality and hashing through the F# core equality helpers, so instances with
 * equal fields compare equal and hash alike.
 */
using Da.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using UtilFs.Collections;

namespace Da
{
	/// <summary>
	/// A tree node whose equality and hash take in every field, including parentNode and
	/// childNodes, so two nodes are equal only when their surrounding structure also compares
	/// equal, not merely their ids.
	/// </summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
	public sealed class TimelineNode : IEquatable<TimelineNode>, IStructuralEquatable
	{
		/// <summary>
		/// Compared first in both Equals overloads, so a mismatched id short-circuits the rest of
		/// the comparison.
		/// </summary>
		public int id { get; }

		/// <summary>
		/// Union case that decides what PushPullSummary returns and carries the payload it reads
		/// from.
		/// </summary>
		public TimelineNodeType nodeType { get; }

		/// <summary>
		/// Either ValueNone or the enclosing node; compared as a value option through F# generic
		/// equality, not by reference.
		/// </summary>
		public Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> parentNode { get; }

		/// <summary>
		/// Position of this node among its parent's children; hashed as its raw int value.
		/// </summary>
		public int siblingIndex { get; }

		/// <summary>
		/// Compared and hashed through F# generic equality, which compares arrays and
		/// IStructuralEquatable lists element by element but defers to the list object's own Equals
		/// for other list types.
		/// </summary>
		public IReadOnlyList<TimelineNode> childNodes { get; }

		/// <summary>
		/// Stores the arguments as given without checking them; childNodes keeps the reference
		/// passed in.
		/// </summary>
		public TimelineNode(
			int id,
			TimelineNodeType nodeType,
			Microsoft.FSharp.Core.FSharpValueOption<TimelineNode> parentNode,
			int siblingIndex,
			IReadOnlyList<TimelineNode> childNodes
		)
		{
			this.id = id;
			this.nodeType = nodeType;
			this.parentNode = parentNode;
			this.siblingIndex = siblingIndex;
			this.childNodes = childNodes;
		}

		/// <summary>
		/// Renders the record with F# structured "%+A" formatting, so the output includes nested
		/// field values such as child nodes.
		/// </summary>
		public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.TimelineNode,string>,Microsoft.FSharp.Core.Unit,string,string,Da.TimelineNode>("%+A")).Invoke(this);

		/// <summary>
		/// Folds fields from last to first into an accumulator: each step computes num =
		/// -1640531527 + fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2), with int arithmetic
		/// wrapping unless overflow checking is enabled. For a first field hash of 5 and num = 0
		/// the step gives -1640531522.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			if (object.ReferenceEquals(this,null)) return 0;
			int num = 0;
			// childNodes and parentNode are hashed through comp, so their contribution depends on
			// the comparer passed in.
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyList<Da.TimelineNode>>(comp, childNodes)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + siblingIndex) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + parentNode.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
			num = ((((-1640531527 + nodeType.GetHashCode(comp)) + ((num << 6) + (num >> 2)))));
			num = ((-1640531527 + id) + ((num << 6) + (num >> 2)));
			return num;
		}

		/// <summary>Returns the hash code for this instance.</summary>
		public override sealed int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

		/// <summary>
		/// Comparer-aware equality for IStructuralEquatable; fields are checked in declaration
		/// order and the &amp;&amp; chain stops at the first mismatch.
		/// </summary>
		public bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
		{
			if (object.ReferenceEquals(this,obj)) return true;
			// A null or non-TimelineNode argument fails the type test and yields false.
			if (!(obj is Da.TimelineNode)) return false;
			else
			{
				Da.TimelineNode other = (Da.TimelineNode)obj;
				return (((((id == other.id) && (nodeType.Equals(other.nodeType, comp))) && ((parentNode.Equals(other.parentNode, comp)))) && (siblingIndex == other.siblingIndex)) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyList<Da.TimelineNode>>(comp, childNodes, other.childNodes));
			}
		}

		/// <summary>
		/// The instant, revision-group and revision cases give the empty summary; the other four
		/// cases read pushPullSummary from their payload Item. With no default arm, a null nodeType
		/// or one outside these seven cases throws a SwitchExpressionException.
		/// </summary>
		public PushPullSummary PushPullSummary => nodeType switch {
			TimelineNodeType.TimelineInstant ti => PushPullSummaryModule.empty,
			TimelineNodeType.TimelinePeriod tp => tp.Item.pushPullSummary,
			TimelineNodeType.ProgressInterval pi => pi.Item.pushPullSummary,
			TimelineNodeType.ScheduleRevisedEvent sr => sr.Item.pushPullSummary,
			TimelineNodeType.EngineEvent en => en.Item.pushPullSummary,
			TimelineNodeType.ScheduleRevisionGroup => PushPullSummaryModule.empty,
			TimelineNodeType.ScheduleRevision => PushPullSummaryModule.empty,
		};

		/// <summary>
		/// Unlike Equals(object, comp), this takes no comparer: nodeType uses its own Equals and
		/// parentNode and childNodes use the ER form of F# generic equality.
		/// </summary>
		public bool Equals(Da.TimelineNode obj)
		{
			if (object.ReferenceEquals(this,obj)) return true;
			if (obj is null) return false;
			return (((((id == obj.id) && (nodeType.Equals(obj.nodeType))) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpValueOption<Da.TimelineNode>>(parentNode, obj.parentNode))) && (siblingIndex == obj.siblingIndex)) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyList<Da.TimelineNode>>(childNodes, obj.childNodes));
		}

		/// <summary>
		/// Any object that is not a TimelineNode, including null, gives false; otherwise the typed
		/// overload decides.
		/// </summary>
		public override sealed bool Equals(System.Object obj) => obj is TimelineNode _node ? Equals(_node) : false;
	}

	/// <summary>
	/// Holds nodes both in one TypedIndexArray and in four separate arrays; nothing here checks how
	/// the arrays relate to all.
	/// </summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
	public sealed class PeriodTimelineEventNodes : IEquatable<PeriodTimelineEventNodes>, IStructuralEquatable
	{
		public TypedIndexArray<Da.TimelineNode> all { get; }

		/// <summary>
		/// The four arrays are compared element by element by F# generic equality, so two instances
		/// built from distinct but equal arrays are equal.
		/// </summary>
		public Da.TimelineNode[] instants { get; }

		public Da.TimelineNode[] progress { get; }

		public Da.TimelineNode[] revision { get; }

		public Da.TimelineNode[] engine { get; }

		public PeriodTimelineEventNodes(
			TypedIndexArray<Da.TimelineNode> all,
			Da.TimelineNode[] instants,
			Da.TimelineNode[] progress,
			Da.TimelineNode[] revision,
			Da.TimelineNode[] engine
		)
		{
			this.all = all;
			this.instants = instants;
			this.progress = progress;
			this.revision = revision;
			this.engine = engine;
		}

		public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.PeriodTimelineEventNodes,string>,Microsoft.FSharp.Core.Unit,string,string,Da.PeriodTimelineEventNodes>("%+A")).Invoke(this);

		/// <summary>
		/// Same fold as TimelineNode.GetHashCode, here from engine back to all, each field hashed
		/// by F# generic hashing through comp.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			if (object.ReferenceEquals(this,null)) return 0;
			int num = 0;
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.TimelineNode[]>(comp, engine)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.TimelineNode[]>(comp, revision)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.TimelineNode[]>(comp, progress)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.TimelineNode[]>(comp, instants)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Da.TimelineNode>>(comp, all)) + ((num << 6) + (num >> 2)));
			return num;
		}

		/// <summary>Returns the hash code for this instance.</summary>
		public override sealed int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
		{
			if (object.ReferenceEquals(this,obj)) return true;
			if (!(obj is Da.PeriodTimelineEventNodes)) return false;
			else
			{
				Da.PeriodTimelineEventNodes other = (Da.PeriodTimelineEventNodes)obj;
				// All five fields must match; all is compared by whatever equality TypedIndexArray
				// exposes to F# generic equality.
				return (((((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtilFs.Collections.TypedIndexArray<Da.TimelineNode>>(comp, all, other.all)) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.TimelineNode[]>(comp, instants, other.instants))) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.TimelineNode[]>(comp, progress, other.progress))) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.TimelineNode[]>(comp, revision, other.revision))) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.TimelineNode[]>(comp, engine, other.engine));
			}
		}

		public bool Equals(Da.PeriodTimelineEventNodes obj)
		{
			if (object.ReferenceEquals(this,obj)) return true;
			if (obj is null) return false;
			// Comparer-free variant using ER generic equality on each field, in the same order.
			return ((((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<UtilFs.Collections.TypedIndexArray<Da.TimelineNode>>(all, obj.all)) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.TimelineNode[]>(instants, obj.instants))) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.TimelineNode[]>(progress, obj.progress))) && (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.TimelineNode[]>(revision, obj.revision))) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.TimelineNode[]>(engine, obj.engine);
		}

		public override sealed bool Equals(System.Object obj) => obj is PeriodTimelineEventNodes _node ? Equals(_node) : false;
	}

	/// <summary>
	///	A type-directed pointer to a particular TimelineNode inside of a particular
	///	period timeline.
	///	</summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
	public readonly struct TimelineNodePtr : IEquatable<TimelineNodePtr>, IStructuralEquatable
	{
		/// <summary>
		/// The Timeline the pointer belongs to; Node reads from its nodesLookup and equality
		/// compares it through F# generic equality.
		/// </summary>
		public Timeline timeline { get; }

		/// <summary>
		/// Used directly by Node as an index into timeline.nodesLookup.rawArrayUnsafe, so it must
		/// be a valid position there.
		/// </summary>
		public int nodeId { get; }

		/// <summary>
		/// Part of the pointer's identity: two pointers to the same node at different data dates
		/// are unequal.
		/// </summary>
		public int dataDate { get; }

		public TimelineNodePtr(Da.Timeline timeline, int nodeId, int dataDate)
		{
			this.timeline = timeline;
			this.nodeId = nodeId;
			this.dataDate = dataDate;
		}

		public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.TimelineNodePtr,string>,Microsoft.FSharp.Core.Unit,string,string,Da.TimelineNodePtr>("%+A")).Invoke(this);

		/// <summary>
		/// No null guard, since a struct cannot be null; folds dataDate, nodeId, then timeline.
		/// With dataDate = 0 the first step gives num = -1640531527.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			int num = 0;
			num = ((-1640531527 + dataDate) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + nodeId) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Timeline>(comp, timeline)) + ((num << 6) + (num >> 2)));
			return num;
		}

		/// <summary>Returns the hash code for this instance.</summary>
		public override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
		{
			// Only a boxed TimelineNodePtr passes; null or any other type returns false.
			if (!((obj is Da.TimelineNodePtr))) return false;
			else
			{
				Da.TimelineNodePtr tupledArg = (Da.TimelineNodePtr)obj;
				return (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Timeline>(comp, timeline, tupledArg.timeline)) && ((nodeId == tupledArg.nodeId) && (dataDate == tupledArg.dataDate));
			}
		}

		/// <summary>
		/// Resolves the pointer on each access by indexing the timeline's node lookup with nodeId;
		/// nothing checks the found node's id or the data date. On default(TimelineNodePtr)
		/// timeline is null, so this throws a NullReferenceException.
		/// </summary>
		public Da.TimelineNode Node => timeline.nodesLookup.rawArrayUnsafe[nodeId];

		/// <summary>
		/// Timeline compared with ER generic equality first, then the two ints.
		/// </summary>
		public bool Equals(Da.TimelineNodePtr obj) => (((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Timeline>(timeline, obj.timeline)) && nodeId == obj.nodeId)) && dataDate == obj.dataDate;
		/// <summary>
		/// Non-TimelineNodePtr objects, including null, give false.
		/// </summary>
		public override bool Equals(System.Object obj) => obj is TimelineNodePtr _node && Equals(_node);
	}

	/// <summary>
	///	A type-directed pointer to a particular Event block from the perspective of
	///	a particular period timeline.
	///	</summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
	public readonly struct TimelineEventPtr : IEquatable<TimelineEventPtr>, IStructuralEquatable
	{
		/// <summary>
		/// Together with period, eventIdx and dataDate this forms the pointer's identity; nothing
		/// here resolves them to an event.
		/// </summary>
		public Timeline timeline { get; }
		public int period { get; }
		public int eventIdx { get; }
		public int dataDate { get; }

		/// <summary>
		/// Stores the four values without range checks.
		/// </summary>
		public TimelineEventPtr(Da.Timeline timeline, int period, int eventIdx, int dataDate)
		{
			this.timeline = timeline;
			this.period = period;
			this.eventIdx = eventIdx;
			this.dataDate = dataDate;
		}

		public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.TimelineEventPtr,string>,Microsoft.FSharp.Core.Unit,string,string,Da.TimelineEventPtr>("%+A")).Invoke(this);

		/// <summary>
		/// Folds dataDate, eventIdx, period, then timeline; because each step shifts the previous
		/// accumulator, swapping the period and eventIdx values generally changes the hash.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			int num = 0;
			num = ((-1640531527 + dataDate) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + eventIdx) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + period) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Da.Timeline>(comp, timeline)) + ((num << 6) + (num >> 2)));
			return num;
		}

		/// <summary>Returns the hash code for this instance.</summary>
		public override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
		{
			// Only a boxed TimelineEventPtr passes; null or any other type returns false.
			if (!((obj is Da.TimelineEventPtr))) return false;
			else
			{
				Da.TimelineEventPtr tupledArg = (Da.TimelineEventPtr)obj;
				// Timeline first, then period, eventIdx and dataDate, stopping at the first
				// mismatch.
				return (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Da.Timeline>(comp, timeline, tupledArg.timeline)) && ((period == tupledArg.period) && ((eventIdx == tupledArg.eventIdx) && (dataDate == tupledArg.dataDate)));
			}
		}

		/// <summary>
		/// Comparer-free form: timeline by ER generic equality, then the three ints.
		/// </summary>
		public bool Equals(Da.TimelineEventPtr obj) => ((((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Da.Timeline>(timeline, obj.timeline)) && period == obj.period) && eventIdx == obj.eventIdx)) && dataDate == obj.dataDate;

		/// <summary>
		/// Non-TimelineEventPtr objects, including null, give false.
		/// </summary>
		public override bool Equals(System.Object obj) => obj is TimelineEventPtr _node && Equals(_node);
	}

	/// <summary>
	///	A data structure representing an event on the timeline.
	///	</summary>
	[Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
	public sealed class TimelineSubEvent : IEquatable<TimelineSubEvent>, IStructuralEquatable
	{
		public int actId { get; }

		/// <summary>
		/// Cast to int when hashing, so its underlying numeric value is what is hashed.
		/// </summary>
		public TimelineSubEventType subEventType { get; }

		/// <summary>
		/// May be null; equality uses String.Equals, which is ordinal and treats two nulls as
		/// equal.
		/// </summary>
		public string description { get; }

		/// <summary>
		/// Compared with comp in the comparer overload and with its own Equals in the typed
		/// overload.
		/// </summary>
		public PushPullSummary summary { get; }

		public PushPullSequence sequence { get; }

		/// <summary>
		/// Stores the arguments as given without checking them.
		/// </summary>
		public TimelineSubEvent(
			int actId,
			TimelineSubEventType subEventType,
			string description,
			PushPullSummary summary,
			PushPullSequence sequence
		)
		{
			this.actId = actId;
			this.subEventType = subEventType;
			this.description = description;
			this.summary = summary;
			this.sequence = sequence;
		}

		public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.TimelineSubEvent,string>,Microsoft.FSharp.Core.Unit,string,string,Da.TimelineSubEvent>("%+A")).Invoke(this);

		/// <summary>
		/// Folds sequence, summary, description, subEventType, then actId, using the same step as
		/// the other records.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			if (object.ReferenceEquals(this,null)) return 0;
			int num = 0;
			num = ((-1640531527 + sequence.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + summary.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
			// A null description contributes 0 instead of calling GetHashCode on it.
			num = ((-1640531527 + (((object)description != null) ? description.GetHashCode() : 0)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + ((int)subEventType)) + ((num << 6) + (num >> 2)));
			num = ((-1640531527 + actId) + ((num << 6) + (num >> 2)));
			return num;
		}
		public override sealed int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
		{
			if (object.ReferenceEquals(this,obj)) return true;
			if (!((obj is Da.TimelineSubEvent))) return false;
			else
			{
				Da.TimelineSubEvent tupledArg = (Da.TimelineSubEvent)obj;
				// Checks actId, subEventType, description, summary and sequence in that order and
				// returns false at the first mismatch; only summary and sequence receive comp.
				if (actId == tupledArg.actId) { if (subEventType == tupledArg.subEventType) { if (System.String.Equals(description, tupledArg.description)) { if ((summary.Equals(tupledArg.summary, comp))) { return sequence.Equals(tupledArg.sequence, comp); } else { return false; } } else { return false; } } else { return false; } } else { return false; }
			}
		}

		public bool Equals(Da.TimelineSubEvent obj)
		{
			if (object.ReferenceEquals(this,obj)) return true;
			if (obj is null) return false;
			// Same order as the comparer overload, but summary and sequence use their
			// comparer-free Equals.
			if (actId == obj.actId) { if (subEventType == obj.subEventType) { if (System.String.Equals(description, obj.description)) { if ((summary.Equals(obj.summary))) { return sequence.Equals(obj.sequence); } else { return false; } } else { return false; } } else { return false; } } else { return false; }
		}

		/// <summary>
		/// Any object that is not a TimelineSubEvent, including null, gives false; otherwise the
		/// typed overload decides.
		/// </summary>
		public override sealed bool Equals(System.Object obj) => obj is TimelineSubEvent _node ? Equals(_node) : false;
	}
}
