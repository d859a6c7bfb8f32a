/*
 * Defines four immutable event records, each holding the before and after values of one change to
 * an activity: an actual finish, a remaining duration, a suspend/resume pair and a WBS node. Each
 * record gives value equality, hashing and ordering over all of its fields, taken in declaration
 * order, so instances can be used as dictionary keys, put in hash sets or sorted. Fields are set
 * once in the constructor and never change, so instances share no mutable state. Fields that may
 * be absent use FSharpValueOption<int>, and they are compared and hashed through the F# structural
 * comparers that the caller passes in.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Da {

	/// <summary>
	/// Records one activity's actual finish before and after a change, keyed by source project and
	/// activity id. Either finish value may be ValueNone, so one event type covers a finish being
	/// set, cleared or moved.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ActualFinishImproperlyChangedEvent : IEquatable<ActualFinishImproperlyChangedEvent>, IStructuralEquatable, IComparable<ActualFinishImproperlyChangedEvent>, IComparable, IStructuralComparable {
		
		/// <summary>
		/// This is the first sort key, so events for the same actId from different source projects
		/// are different values and sort by project first.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _sourceProject;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _actId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpValueOption<int> _beforeActualFinish;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpValueOption<int> _afterActualFinish;
		
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int sourceProject {
			get {
				return this._sourceProject;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public int actId {
			get {
				return this._actId;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public FSharpValueOption<int> beforeActualFinish {
			get {
				return this._beforeActualFinish;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public FSharpValueOption<int> afterActualFinish {
			get {
				return this._afterActualFinish;
			}
		}
		
		/// <summary>
		/// Stores the arguments as given without checking them; before and after may be equal, and
		/// both may be ValueNone.
		/// </summary>
		public ActualFinishImproperlyChangedEvent(int sourceProject, int actId, FSharpValueOption<int> beforeActualFinish, FSharpValueOption<int> afterActualFinish) {
			this._sourceProject = sourceProject;
			this._actId = actId;
			this._beforeActualFinish = beforeActualFinish;
			this._afterActualFinish = afterActualFinish;
		}
		
		public override string ToString() {
			// Renders the record with F# structured "%+A" formatting, which shows field names and
			// values; the text is meant for display, not for parsing.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActualFinishImproperlyChangedEvent, string>>(new PrintfFormat<FSharpFunc<ActualFinishImproperlyChangedEvent, string>, Unit, string, string, ActualFinishImproperlyChangedEvent>("%+A")).Invoke(this);
		}
		
		/// <summary>
		/// A non-null instance sorts after null (returns 1); otherwise the result comes from
		/// CompareFields using the F# generic comparer.
		/// </summary>
		public int CompareTo(ActualFinishImproperlyChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					return this.CompareFields(obj, LanguagePrimitives.GenericComparer);
				} else {
					return 1;
				}
			} else {
				if (obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Casts directly, so passing an object of another type throws InvalidCastException, while
		/// null casts cleanly and yields 1.
		/// </summary>
		public int CompareTo(object obj) {
			return this.CompareTo((Da.ActualFinishImproperlyChangedEvent)obj);
		}
		
		/// <summary>
		/// The caller's comparer is passed down only to the optional finish fields; the two int
		/// keys are compared directly.
		/// </summary>
		public int CompareTo(object obj, IComparer comp) {
			Da.ActualFinishImproperlyChangedEvent actualFinishImproperlyChangedEvent = (Da.ActualFinishImproperlyChangedEvent)obj;
			if (this != null) {
				if ((Da.ActualFinishImproperlyChangedEvent)obj != null) {
					return this.CompareFields(actualFinishImproperlyChangedEvent, comp);
				} else {
					return 1;
				}
			} else {
				if ((Da.ActualFinishImproperlyChangedEvent)obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Compares lexicographically and stops at the first difference. Example: (project 1, act
		/// 5) against (project 1, act 7) returns a negative value at actId without reading the
		/// finish values. ValueNone sorts before any ValueSome under F# structural comparison.
		/// </summary>
		private int CompareFields(ActualFinishImproperlyChangedEvent other, IComparer comp) {
			int result = this._sourceProject.CompareTo(other._sourceProject);
			if (result != 0) {
				return result;
			}
			result = this._actId.CompareTo(other._actId);
			if (result != 0) {
				return result;
			}
			result = this._beforeActualFinish.CompareTo(other._beforeActualFinish, comp);
			if (result != 0) {
				return result;
			}
			return this._afterActualFinish.CompareTo(other._afterActualFinish, comp);
		}
		
		/// <summary>
		/// Mixes the fields from last to first, so sourceProject goes in last. Each step adds the
		/// field's hash to the running hash shifted left by 6 plus shifted right by 2, plus a fixed
		/// constant. Every field that Equals compares feeds the hash, so equal events always hash
		/// equally.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) {
			if (this != null) {
				int hash = 0;
				hash = -1640531527 + (this._afterActualFinish.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._beforeActualFinish.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._sourceProject + ((hash << 6) + (hash >> 2)));
				return hash;
			}
			return 0;
		}
		
		/// <summary>
		/// Uses the F# generic equality comparer, so the hash of the optional fields agrees with
		/// the typed Equals.
		/// </summary>
		public sealed override int GetHashCode() {
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
		
		/// <summary>
		/// Returns false for null or another type and stops at the first field that differs; the
		/// optional fields are compared through the supplied comparer.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) {
			if (this != null) {
				Da.ActualFinishImproperlyChangedEvent actualFinishImproperlyChangedEvent = obj as Da.ActualFinishImproperlyChangedEvent;
				if (actualFinishImproperlyChangedEvent != null) {
					if (this._sourceProject == actualFinishImproperlyChangedEvent._sourceProject) {
						if (this._actId == actualFinishImproperlyChangedEvent._actId) {
							if (this._beforeActualFinish.Equals((object)actualFinishImproperlyChangedEvent._beforeActualFinish, comp)) {
								return this._afterActualFinish.Equals((object)actualFinishImproperlyChangedEvent._afterActualFinish, comp);
							} else {
								return false;
							}
						} else {
							return false;
						}
					} else {
						return false;
					}
				} else {
					return false;
				}
			} else {
				return !(obj != null);
			}
		}
		
		/// <summary>
		/// Compares the optional fields with equivalence-relation semantics; for int payloads this
		/// gives the same result as the comparer-based overload.
		/// </summary>
		public bool Equals(ActualFinishImproperlyChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					if (this._sourceProject == obj._sourceProject) {
						if (this._actId == obj._actId) {
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._beforeActualFinish, obj._beforeActualFinish)) {
								return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._afterActualFinish, obj._afterActualFinish);
							} else {
								return false;
							}
						} else {
							return false;
						}
					} else {
						return false;
					}
				} else {
					return false;
				}
			} else {
				return !(obj != null);
			}
		}
		
		/// <summary>
		/// Any argument that is not this record type, null included, is unequal; otherwise the
		/// typed Equals decides.
		/// </summary>
		public sealed override bool Equals(object obj) {
			Da.ActualFinishImproperlyChangedEvent actualFinishImproperlyChangedEvent = obj as Da.ActualFinishImproperlyChangedEvent;
			if (actualFinishImproperlyChangedEvent != null) {
				return this.Equals(actualFinishImproperlyChangedEvent);
			} else {
				return false;
			}
		}
	}
	
	/// <summary>
	/// Records a change to an activity's remaining duration, together with whether the activity had
	/// started and its available progress. All fields are plain value types, so comparison,
	/// equality and hashing never depend on a supplied comparer.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ForecastDurationChangedEvent : IEquatable<ForecastDurationChangedEvent>, IStructuralEquatable, IComparable<ForecastDurationChangedEvent>, IComparable, IStructuralComparable {
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _actId;
		/// <summary>
		/// In the ordering false sorts before true, so among events with the same actId,
		/// not-started ones come first.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly bool _actIsStarted;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _availableProgress;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _beforeRemDur;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _afterRemDur;
		
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int actId {
			get {
				return this._actId;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public bool actIsStarted {
			get {
				return this._actIsStarted;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public int availableProgress {
			get {
				return this._availableProgress;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public int beforeRemDur {
			get {
				return this._beforeRemDur;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 4)]
		public int afterRemDur {
			get {
				return this._afterRemDur;
			}
		}
		
		/// <summary>
		/// No validation; durations and progress are stored as given, and negative values are
		/// accepted.
		/// </summary>
		public ForecastDurationChangedEvent(int actId, bool actIsStarted, int availableProgress, int beforeRemDur, int afterRemDur) {
			this._actId = actId;
			this._actIsStarted = actIsStarted;
			this._availableProgress = availableProgress;
			this._beforeRemDur = beforeRemDur;
			this._afterRemDur = afterRemDur;
		}
		
		public override string ToString() {
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ForecastDurationChangedEvent, string>>(new PrintfFormat<FSharpFunc<ForecastDurationChangedEvent, string>, Unit, string, string, ForecastDurationChangedEvent>("%+A")).Invoke(this);
		}
		
		/// <summary>
		/// Non-null sorts after null; otherwise the fields are compared in declaration order by
		/// CompareFields.
		/// </summary>
		public int CompareTo(ForecastDurationChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					return this.CompareFields(obj);
				} else {
					return 1;
				}
			} else {
				if (obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// A direct cast: a wrong type throws InvalidCastException, and null gives 1.
		/// </summary>
		public int CompareTo(object obj) {
			return this.CompareTo((Da.ForecastDurationChangedEvent)obj);
		}
		
		/// <summary>
		/// The comparer argument is unused here because every field is primitive, so this overload
		/// gives the same result as the typed CompareTo.
		/// </summary>
		public int CompareTo(object obj, IComparer comp) {
			Da.ForecastDurationChangedEvent forecastDurationChangedEvent = (Da.ForecastDurationChangedEvent)obj;
			if (this != null) {
				if ((Da.ForecastDurationChangedEvent)obj != null) {
					return this.CompareFields(forecastDurationChangedEvent);
				} else {
					return 1;
				}
			} else {
				if ((Da.ForecastDurationChangedEvent)obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Compares in declaration order: actId, then started flag, then progress, then before and
		/// after durations. Example: (act 4, started, 50, 10, 12) against (act 4, started, 50, 10,
		/// 8) is decided at afterRemDur and returns a positive value.
		/// </summary>
		private int CompareFields(ForecastDurationChangedEvent other) {
			int result = this._actId.CompareTo(other._actId);
			if (result != 0) {
				return result;
			}
			result = this._actIsStarted.CompareTo(other._actIsStarted);
			if (result != 0) {
				return result;
			}
			result = this._availableProgress.CompareTo(other._availableProgress);
			if (result != 0) {
				return result;
			}
			result = this._beforeRemDur.CompareTo(other._beforeRemDur);
			if (result != 0) {
				return result;
			}
			return this._afterRemDur.CompareTo(other._afterRemDur);
		}
		
		public int GetHashCode(IEqualityComparer comp) {
			if (this != null) {
				int hash = 0;
				// Fields are mixed from last to first, so actId is applied last.
				hash = -1640531527 + (this._afterRemDur + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._beforeRemDur + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._availableProgress + ((hash << 6) + (hash >> 2)));
				// The flag is mapped to 1 or 0 so that it can be added into the integer hash.
				hash = -1640531527 + ((this._actIsStarted ? 1 : 0) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
				return hash;
			}
			return 0;
		}
		
		public sealed override int GetHashCode() {
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
		
		/// <summary>
		/// Checks the fields in the same order as CompareFields; the first mismatch, a null or a
		/// foreign type gives false.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) {
			if (this != null) {
				Da.ForecastDurationChangedEvent x = obj as Da.ForecastDurationChangedEvent;
				if (x != null && this._actId == x._actId && this._actIsStarted == x._actIsStarted) {
					if (this._availableProgress == x._availableProgress && this._beforeRemDur == x._beforeRemDur) {
						return this._afterRemDur == x._afterRemDur;
					}
					return false;
				}
				return false;
			}
			return !(obj != null);
		}
		
		/// <summary>
		/// Worked out on every call from the two stored durations; it is not a field, so it takes
		/// no part in equality, hashing or ordering. Example: beforeRemDur 10 and afterRemDur 7
		/// give -3, a shortened remaining duration, while a lengthened one gives a positive value.
		/// </summary>
		public int Delta {
			get {
				return this._afterRemDur - this._beforeRemDur;
			}
		}
		
		/// <summary>
		/// Plain int and bool equality on all five fields; this agrees with the comparer-based
		/// overload because no field depends on a comparer.
		/// </summary>
		public bool Equals(ForecastDurationChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					if (this._actId == obj._actId) {
						if (this._actIsStarted == obj._actIsStarted) {
							if (this._availableProgress == obj._availableProgress) {
								if (this._beforeRemDur == obj._beforeRemDur) {
									return this._afterRemDur == obj._afterRemDur;
								} else {
									return false;
								}
							} else {
								return false;
							}
						} else {
							return false;
						}
					} else {
						return false;
					}
				} else {
					return false;
				}
			} else {
				return !(obj != null);
			}
		}
		
		public sealed override bool Equals(object obj) {
			Da.ForecastDurationChangedEvent forecastDurationChangedEvent = obj as Da.ForecastDurationChangedEvent;
			if (forecastDurationChangedEvent != null) {
				return this.Equals(forecastDurationChangedEvent);
			} else {
				return false;
			}
		}
	}
	
	/// <summary>
	/// Records an activity's suspend and resume values before and after a change. Each of the four
	/// is optional on its own, so an event can show, for example, a suspend being set while the
	/// resume stays ValueNone.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class SuspendResumeChangedEvent : IEquatable<SuspendResumeChangedEvent>, IStructuralEquatable, IComparable<SuspendResumeChangedEvent>, IComparable, IStructuralComparable {
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _actId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpValueOption<int> _beforeSuspend;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpValueOption<int> _beforeResume;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpValueOption<int> _afterSuspend;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpValueOption<int> _afterResume;
		
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int actId {
			get {
				return this._actId;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public FSharpValueOption<int> beforeSuspend {
			get {
				return this._beforeSuspend;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public FSharpValueOption<int> beforeResume {
			get {
				return this._beforeResume;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public FSharpValueOption<int> afterSuspend {
			get {
				return this._afterSuspend;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 4)]
		public FSharpValueOption<int> afterResume {
			get {
				return this._afterResume;
			}
		}
		
		public SuspendResumeChangedEvent(int actId, FSharpValueOption<int> beforeSuspend, FSharpValueOption<int> beforeResume, FSharpValueOption<int> afterSuspend, FSharpValueOption<int> afterResume) {
			this._actId = actId;
			this._beforeSuspend = beforeSuspend;
			this._beforeResume = beforeResume;
			this._afterSuspend = afterSuspend;
			this._afterResume = afterResume;
		}
		
		public override string ToString() {
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SuspendResumeChangedEvent, string>>(new PrintfFormat<FSharpFunc<SuspendResumeChangedEvent, string>, Unit, string, string, SuspendResumeChangedEvent>("%+A")).Invoke(this);
		}
		
		/// <summary>
		/// Non-null sorts after null; otherwise CompareFields runs with the F# generic comparer.
		/// </summary>
		public int CompareTo(SuspendResumeChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					return this.CompareFields(obj, LanguagePrimitives.GenericComparer);
				} else {
					return 1;
				}
			} else {
				if (obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// A direct cast: a wrong type throws InvalidCastException, and null gives 1.
		/// </summary>
		public int CompareTo(object obj) {
			return this.CompareTo((Da.SuspendResumeChangedEvent)obj);
		}
		
		public int CompareTo(object obj, IComparer comp) {
			Da.SuspendResumeChangedEvent suspendResumeChangedEvent = (Da.SuspendResumeChangedEvent)obj;
			if (this != null) {
				if ((Da.SuspendResumeChangedEvent)obj != null) {
					return this.CompareFields(suspendResumeChangedEvent, comp);
				} else {
					return 1;
				}
			} else {
				if ((Da.SuspendResumeChangedEvent)obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Orders by actId, then before-suspend, before-resume, after-suspend and after-resume.
		/// Because ValueNone sorts before ValueSome, an event whose earlier suspend was absent
		/// sorts ahead of one for the same activity whose earlier suspend was present.
		/// </summary>
		private int CompareFields(SuspendResumeChangedEvent other, IComparer comp) {
			int result = this._actId.CompareTo(other._actId);
			if (result != 0) {
				return result;
			}
			result = this._beforeSuspend.CompareTo(other._beforeSuspend, comp);
			if (result != 0) {
				return result;
			}
			result = this._beforeResume.CompareTo(other._beforeResume, comp);
			if (result != 0) {
				return result;
			}
			result = this._afterSuspend.CompareTo(other._afterSuspend, comp);
			if (result != 0) {
				return result;
			}
			return this._afterResume.CompareTo(other._afterResume, comp);
		}
		
		/// <summary>
		/// Mixes afterResume first and actId last, in the same shift-and-add way as the other
		/// records; all five compared fields contribute.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) {
			if (this != null) {
				int hash = 0;
				hash = -1640531527 + (this._afterResume.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._afterSuspend.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._beforeResume.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._beforeSuspend.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
				return hash;
			}
			return 0;
		}
		
		public sealed override int GetHashCode() {
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
		
		/// <summary>
		/// Short-circuits through the same five fields, comparing the optional ones with the
		/// supplied comparer; null or a foreign type gives false.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) {
			if (this != null) {
				Da.SuspendResumeChangedEvent x = obj as Da.SuspendResumeChangedEvent;
				if (x != null && this._actId == x._actId && this._beforeSuspend.Equals((object)x._beforeSuspend, comp) && this._beforeResume.Equals((object)x._beforeResume, comp) && this._afterSuspend.Equals((object)x._afterSuspend, comp)) {
					return this._afterResume.Equals((object)x._afterResume, comp);
				}
				return false;
			}
			return !(obj != null);
		}
		
		/// <summary>
		/// Typed equality uses equivalence-relation semantics on each optional field and returns
		/// false at the first field that differs.
		/// </summary>
		public bool Equals(SuspendResumeChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					if (this._actId == obj._actId) {
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._beforeSuspend, obj._beforeSuspend)) {
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._beforeResume, obj._beforeResume)) {
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._afterSuspend, obj._afterSuspend)) {
									return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._afterResume, obj._afterResume);
								} else {
									return false;
								}
							} else {
								return false;
							}
						} else {
							return false;
						}
					} else {
						return false;
					}
				} else {
					return false;
				}
			} else {
				return !(obj != null);
			}
		}
		
		/// <summary>
		/// Anything that is not this record type compares unequal; otherwise the typed Equals
		/// decides.
		/// </summary>
		public sealed override bool Equals(object obj) {
			Da.SuspendResumeChangedEvent suspendResumeChangedEvent = obj as Da.SuspendResumeChangedEvent;
			if (suspendResumeChangedEvent != null) {
				return this.Equals(suspendResumeChangedEvent);
			} else {
				return false;
			}
		}
	}
	
	/// <summary>
	/// Records an activity moving from one WBS node to another. The node ids are plain ints, never
	/// optional, so the ordering is written out inline rather than going through a comparer.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ActivityWbsNodeChangedEvent : IEquatable<ActivityWbsNodeChangedEvent>, IStructuralEquatable, IComparable<ActivityWbsNodeChangedEvent>, IComparable, IStructuralComparable {
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _actId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _beforeNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _afterNode;
		
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int actId {
			get {
				return this._actId;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public int beforeNode {
			get {
				return this._beforeNode;
			}
		}
		
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public int afterNode {
			get {
				return this._afterNode;
			}
		}
		
		/// <summary>
		/// Stores the ids as given; beforeNode may equal afterNode.
		/// </summary>
		public ActivityWbsNodeChangedEvent(int actId, int beforeNode, int afterNode) {
			this._actId = actId;
			this._beforeNode = beforeNode;
			this._afterNode = afterNode;
		}
		
		public override string ToString() {
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityWbsNodeChangedEvent, string>>(new PrintfFormat<FSharpFunc<ActivityWbsNodeChangedEvent, string>, Unit, string, string, ActivityWbsNodeChangedEvent>("%+A")).Invoke(this);
		}
		
		/// <summary>
		/// Lexicographic over actId, beforeNode, afterNode using &lt; and &gt;. Example: (3, 1, 9)
		/// against (3, 2, 0) ties on actId and returns -1 at beforeNode, and afterNode is never
		/// read.
		/// </summary>
		public int CompareTo(ActivityWbsNodeChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					if (this._actId < obj._actId) {
						return -1;
					}
					if (this._actId > obj._actId) {
						return 1;
					}
					if (this._beforeNode < obj._beforeNode) {
						return -1;
					}
					if (this._beforeNode > obj._beforeNode) {
						return 1;
					}
					if (this._afterNode < obj._afterNode) {
						return -1;
					}
					if (this._afterNode > obj._afterNode) {
						return 1;
					}
					return 0;
				} else {
					return 1;
				}
			} else {
				if (obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// A direct cast: a wrong type throws InvalidCastException, and null gives 1.
		/// </summary>
		public int CompareTo(object obj) {
			return this.CompareTo((Da.ActivityWbsNodeChangedEvent)obj);
		}
		
		/// <summary>
		/// Repeats the typed comparison field by field; the comparer argument is not used because
		/// every field is an int.
		/// </summary>
		public int CompareTo(object obj, IComparer comp) {
			Da.ActivityWbsNodeChangedEvent activityWbsNodeChangedEvent = (Da.ActivityWbsNodeChangedEvent)obj;
			if (this != null) {
				if ((Da.ActivityWbsNodeChangedEvent)obj != null) {
					if (this._actId < activityWbsNodeChangedEvent._actId) {
						return -1;
					}
					if (this._actId > activityWbsNodeChangedEvent._actId) {
						return 1;
					}
					if (this._beforeNode < activityWbsNodeChangedEvent._beforeNode) {
						return -1;
					}
					if (this._beforeNode > activityWbsNodeChangedEvent._beforeNode) {
						return 1;
					}
					if (this._afterNode < activityWbsNodeChangedEvent._afterNode) {
						return -1;
					}
					if (this._afterNode > activityWbsNodeChangedEvent._afterNode) {
						return 1;
					}
					return 0;
				} else {
					return 1;
				}
			} else {
				if ((Da.ActivityWbsNodeChangedEvent)obj != null) {
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Hash of afterNode, then beforeNode, then actId, using the same mixing step. The first
		/// step gives the constant plus afterNode, since the starting hash is 0.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) {
			if (this != null) {
				int hash = 0;
				hash = -1640531527 + (this._afterNode + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._beforeNode + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this._actId + ((hash << 6) + (hash >> 2)));
				return hash;
			}
			return 0;
		}
		
		public sealed override int GetHashCode() {
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
		
		/// <summary>
		/// Compares the three ints in order; a null or a foreign-type argument gives false.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) {
			if (this != null) {
				Da.ActivityWbsNodeChangedEvent x = obj as Da.ActivityWbsNodeChangedEvent;
				if (x != null && this._actId == x._actId && this._beforeNode == x._beforeNode) {
					return this._afterNode == x._afterNode;
				}
				return false;
			}
			return !(obj != null);
		}
		
		/// <summary>
		/// Plain integer equality on all three ids, matching the comparer-based overload and the
		/// hash.
		/// </summary>
		public bool Equals(ActivityWbsNodeChangedEvent obj) {
			if (this != null) {
				if (obj != null) {
					if (this._actId == obj._actId) {
						if (this._beforeNode == obj._beforeNode) {
							return this._afterNode == obj._afterNode;
						} else {
							return false;
						}
					} else {
						return false;
					}
				} else {
					return false;
				}
			} else {
				return !(obj != null);
			}
		}
		
		/// <summary>
		/// Any other type or null is unequal; otherwise the typed Equals decides.
		/// </summary>
		public sealed override bool Equals(object obj) {
			Da.ActivityWbsNodeChangedEvent activityWbsNodeChangedEvent = obj as Da.ActivityWbsNodeChangedEvent;
			if (activityWbsNodeChangedEvent != null) {
				return this.Equals(activityWbsNodeChangedEvent);
			} else {
				return false;
			}
		}
	}
}
