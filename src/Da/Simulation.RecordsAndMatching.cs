/*
 * Provides equality, ordering and hashing for the simulation records, and a set of F# closures
 * that decide whether two simulation events match and that merge a group of events into one.
 * CachedGo and SimulationParameters compare field by field in a fixed order, while DiffSimulation
 * is a plain record that holds one simulated diff's results. SimulationEventsMatch owns four
 * scratch dictionaries. On each call it clears one of them, fills it from the first event's detail
 * array keyed by activityId, and passes it to the matching per-item closure, which checks each
 * item of the second event against it. MergeEventGroup and IsNotRevisionEvent are stateless and
 * reached through their shared Instance fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Xer = Primavera.Scheduling.Engine;

using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicOperators;

using static UtilFs.General;

#nullable enable

namespace Da
{
    public static partial class Simulation
    {
        
        public sealed partial class CachedGo : IEquatable<CachedGo>, IStructuralEquatable, IComparable<CachedGo>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Delegates to the comparer-taking overload with F#'s generic equality comparer, so
            /// the plain hash and the comparer-based hash come from one implementation.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Compares fields in a fixed order: goEvents, goEventsFirstIdx, currTargetFinish,
            /// maxProjectFinish, then consumptionIntervals. The first mismatch returns false, and a
            /// null obj or an object of another type also returns false.
            /// </summary>
            public bool Equals(object? obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    CachedGo a = obj as CachedGo;
                    if (a != null)
                    {
                        // The event arrays are compared element by element through the supplied
                        // comparer rather than by reference, so two distinct arrays holding equal
                        // events in the same order count as equal.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<SimulationEvent[]>(comp, goEvents, a.goEvents))
                        {
                            if (goEventsFirstIdx == a.goEventsFirstIdx)
                            {
                                if (currTargetFinish == a.currTargetFinish)
                                {
                                    if (maxProjectFinish == a.maxProjectFinish)
                                    {
                                        // Reached only when every earlier field matched, so the
                                        // interval arrays' structural comparison decides the
                                        // overall result.
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DurationConsumptionInterval[]>(comp, consumptionIntervals, a.consumptionIntervals);
                                    }
                                    
                                    else
                                    {
                                        return false;
                                    }
                                }
                                
                                else
                                {
                                    return false;
                                }
                            }
                            
                            else
                            {
                                return false;
                            }
                        }
                        
                        else
                        {
                            return false;
                        }
                    }
                    
                    else
                    {
                        return false;
                    }
                }
                
                else
                {
                    return obj == null;
                }
            }
            
            /// <summary>
            /// Typed equality uses the same field order as the comparer overload but relies on each
            /// element type's own equality instead of an external comparer. A null argument gives
            /// false.
            /// </summary>
            public bool Equals(CachedGo? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Compares the arrays element by element, so equal contents in the same
                        // order match even when the arrays are different instances.
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<SimulationEvent[]>(goEvents, obj.goEvents))
                        {
                            if (goEventsFirstIdx == obj.goEventsFirstIdx)
                            {
                                if (currTargetFinish == obj.currTargetFinish)
                                {
                                    if (maxProjectFinish == obj.maxProjectFinish)
                                    {
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DurationConsumptionInterval[]>(consumptionIntervals, obj.consumptionIntervals);
                                    }
                                    
                                    else
                                    {
                                        return false;
                                    }
                                }
                                
                                else
                                {
                                    return false;
                                }
                            }
                            
                            else
                            {
                                return false;
                            }
                        }
                        
                        else
                        {
                            return false;
                        }
                    }
                    
                    else
                    {
                        return false;
                    }
                }
                
                else
                {
                    return obj == null;
                }
            }
            
            /// <summary>
            /// Type-tests first and then uses the typed Equals. Null or any non-CachedGo value
            /// returns false without touching the fields.
            /// </summary>
            public sealed override bool Equals(object? obj)
            {
                CachedGo a = obj as CachedGo;
                if (a != null)
                {
                    return Equals(a);
                }
                
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>Stores simulation parameters.</summary>
        /// 
        /// <param name="target">The backward pass target.</param>
        /// <param name="nearCriticalMax">The upper bound of near criticality.</param>
        /// 
        /// <returns>A new <see cref="SimulationParameters"/> value encapsulating simulation parameters.</returns>
        /// 
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class SimulationParameters : IEquatable<SimulationParameters>, IStructuralEquatable, IComparable<SimulationParameters>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing field for target. Ordering, hashing and equality all pass it through its own
            /// CompareTo, GetHashCode and Equals overloads.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Xer.BackwardPassTarget _target;
            
            /// <summary>
            /// Backing field for nearCriticalMax. Ordering uses it only as a tie-breaker after
            /// target, and it is compared as a plain int.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _nearCriticalMax;
            
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Xer.BackwardPassTarget target
            {
                get
                {
                    return _target;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int nearCriticalMax
            {
                get
                {
                    return _nearCriticalMax;
                }
            }
            
            /// <summary>
            /// Stores both values unchanged. No range check is made, so zero or negative
            /// nearCriticalMax values are kept as given.
            /// </summary>
            public SimulationParameters(Xer.BackwardPassTarget target, int nearCriticalMax)
            {
                _target = target;
                _nearCriticalMax = nearCriticalMax;
            }
            
            /// <summary>
            /// Formats with the %+A specifier of F#'s structured printer, so the text shows the
            /// field names alongside their values.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SimulationParameters, string>, Unit, string, string, SimulationParameters>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Orders lexicographically. target decides first, and only a tie falls back to
            /// nearCriticalMax. A non-null instance sorts after null (returns 1), and two nulls
            /// compare equal. Example: equal targets with nearCriticalMax 3 against 5 returns -1.
            /// </summary>
            public int CompareTo(SimulationParameters? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int a;
                        // The generic comparer is passed into target's comparison, so its nested
                        // values are ordered with F# generic comparison semantics.
                        IComparer b = LanguagePrimitives.GenericComparer;
                        Xer.BackwardPassTarget c = _target;
                        Xer.BackwardPassTarget d = obj._target;
                        a = c.CompareTo(d, b);
                        // A nonzero result from target is returned as is, so callers may see
                        // values other than -1 and 1 and should test only the sign.
                        if (a < 0)
                        {
                            return a;
                        }
                        
                        else if (a > 0)
                        {
                            return a;
                        }
                        
                        else
                        {
                            b = LanguagePrimitives.GenericComparer;
                            int e = _nearCriticalMax;
                            int f = obj._nearCriticalMax;
                            // The ints are compared explicitly instead of subtracted. This keeps
                            // the result at -1, 0 or 1 and avoids overflow, as with int.MinValue
                            // against 1.
                            if (e < f)
                            {
                                return -1;
                            }
                            
                            else if (e > f)
                            {
                                return 1;
                            }
                            
                            else
                            {
                                return 0;
                            }
                        }
                    }
                    
                    else
                    {
                        return 1;
                    }
                }
                
                else if (obj != null)
                {
                    return -1;
                }
                
                else
                {
                    return 0;
                }
            }
            
            /// <summary>
            /// The cast runs before any comparison. A non-null object of another type throws
            /// InvalidCastException, while null becomes a null SimulationParameters and sorts below
            /// this instance.
            /// </summary>
            public int CompareTo(object? obj)
            {
                return CompareTo((SimulationParameters)obj);
            }
            
            /// <summary>
            /// Same lexicographic order as the typed overload, but the caller's comparer goes to
            /// the target comparison. nearCriticalMax is still compared directly as ints.
            /// </summary>
            public int CompareTo(object? obj, IComparer comp)
            {
                // Casting up front means a mismatched type throws here, before either null check
                // runs.
                SimulationParameters a = (SimulationParameters)obj;
                if (this != null)
                {
                    if ((SimulationParameters)obj != null)
                    {
                        int b;
                        Xer.BackwardPassTarget c = _target;
                        Xer.BackwardPassTarget d = a._target;
                        b = c.CompareTo(d, comp);
                        if (b < 0)
                        {
                            return b;
                        }
                        
                        else if (b > 0)
                        {
                            return b;
                        }
                        
                        else
                        {
                            int f = _nearCriticalMax;
                            int e = a._nearCriticalMax;
                            if (f < e)
                            {
                                return -1;
                            }
                            
                            else if (f > e)
                            {
                                return 1;
                            }
                            
                            else
                            {
                                return 0;
                            }
                        }
                    }
                    
                    else
                    {
                        return 1;
                    }
                }
                
                else if ((SimulationParameters)obj != null)
                {
                    return -1;
                }
                
                else
                {
                    return 0;
                }
            }
            
            /// <summary>
            /// Folds nearCriticalMax and then target's comparer-based hash into an accumulator.
            /// Each step adds a fixed constant, the field's value and the previous accumulator
            /// shifted left by 6 and right by 2. Because of this, swapping the fold order would
            /// change every hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // The accumulator starts at zero, so the shifts add nothing on this first
                    // step. With nearCriticalMax 5, num becomes -1640531527 + 5 = -1640531522, and
                    // that value is shifted and mixed into the next step.
                    num = -1640531527 + (_nearCriticalMax + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (_target.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                
                else
                {
                    return 0;
                }
            }
            
            /// <summary>
            /// Uses F#'s generic equality comparer, so the hash of target is computed the same way
            /// as in a structural comparison.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// target is compared through its comparer-taking Equals first. Only when it matches
            /// does nearCriticalMax decide, and another type or null gives false.
            /// </summary>
            public bool Equals(object? obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    SimulationParameters a = obj as SimulationParameters;
                    if (a != null)
                    {
                        Xer.BackwardPassTarget b = _target;
                        Xer.BackwardPassTarget c = a._target;
                        if (b.Equals(c, comp))
                        {
                            return _nearCriticalMax == a._nearCriticalMax;
                        }
                        
                        else
                        {
                            return false;
                        }
                    }
                    
                    else
                    {
                        return false;
                    }
                }
                
                else
                {
                    return obj == null;
                }
            }
            
            /// <summary>
            /// Typed equality compares target with its own Equals, without an external comparer,
            /// and then compares nearCriticalMax. A null argument gives false.
            /// </summary>
            public bool Equals(SimulationParameters? obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_target.Equals(obj._target))
                        {
                            return _nearCriticalMax == obj._nearCriticalMax;
                        }
                        
                        else
                        {
                            return false;
                        }
                    }
                    
                    else
                    {
                        return false;
                    }
                }
                
                else
                {
                    return obj == null;
                }
            }
            
            /// <summary>
            /// Type-tests and delegates to the typed Equals, so any non-SimulationParameters value,
            /// including null, returns false.
            /// </summary>
            public sealed override bool Equals(object? obj)
            {
                SimulationParameters a = obj as SimulationParameters;
                if (a != null)
                {
                    return Equals(a);
                }
                
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// The result of simulating a customized diff.
        /// </summary>
        /// 
        /// <param name="diff">The simulated <see cref="Customization.CustomizedDiff"/>.</param>
        /// <param name="events">The time-sequenced simulation events.</param>
        /// <param name="firstGoEventIdx">The index of the first GO event in the sequence.</param>
        /// <param name="numGoEvents">The number of GO events in the sequence.</param>
        /// <param name="scheduleRevisionEvents">Schedule revision events.</param>
        /// <param name="switchToSDAModeEventIdx">Index of the 'Switch to SDA mode' event.</param>
        /// <param name="switchToP6ModeEventIdx">Index of the 'Switch to P6 mode' event.</param>
        /// <param name="initialTargetFinish">The initial target finish.</param>
        /// <param name="targetFinishAfterGo">The target finish after the GO events.</param>
        /// <param name="finalTargetFinish">The final target finish.</param>
        /// <param name="maxProjectFinish">The max project finish of all simulated schedules.</param>
        /// <param name="maxActivityFloat">The max activity float.</param>
        /// <param name="consumptionIntervals">Duration consumption intervals.</param>
        /// 
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        [ReferenceEquality]
        public sealed class DiffSimulation
        {
            /// <summary>
            /// The type carries ReferenceEquality, so two DiffSimulation values are equal only when
            /// they are the same object. None of these fields take part in equality or hashing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Customization.CustomizedDiff _diff;
            
            /// <summary>
            /// Holds the reference passed to the constructor. The events are not copied, so changes
            /// made through another reference show up here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UtilFs.Collections.TypedIndexArray<SimulationEvent> _events;
            
            /// <summary>
            /// Stored as given. Nothing here checks it against the length of events.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _firstGoEventIdx;
            
            /// <summary>
            /// Stored as given. It is not checked against firstGoEventIdx or the length of events.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _numGoEvents;
            
            /// <summary>
            /// Each entry pairs an int with a ScheduleRevisionBatch. The array is kept by
            /// reference, like the other array fields.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal (int, ScheduleRevisionBatch)[] _scheduleRevisionEvents;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _switchToSDAModeEventIdx;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _switchToP6ModeEventIdx;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _initialTargetFinish;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _targetFinishAfterGo;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _finalTargetFinish;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _maxProjectFinish;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _maxActivityFloat;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DurationConsumptionInterval[] _consumptionIntervals;
            
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Customization.CustomizedDiff diff
            {
                get
                {
                    return _diff;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public UtilFs.Collections.TypedIndexArray<SimulationEvent> events
            {
                get
                {
                    return _events;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int firstGoEventIdx
            {
                get
                {
                    return _firstGoEventIdx;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int numGoEvents
            {
                get
                {
                    return _numGoEvents;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public (int, ScheduleRevisionBatch)[] scheduleRevisionEvents
            {
                get
                {
                    return _scheduleRevisionEvents;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int switchToSDAModeEventIdx
            {
                get
                {
                    return _switchToSDAModeEventIdx;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int switchToP6ModeEventIdx
            {
                get
                {
                    return _switchToP6ModeEventIdx;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public int initialTargetFinish
            {
                get
                {
                    return _initialTargetFinish;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public int targetFinishAfterGo
            {
                get
                {
                    return _targetFinishAfterGo;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public int finalTargetFinish
            {
                get
                {
                    return _finalTargetFinish;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public int maxProjectFinish
            {
                get
                {
                    return _maxProjectFinish;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public int maxActivityFloat
            {
                get
                {
                    return _maxActivityFloat;
                }
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public DurationConsumptionInterval[] consumptionIntervals
            {
                get
                {
                    return _consumptionIntervals;
                }
            }
            
            /// <summary>
            /// Assigns all thirteen values directly, with no validation or defensive copies. The
            /// caller's arrays and event collection therefore remain shared with this record.
            /// </summary>
            public DiffSimulation(Customization.CustomizedDiff diff, UtilFs.Collections.TypedIndexArray<SimulationEvent> events, int firstGoEventIdx, int numGoEvents, (int, ScheduleRevisionBatch)[] scheduleRevisionEvents, int switchToSDAModeEventIdx, int switchToP6ModeEventIdx, int initialTargetFinish, int targetFinishAfterGo, int finalTargetFinish, int maxProjectFinish, int maxActivityFloat, DurationConsumptionInterval[] consumptionIntervals)
            {
                _diff = diff;
                _events = events;
                _firstGoEventIdx = firstGoEventIdx;
                _numGoEvents = numGoEvents;
                _scheduleRevisionEvents = scheduleRevisionEvents;
                _switchToSDAModeEventIdx = switchToSDAModeEventIdx;
                _switchToP6ModeEventIdx = switchToP6ModeEventIdx;
                _initialTargetFinish = initialTargetFinish;
                _targetFinishAfterGo = targetFinishAfterGo;
                _finalTargetFinish = finalTargetFinish;
                _maxProjectFinish = maxProjectFinish;
                _maxActivityFloat = maxActivityFloat;
                _consumptionIntervals = consumptionIntervals;
            }
            
            /// <summary>
            /// Prints the record with %+A, which walks every field including the events, so the
            /// output grows with the number of events.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DiffSimulation, string>, Unit, string, string, DiffSimulation>("%+A")).Invoke(this);
            }
        }
        
        /// <summary>
        /// Predicate closure over a single event. It returns false for detail tags 4 and 5 and true
        /// for every other tag.
        /// </summary>
        [Serializable]
        internal sealed class IsNotRevisionEvent : FSharpFunc<SimulationEvent, bool>
        {
            internal IsNotRevisionEvent()
            {
            }
            
            public override bool Invoke(SimulationEvent evt)
            {
                // Switches on the tag of the detail union instead of type-testing each case, which
                // keeps the test to a single integer comparison.
                switch (evt.detail.Tag)
                {
                    case 4:
                    case 5:
                        return false;
                    
                    default:
                        return true;
                }
            }
            
            /// <summary>
            /// The closure has no state, so one shared instance can be passed wherever this
            /// predicate is needed.
            /// </summary>
            internal static readonly IsNotRevisionEvent Instance = new IsNotRevisionEvent();
        }
        
        /// <summary>
        /// Checks one start jump of the second event against the map built from the first event's
        /// jumps. An activityId that is missing from the map means no match.
        /// </summary>
        [Serializable]
        internal sealed class StartJumpMatches : FSharpFunc<StartJump, bool>
        {
            /// <summary>
            /// For each activityId, holds the pair (isPostponement, isPartialDriver).
            /// SimulationEventsMatch fills it and passes it by reference, so this closure sees the
            /// map's current contents.
            /// </summary>
            public Dictionary<int, (bool, bool)> startJumps1ByActId;
            
            internal StartJumpMatches(Dictionary<int, (bool, bool)> startJumps1ByActId)
            {
                this.startJumps1ByActId = startJumps1ByActId;
            }
            
            public override bool Invoke(StartJump jump2)
            {
                if (startJumps1ByActId.TryGetValue(jump2.activityId, out (bool, bool) jump1))
                {
                    // Both flags must be equal. Example: an entry of (true, false) for activity 7
                    // matches a jump for activity 7 only if it is a postponement and not a partial
                    // driver.
                    return jump2.isPostponement == jump1.Item1 && jump2.isPartialDriver == jump1.Item2;
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Same lookup-then-compare check as the start-jump closure, but for finish jumps, using
        /// the (isPostponement, isPartialDriver) pair stored per activityId.
        /// </summary>
        [Serializable]
        internal sealed class FinishJumpMatches : FSharpFunc<FinishJump, bool>
        {
            public Dictionary<int, (bool, bool)> finishJumps1ByActId;
            
            internal FinishJumpMatches(Dictionary<int, (bool, bool)> finishJumps1ByActId)
            {
                this.finishJumps1ByActId = finishJumps1ByActId;
            }
            
            public override bool Invoke(FinishJump jump2)
            {
                if (finishJumps1ByActId.TryGetValue(jump2.activityId, out (bool, bool) jump1))
                {
                    return jump2.isPostponement == jump1.Item1 && jump2.isPartialDriver == jump1.Item2;
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Checks one early actual of the second event against the first event's actuals, keyed by
        /// activityId. A missing key returns false.
        /// </summary>
        [Serializable]
        internal sealed class EarlyActualMatches : FSharpFunc<EarlyActual, bool>
        {
            public Dictionary<int, (int, int, bool, bool, bool)> actuals1ByActId;
            
            internal EarlyActualMatches(Dictionary<int, (int, int, bool, bool, bool)> actuals1ByActId)
            {
                this.actuals1ByActId = actuals1ByActId;
            }
            
            public override bool Invoke(EarlyActual actual2)
            {
                if (actuals1ByActId.TryGetValue(actual2.activityId, out (int, int, bool, bool, bool) actual1))
                {
                    // The tuple positions follow the order in which SimulationEventsMatch builds
                    // them: forecast, workingTimeDelta, isStart, forcedStart, hasImpact. All five
                    // must be equal.
                    return actual2.forecast == actual1.Item1
                        && actual2.workingTimeDelta == actual1.Item2
                        && actual2.isStart == actual1.Item3
                        && actual2.forcedStart == actual1.Item4
                        && actual2.hasImpact == actual1.Item5;
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Checks one activity interval of the second event against the first event's intervals by
        /// activityId. Both status and criticality must agree.
        /// </summary>
        [Serializable]
        internal sealed class IntervalMatches : FSharpFunc<ActivityInterval, bool>
        {
            public Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId;
            
            internal IntervalMatches(Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId)
            {
                this.intervals1ByActId = intervals1ByActId;
            }
            
            public override bool Invoke(ActivityInterval interval2)
            {
                if (intervals1ByActId.TryGetValue(interval2.activityId, out (IntervalStatus, Criticality) interval1))
                {
                    if (interval2.status == interval1.Item1)
                    {
                        // Criticality is compared with Equals under F#'s generic equality
                        // comparer, so structurally equal values match even when they are
                        // different instances.
                        return interval2.criticality.Equals(interval1.Item2, LanguagePrimitives.GenericEqualityComparer);
                    }
                    
                    return false;
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Pair predicate that decides whether two simulation events are equivalent. Items inside a
        /// detail array are matched by activityId, not by position.
        /// </summary>
        [Serializable]
        internal sealed class SimulationEventsMatch : FSharpFunc<Tuple<SimulationEvent, SimulationEvent>, bool>
        {
            /// <summary>
            /// Scratch maps owned by this instance and reused across calls to avoid allocating on
            /// each pair. Invoke clears and refills them, so one instance handles one pair at a
            /// time.
            /// </summary>
            public Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId;
            public Dictionary<int, (bool, bool)> startJumps1ByActId;
            public Dictionary<int, (bool, bool)> finishJumps1ByActId;
            public Dictionary<int, (int, int, bool, bool, bool)> actuals1ByActId;
            
            internal SimulationEventsMatch(Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId, Dictionary<int, (bool, bool)> startJumps1ByActId, Dictionary<int, (bool, bool)> finishJumps1ByActId, Dictionary<int, (int, int, bool, bool, bool)> actuals1ByActId)
            {
                this.intervals1ByActId = intervals1ByActId;
                this.startJumps1ByActId = startJumps1ByActId;
                this.finishJumps1ByActId = finishJumps1ByActId;
                this.actuals1ByActId = actuals1ByActId;
            }
            
            /// <summary>
            /// The two details must be the same case. For the array-bearing cases, the arrays must
            /// have equal length, and every item of the second must find a matching item of the
            /// first with the same activityId. Afterwards start, finish and targetFinishDelta are
            /// compared.
            /// </summary>
            public override bool Invoke(Tuple<SimulationEvent, SimulationEvent> tupledArg)
            {
                SimulationEvent event1 = tupledArg.Item1;
                SimulationEvent event2 = tupledArg.Item2;
                SimulationEventDetail detail1 = event1.detail;
                SimulationEventDetail detail2 = event2.detail;
                bool detailsMatch;
                
                if (detail1 is SimulationEventDetail.StartJumps startJumps1)
                {
                    if (detail2 is SimulationEventDetail.StartJumps startJumps2)
                    {
                        StartJump[] jumps1 = startJumps1.Item;
                        StartJump[] jumps2 = startJumps2.Item;
                        // The length test rejects mismatched sizes before any map is built.
                        // Together with the unique-key map, it makes the check ignore the order of
                        // the jumps.
                        if (jumps1.Length != jumps2.Length)
                        {
                            detailsMatch = false;
                        }
                        
                        else
                        {
                            // Clearing is required because the map still holds the previous pair's
                            // entries. Without it, a stale activityId could make a non-matching
                            // jump look matched.
                            startJumps1ByActId.Clear();
                            foreach (StartJump jump in jumps1)
                            {
                                // Dictionary.Add throws ArgumentException if the first event lists
                                // the same activityId twice, so each activity may appear only once
                                // per detail.
                                startJumps1ByActId.Add(jump.activityId, (jump.isPostponement, jump.isPartialDriver));
                            }
                            // ForAll stops at the first failing jump and returns true for empty
                            // arrays. Example: first [(7, true, false), (9, false, true)] against
                            // second [(9, false, true), (7, true, false)] gives true.
                            detailsMatch = ArrayModule.ForAll(new StartJumpMatches(startJumps1ByActId), jumps2);
                        }
                    }
                    
                    else
                    {
                        detailsMatch = false;
                    }
                }
                
                else if (detail1 is SimulationEventDetail.FinishJumps finishJumps1)
                {
                    if (detail2 is SimulationEventDetail.FinishJumps finishJumps2)
                    {
                        FinishJump[] jumps1 = finishJumps1.Item;
                        FinishJump[] jumps2 = finishJumps2.Item;
                        if (jumps1.Length != jumps2.Length)
                        {
                            detailsMatch = false;
                        }
                        
                        else
                        {
                            // Cleared for the same reason as the start-jump map: leftover entries
                            // from an earlier pair would be looked up as if they belonged to this
                            // one.
                            finishJumps1ByActId.Clear();
                            foreach (FinishJump jump in jumps1)
                            {
                                finishJumps1ByActId.Add(jump.activityId, (jump.isPostponement, jump.isPartialDriver));
                            }
                            detailsMatch = ArrayModule.ForAll(new FinishJumpMatches(finishJumps1ByActId), jumps2);
                        }
                    }
                    
                    else
                    {
                        detailsMatch = false;
                    }
                }
                
                else if (detail1 is SimulationEventDetail.EarlyActuals earlyActuals1)
                {
                    if (detail2 is SimulationEventDetail.EarlyActuals earlyActuals2)
                    {
                        EarlyActual[] actuals1 = earlyActuals1.Item;
                        EarlyActual[] actuals2 = earlyActuals2.Item;
                        if (actuals1.Length != actuals2.Length)
                        {
                            detailsMatch = false;
                        }
                        
                        else
                        {
                            // Reset before refilling so that only this pair's actuals are visible
                            // to EarlyActualMatches.
                            actuals1ByActId.Clear();
                            foreach (EarlyActual actual in actuals1)
                            {
                                // The insertion order here fixes the tuple positions that
                                // EarlyActualMatches reads as Item1 to Item5. The two must be
                                // changed together.
                                actuals1ByActId.Add(actual.activityId, (actual.forecast, actual.workingTimeDelta, actual.isStart, actual.forcedStart, actual.hasImpact));
                            }
                            detailsMatch = ArrayModule.ForAll(new EarlyActualMatches(actuals1ByActId), actuals2);
                        }
                    }
                    
                    else
                    {
                        detailsMatch = false;
                    }
                }
                
                else if (detail1 is SimulationEventDetail.Interval interval1)
                {
                    if (detail2 is SimulationEventDetail.Interval interval2)
                    {
                        ActivityInterval[] intervals1 = interval1.Item;
                        ActivityInterval[] intervals2 = interval2.Item;
                        if (intervals1.Length != intervals2.Length)
                        {
                            detailsMatch = false;
                        }
                        
                        else
                        {
                            // Reset before refilling with this pair's intervals, so
                            // IntervalMatches cannot see entries from an earlier pair.
                            intervals1ByActId.Clear();
                            foreach (ActivityInterval interval in intervals1)
                            {
                                intervals1ByActId.Add(interval.activityId, (interval.status, interval.criticality));
                            }
                            detailsMatch = ArrayModule.ForAll(new IntervalMatches(intervals1ByActId), intervals2);
                        }
                    }
                    
                    else
                    {
                        detailsMatch = false;
                    }
                }
                
                else if (detail1 is SimulationEventDetail.Revision)
                {
                    if (detail2 is SimulationEventDetail.Revision)
                    {
                        throw new Exception("implement");
                    }
                    
                    // A Revision detail paired with any other kind of detail is rejected without
                    // comparing the timing fields.
                    detailsMatch = false;
                }
                
                else
                {
                    if (detail2.Tag == detail1.Tag)
                    {
                        throw new Exception("implement");
                    }
                    
                    // Any other details whose tags differ are treated as a mismatch.
                    detailsMatch = false;
                }
                
                // detailsMatch short-circuits the time comparisons. The event index is never
                // compared, so equal events at different positions in their sequences still match.
                return detailsMatch
                    && event1.start == event2.start
                    && event1.finish == event2.finish
                    && event1.targetFinishDelta == event2.targetFinishDelta;
            }
        }
        
        /// <summary>
        /// Collapses a group of events into one event that carries the given index. It is an
        /// optimized two-argument closure, so callers can pass index and group without currying.
        /// </summary>
        [Serializable]
        internal sealed class MergeEventGroup : OptimizedClosures.FSharpFunc<int, SimulationEvent[], SimulationEvent>
        {
            internal MergeEventGroup()
            {
            }
            
            public override SimulationEvent Invoke(int idx, SimulationEvent[] group)
            {
                // A single event is copied with the new index, and its start, finish, delta and
                // detail are left unchanged.
                if (group.Length == 1)
                {
                    SimulationEvent single = group[0];
                    return new SimulationEvent(idx, single.start, single.finish, single.targetFinishDelta, single.detail);
                }
                
                // Start is taken from the first element and finish from the last, so the group's
                // order decides the span. An empty group fails here with IndexOutOfRangeException.
                int first = group[0].start;
                int last = group[group.Length - 1].finish;
                int total = 0;
                foreach (SimulationEvent evt in group)
                {
                    // The checked addition throws OverflowException instead of wrapping. Example:
                    // starts 10, 15, 20, finishes 12, 18, 25 and deltas 2, -1, 3 merge to (idx,
                    // 10, 25, 4).
                    total = checked(total + evt.targetFinishDelta);
                }
                // Only the first event's detail is kept. The details of the later events in the
                // group are dropped.
                return new SimulationEvent(idx, first, last, total, group[0].detail);
            }
            
            /// <summary>
            /// The closure has no state, so one shared instance is reused for every merge.
            /// </summary>
            internal static readonly MergeEventGroup Instance = new MergeEventGroup();
        }
        
        [Serializable]
        internal sealed partial class IntervalsMatch : FSharpFunc<ActivityInterval, bool>
        {
            /// <summary>
            /// Holds, for each activityId, the (status, criticality) pair. The constructor keeps
            /// the dictionary it is given rather than a copy.
            /// </summary>
            public Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId;
            
            internal IntervalsMatch(Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId)
            {
                this.intervals1ByActId = intervals1ByActId;
            }
        }
    }
}
