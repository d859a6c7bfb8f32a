/*
 * Groups schedule activities into fragnets, bundles discrete structural changes into batches, and
 * defines the record and union types that carry those changes and the resulting schedule
 * structure. getFragnets drives collectFragnet and visitFragnetRelationship; they share a set of
 * activities not yet placed and four per-fragnet sets, which getFragnets clears before each
 * fragnet. BatchBuilder sorts StructureChange values looked up by id into a StructureChangeBatch.
 * applyBatchAdditions marks a batch's additions as existing, and the two min-float functions scan
 * the activities a batch touches. The records and unions compare, hash and test equality
 * structurally through F# generic comparison over their fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.OptimizedClosures;
using UtilFs.Collections;

namespace Da
{
    using UnifiedNetwork = Types.UnifiedNetwork;
    using UnifiedRel = Types.UnifiedRel;
    using ScheduleSnapshot = Types.ScheduleSnapshot;
    using TreeifiedSchedule = Trees.TreeifiedSchedule;
    using NetworkRenderInputs = Da.Shared.NetworkRenderInputs;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class ScheduleStructure
    {
        /// <summary>
        /// Splits the given activities into fragnets. Each fragnet is a maximal group of those
        /// activities joined through relationships that snapshot.relationshipExists marks true,
        /// together with those relationships and the existing ones leading to activities outside
        /// the group. Duplicate ids in activities collapse in the set, and an empty input gives an
        /// empty array. Example: for activities {1, 2, 5}, where one existing relationship links 1
        /// and 2 and none touches 5, the result is two fragnets, {1, 2} and {5}; which comes first
        /// follows the set's enumeration order.
        /// </summary>
        public static Fragnet[] getFragnets(IEnumerable<int> activities, UnifiedNetwork network, ScheduleSnapshot snapshot)
        {
            // Holds finished fragnets in the order they are produced; converted to an array only
            // at the end.
            List<Fragnet> fragnets = new List<Fragnet>();
            // Only relationships flagged true here are followed or recorded. A relationship
            // flagged false neither joins two activities into one fragnet nor appears in any array
            // of the fragnet.
            TypedIndexArray<bool> relationshipExists = snapshot.relationshipExists;
            // Work set of activities not yet assigned to any fragnet. collectFragnet removes every
            // activity it reaches, so each pass shrinks the set by at least its starting activity
            // and the loop terminates.
            HashSet<int> unaddedActivities = new HashSet<int>(activities);
            // These four sets are reused across passes. Between a Clear and the ToArray copies
            // below, they hold only the members of the fragnet being collected.
            HashSet<int> activitySet = new HashSet<int>();
            HashSet<int> internalRelSet = new HashSet<int>();
            HashSet<int> externalPredRelSet = new HashSet<int>();
            HashSet<int> externalSuccRelSet = new HashSet<int>();
            // One pass per fragnet; the loop runs until every input activity has been placed in
            // exactly one fragnet.
            while (unaddedActivities.Count > 0)
            {
                // The clears must come before each collection; without them a fragnet would also
                // contain the activities and relationships of every earlier fragnet.
                activitySet.Clear();
                internalRelSet.Clear();
                externalPredRelSet.Clear();
                externalSuccRelSet.Clear();
                // Starts from whichever remaining activity the set enumerates first. First cannot
                // throw here because the loop guard ensures the set is not empty.
                collectFragnet(network, relationshipExists, unaddedActivities, activitySet, internalRelSet, externalPredRelSet, externalSuccRelSet, unaddedActivities.First());
                // ToArray copies each set, so the Fragnet keeps its own arrays even though the
                // sets are cleared on the next pass. Element order inside each array follows
                // HashSet enumeration, not id order.
                fragnets.Add(
                    new Fragnet(
                        activitySet.ToArray(),
                        internalRelSet.ToArray(),
                        externalPredRelSet.ToArray(),
                        externalSuccRelSet.ToArray()
                    )
                );
            }
            // Returns a new array; no fragnet appears twice, since each activity is claimed only
            // once.
            return fragnets.ToArray();
        }

        /// <summary>
        /// Returns the smallest float among the activities a batch touches, read from the arrays
        /// for the state before the batch; each activity contributes the lower of its start and
        /// finish float. It reads the outside endpoint of each external relationship of added and
        /// removed fragnets, both endpoints of each single relationship, and every activity of a
        /// removed fragnet. Activities of added fragnets are not read here. Example: if the touched
        /// activities have floats (start 4, finish 7) and (start 9, finish 6), the result is 4.
        /// </summary>
        public static int getBatchMinBeforeActivityFloat(UnifiedNetwork network, TypedIndexArray<int> beforeStartFloats, TypedIndexArray<int> beforeFinishFloats, StructureChangeBatch batch)
        {
            // Int32.MaxValue is the identity for Math.Min, so it comes back unchanged when the
            // batch lists nothing to scan.
            int min = Int32.MaxValue;
            // Added fragnets contribute only the activities at the far end of their external
            // relationships, not their own activities.
            foreach (var frag in batch._addedFragnets)
            {
                // For a fragnet built by collectFragnet, predActId of an external predecessor
                // relationship is the activity outside the fragnet, so this reads the neighbour
                // that feeds into it.
                foreach (var rel in frag._externalPredRelationships)
                {
                    // rawArrayUnsafe indexes the backing array directly, so rel must be a valid
                    // index into network.unifiedRels and the activity ids must be valid indexes
                    // into both float arrays.
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.predActId;
                    // An activity with start float 6 and finish float 2 offers 2; min drops to 2
                    // only if it was higher.
                    min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[id], beforeFinishFloats.rawArrayUnsafe[id]));
                }
                // For a fragnet built by collectFragnet, succActId of an external successor
                // relationship is the outside activity the fragnet leads into.
                foreach (var rel in frag._externalSuccRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.succActId;
                    min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[id], beforeFinishFloats.rawArrayUnsafe[id]));
                }
            }
            // A single relationship belongs to no fragnet, so both of its endpoints are read.
            foreach (var rel in batch._addedSingleRelationships)
            {
                UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                // Predecessor endpoint; the next line does the same for the successor endpoint.
                min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[unifiedRel.predActId], beforeFinishFloats.rawArrayUnsafe[unifiedRel.predActId]));
                min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[unifiedRel.succActId], beforeFinishFloats.rawArrayUnsafe[unifiedRel.succActId]));
            }
            // Removed fragnets contribute their outside neighbours in the same way as added ones
            // and, in addition, their own activities.
            foreach (var frag in batch._removedFragnets)
            {
                foreach (var rel in frag._externalPredRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.predActId;
                    min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[id], beforeFinishFloats.rawArrayUnsafe[id]));
                }
                foreach (var rel in frag._externalSuccRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.succActId;
                    min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[id], beforeFinishFloats.rawArrayUnsafe[id]));
                }
                // The removed fragnet's own activities are read from the before-state arrays; the
                // after-state function skips them.
                foreach (var act in frag._activities)
                {
                    int id = act;
                    min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[id], beforeFinishFloats.rawArrayUnsafe[id]));
                }
            }
            // Both endpoints of each removed single relationship, as for added ones.
            foreach (var rel in batch._removedSingleRelationships)
            {
                UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[unifiedRel.predActId], beforeFinishFloats.rawArrayUnsafe[unifiedRel.predActId]));
                min = Math.Min(min, Math.Min(beforeStartFloats.rawArrayUnsafe[unifiedRel.succActId], beforeFinishFloats.rawArrayUnsafe[unifiedRel.succActId]));
            }
            // Int32.MaxValue when the batch is empty, otherwise the lowest float found.
            return min;
        }

        /// <summary>
        /// Counterpart of getBatchMinBeforeActivityFloat over the arrays for the state after the
        /// batch. Here the activities of added fragnets are read and those of removed fragnets are
        /// not, while the outside neighbours of both kinds of fragnet and both endpoints of each
        /// single relationship are read the same way. An empty batch yields Int32.MaxValue.
        /// Example: an added fragnet whose only activity has start float 3 and finish float 8, with
        /// no external relationships, gives 3.
        /// </summary>
        public static int getBatchMinAfterActivityFloat(UnifiedNetwork network, TypedIndexArray<int> afterStartFloats, TypedIndexArray<int> afterFinishFloats, StructureChangeBatch batch)
        {
            // Starts at the identity for Math.Min, as in the before-state function.
            int min = Int32.MaxValue;
            // Added fragnets: outside neighbours first, then their own activities.
            foreach (var frag in batch._addedFragnets)
            {
                foreach (var rel in frag._externalPredRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.predActId;
                    min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[id], afterFinishFloats.rawArrayUnsafe[id]));
                }
                foreach (var rel in frag._externalSuccRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.succActId;
                    min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[id], afterFinishFloats.rawArrayUnsafe[id]));
                }
                // Reading the added fragnet's own activities mirrors the removed-fragnet activity
                // loop of the before-state function.
                foreach (var act in frag._activities)
                {
                    int id = act;
                    min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[id], afterFinishFloats.rawArrayUnsafe[id]));
                }
            }
            // Single added relationships contribute both endpoints.
            foreach (var rel in batch._addedSingleRelationships)
            {
                UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[unifiedRel.predActId], afterFinishFloats.rawArrayUnsafe[unifiedRel.predActId]));
                min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[unifiedRel.succActId], afterFinishFloats.rawArrayUnsafe[unifiedRel.succActId]));
            }
            // Removed fragnets contribute only their outside neighbours in this function; their
            // own activities are not read.
            foreach (var frag in batch._removedFragnets)
            {
                foreach (var rel in frag._externalPredRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.predActId;
                    min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[id], afterFinishFloats.rawArrayUnsafe[id]));
                }
                foreach (var rel in frag._externalSuccRelationships)
                {
                    UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                    var id = unifiedRel.succActId;
                    min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[id], afterFinishFloats.rawArrayUnsafe[id]));
                }
            }
            // Removed single relationships contribute both endpoints, as in the before-state
            // function.
            foreach (var rel in batch._removedSingleRelationships)
            {
                UnifiedRel unifiedRel = network.unifiedRels.rawArrayUnsafe[rel];
                min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[unifiedRel.predActId], afterFinishFloats.rawArrayUnsafe[unifiedRel.predActId]));
                min = Math.Min(min, Math.Min(afterStartFloats.rawArrayUnsafe[unifiedRel.succActId], afterFinishFloats.rawArrayUnsafe[unifiedRel.succActId]));
            }
            // Int32.MaxValue when nothing was scanned.
            return min;
        }

        /// <summary>
        /// Basic function to get the id of the predecessor activity along a relationship.
        /// </summary>
        /// <param name="rel">The relationship</param>
        /// <returns>The id of the predecessor activity in that relationship.</returns>
        internal static int getPredEndpoint(UnifiedRel rel)
        {
            return rel.predActId;
        }

        /// <summary>
        /// Basic function to get the id of the successor activity along a relationship.
        /// </summary>
        /// <param name="rel">The relationship</param>
        /// <returns>The id of the successor activity in that relationship.</returns>
        internal static int getSuccEndpoint(UnifiedRel rel)
        {
            return rel.succActId;
        }

        /// <summary>
        /// Collects the fragnet of <paramref name="activity"/>: the activities of <paramref name="unaddedActivities"/> connected to it through
        /// existing relationships, the relationships between them, and the existing relationships linking them to outside predecessors and successors.
        /// </summary>
        internal static void collectFragnet(UnifiedNetwork network, TypedIndexArray<bool> relExists, HashSet<int> unaddedActivities, HashSet<int> activitySet, HashSet<int> internalRelSet, HashSet<int> externalPredRelSet, HashSet<int> externalSuccRelSet, int activity)
        {
            // Depth-first traversal with an explicit stack, so long chains of activities do not
            // deepen the call stack. The start activity leaves unaddedActivities and enters
            // activitySet before any neighbour is examined, so a relationship leading back to it
            // counts as internal.
            Stack<int> toVisit = new Stack<int>();
            unaddedActivities.Remove(activity);
            activitySet.Add(activity);
            toVisit.Push(activity);
            // Each activity is pushed at most once, because it is pushed only when it is removed
            // from unaddedActivities, here or in visitFragnetRelationship.
            while (toVisit.Count > 0)
            {
                int act = toVisit.Pop();
                // Incoming relationships of act: the other endpoint is the predecessor, and a
                // relationship crossing the group boundary is recorded in externalPredRelSet.
                foreach (UnifiedRel rel in Helpers.GlobalNetwork.getPredecessors(network, act))
                {
                    // Relationships not flagged in relExists are skipped entirely; they neither
                    // pull activities in nor get recorded.
                    if (relExists.rawArrayUnsafe[rel.id])
                        visitFragnetRelationship(unaddedActivities, activitySet, internalRelSet, externalPredRelSet, toVisit, rel.id, rel.predActId);
                }
                // Outgoing relationships of act: the other endpoint is the successor, and a
                // relationship crossing the boundary is recorded in externalSuccRelSet.
                foreach (UnifiedRel rel in Helpers.GlobalNetwork.getSuccessors(network, act))
                {
                    // An internal relationship is met again from its other end; the sets keep a
                    // single copy.
                    if (relExists.rawArrayUnsafe[rel.id])
                        visitFragnetRelationship(unaddedActivities, activitySet, internalRelSet, externalSuccRelSet, toVisit, rel.id, rel.succActId);
                }
            }
        }

        /// <summary>
        /// Handles one existing relationship from a visited activity to otherActivity. If
        /// otherActivity is still unassigned, it joins the current fragnet and is queued for its
        /// own visit. The relationship is then internal when otherActivity is in activitySet and
        /// external otherwise. Example: visiting activity 3 with a relationship to 8, if 8 is still
        /// in unaddedActivities it moves to activitySet and the relationship is internal; if 8 is
        /// neither unassigned nor in activitySet, the relationship goes to externalRelSet.
        /// </summary>
        internal static void visitFragnetRelationship(HashSet<int> unaddedActivities, HashSet<int> activitySet, HashSet<int> internalRelSet, HashSet<int> externalRelSet, Stack<int> toVisit, int rel, int otherActivity)
        {
            // Remove doubles as the membership test, so an activity is claimed and pushed only the
            // first time it is seen.
            if (unaddedActivities.Remove(otherActivity))
            {
                activitySet.Add(otherActivity);
                toVisit.Push(otherActivity);
            }
            // Checked after the possible move, so a freshly claimed activity already counts as a
            // member and the relationship is internal.
            if (activitySet.Contains(otherActivity))
            {
                internalRelSet.Add(rel);
            }
            else
            {
                // externalRelSet is whichever of the two external sets the caller passed for this
                // direction.
                externalRelSet.Add(rel);
            }
        }

        /// <summary>
        /// Marks the activities and relationships that <paramref name="batch"/> adds as existing.
        /// </summary>
        public static void applyBatchAdditions(StructureChangeBatch batch, TypedIndexArray<bool> activityExists, TypedIndexArray<bool> relationshipExists)
        {
            // Only sets flags to true. Removed fragnets and removed single relationships are not
            // touched, and applying the same batch twice leaves the arrays as one application
            // would.
            foreach (Fragnet fragnet in batch._addedFragnets)
            {
                // Every activity of an added fragnet becomes existing; ids must be valid indexes
                // into activityExists.
                foreach (int act in fragnet._activities)
                {
                    activityExists.rawArrayUnsafe[act] = true;
                }
                // IterateAllRelationships also yields the external relationships, so links from
                // the fragnet to outside activities are switched on along with the internal ones.
                foreach (int rel in fragnet.IterateAllRelationships())
                {
                    relationshipExists.rawArrayUnsafe[rel] = true;
                }
            }
            // Single added relationships are flagged without touching any activity flag.
            foreach (int rel in batch._addedSingleRelationships)
            {
                relationshipExists.rawArrayUnsafe[rel] = true;
            }
        }

        /// <summary>
        /// Orders two batches with the F# generic comparer;
        /// StructureChangeBatch.CompareTo(StructureChangeBatch) calls this after its own null
        /// checks.
        /// </summary>
        internal static int compareStructureChangeBatches(StructureChangeBatch @this, StructureChangeBatch obj, Unit unitVar)
        {
            return compareStructureChangeBatchesWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
        }

        /// <summary>
        /// Lexicographic order. The id comes first; only on equal ids are the added fragnets,
        /// removed fragnets, added single relationships and removed single relationships compared
        /// in turn, and the first non-zero result decides. Example: batches with ids 2 and 5
        /// compare negative without any array being examined.
        /// </summary>
        internal static int compareStructureChangeBatchesWith(global::System.Collections.IComparer comp, StructureChangeBatch @this, StructureChangeBatch obj, Unit unitVar)
        {
            // int.CompareTo returns a sign only, so ids 2 and 5 give a negative value rather than
            // their difference.
            int num = @this._id.CompareTo(obj._id);
            if (num != 0)
            {
                return num;
            }
            // Fragnet arrays are compared element by element through comp with F# generic
            // comparison.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Fragnet[]>(comp, @this._addedFragnets, obj._addedFragnets);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Fragnet[]>(comp, @this._removedFragnets, obj._removedFragnets);
            if (num != 0)
            {
                return num;
            }
            // Relationship id arrays are compared the same way, added before removed.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, @this._addedSingleRelationships, obj._addedSingleRelationships);
            if (num != 0)
            {
                return num;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, @this._removedSingleRelationships, obj._removedSingleRelationships);
        }

        /// <summary>
        /// A fragnet is a logical grouping of activities and relationships that can be represented in a more compact
        /// way than by iterating over the members individually.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class Fragnet : IEquatable<Fragnet>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Fragnet>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Ids of the member activities; they index the activity arrays used by the min-float
            /// functions and applyBatchAdditions.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _activities;
            /// <summary>
            /// Relationship ids whose two endpoints are both members, as classified by
            /// visitFragnetRelationship.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _internalRelationships;
            /// <summary>
            /// As built by collectFragnet: relationships reached from a member through
            /// getPredecessors whose predecessor activity is not a member.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _externalPredRelationships;
            /// <summary>
            /// As built by collectFragnet: relationships reached from a member through
            /// getSuccessors whose successor activity is not a member.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _externalSuccRelationships;

            /// <summary>
            /// Returns the stored array itself, so writes through it change this Fragnet; the same
            /// holds for the other three array properties.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public int[] activities
            {
                get
                {
                    return this._activities;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public int[] internalRelationships
            {
                get
                {
                    return this._internalRelationships;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public int[] externalPredRelationships
            {
                get
                {
                    return this._externalPredRelationships;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public int[] externalSuccRelationships
            {
                get
                {
                    return this._externalSuccRelationships;
                }
            }

            /// <summary>
            /// Constructor for Fragnet class.
            /// </summary>
            /// <param name="activities">The array of activities included in this fragnet</param>
            /// <param name="internalRelationships">Relationships that fall entirely within this fragnet.</param>
            /// <param name="externalPredRelationships">Relationships whose predecessor endpoints belong to this fragnet
            /// but whose successor endpoints do not.</param>
            /// <param name="externalSuccRelationships">Relationships whose successor endpoints belong to this fragnet
            /// but whose predecessor endpoints do not.</param>
            public Fragnet(int[] activities, int[] internalRelationships, int[] externalPredRelationships, int[] externalSuccRelationships)
            {
                // The arrays are kept as passed, without copying. getFragnets passes fresh ToArray
                // results, so its fragnets share no storage with its working sets.
                this._activities = activities;
                this._internalRelationships = internalRelationships;
                this._externalPredRelationships = externalPredRelationships;
                this._externalSuccRelationships = externalSuccRelationships;
            }

            /// <summary>
            /// Convert Fragnet object to a string.
            /// </summary>
            public override string ToString()
            {
                // Formats the record with the F# %+A printf pattern, which prints its fields and
                // their values.
                return PrintFormatToString<FSharpFunc<Fragnet, string>>(new PrintfFormat<FSharpFunc<Fragnet, string>, Unit, string, string, Fragnet>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compare the current Fragnet to another.
            /// </summary>
            public int CompareTo(Fragnet obj)
            {
                // Orders fragnets lexicographically by activities, then internal, external
                // predecessor and external successor relationships, each array compared with F#
                // generic comparison; the first difference decides. A null obj ranks below this
                // instance.
                if (this == (null))
                {
                    if (obj == (null))
                    {
                        return 0;
                    }
                    return -1;
                }
                else if (obj == (null))
                {
                    return 1;
                }
                else
                {
                    int a = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(LanguagePrimitives.GenericComparer, this._activities, obj._activities);
                    int result;
                    // Each if/else-if pair passes a non-zero result through unchanged; only a tie
                    // moves on to the next field.
                    if (a < 0)
                    {
                        result = a;
                    }
                    else if (a > 0)
                    {
                        result = a;
                    }
                    else
                    {
                        // Reached only when the activity arrays compare equal.
                        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(LanguagePrimitives.GenericComparer, this._internalRelationships, obj._internalRelationships);
                        if (num < 0)
                        {
                            result = num;
                        }
                        else if (num > 0)
                        {
                            result = num;
                        }
                        else
                        {
                            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(LanguagePrimitives.GenericComparer, this._externalPredRelationships, obj._externalPredRelationships);
                            if (num2 < 0)
                            {
                                result = num2;
                            }
                            else if (num2 > 0)
                            {
                                result = num2;
                            }
                            else
                            {
                                // Last tiebreaker: the external successor arrays decide when the
                                // other three match.
                                result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(LanguagePrimitives.GenericComparer, this._externalSuccRelationships, obj._externalSuccRelationships);
                            }
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// The cast throws InvalidCastException when obj is neither null nor a Fragnet; a null
            /// obj compares as a null Fragnet.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Fragnet)obj);
            }

            /// <summary>
            /// Same field order as CompareTo(Fragnet), but each array is compared with the supplied
            /// comp instead of the default generic comparer.
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                // Throws InvalidCastException for an obj of another type, before any comparison.
                Fragnet other = (Fragnet)obj;
                if (this == (null))
                {
                    if ((Fragnet)obj == (null))
                    {
                        return 0;
                    }
                    return -1;
                }
                else if ((Fragnet)obj == (null))
                {
                    return 1;
                }
                else
                {
                    // Activities first; a non-zero result ends the comparison.
                    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, this._activities, other._activities);
                    int result;
                    if (num < 0)
                    {
                        result = num;
                    }
                    else if (num > 0)
                    {
                        result = num;
                    }
                    else
                    {
                        int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, this._internalRelationships, other._internalRelationships);
                        if (num2 < 0)
                        {
                            result = num2;
                        }
                        else if (num2 > 0)
                        {
                            result = num2;
                        }
                        else
                        {
                            int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, this._externalPredRelationships, other._externalPredRelationships);
                            if (num3 < 0)
                            {
                                result = num3;
                            }
                            else if (num3 > 0)
                            {
                                result = num3;
                            }
                            else
                            {
                                result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int[]>(comp, this._externalSuccRelationships, other._externalSuccRelationships);
                            }
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Calculate hashcode of a Fragnet for equality comparison.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                // Folds the four arrays from the last field to the first. Each step adds the
                // field's hash to a mix of the running value, (num << 6) + (num >> 2), plus a
                // fixed constant. The first step starts from num = 0, so it yields the constant
                // plus the hash of the external successor array. Equal fragnets under one comparer
                // hash alike, because equality checks the same four arrays.
                if (this == (null))
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    // With num = 0 the shifted terms are both 0, so this step is the constant plus
                    // the array's hash.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._externalSuccRelationships) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._externalPredRelationships) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._internalRelationships) + ((num << 6) + (num >> 2)));
                    // Activities are mixed in last, after the other three fields.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._activities) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            /// <summary>
            /// Delegates to the comparer overload with the F# generic equality comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Field-by-field equality through comp, checked in declaration order and stopping at
            /// the first array that differs; an obj of another type, or null, gives false.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    Fragnet other = obj as Fragnet;
                    bool result;
                    if (other != null)
                    {
                        // Returns early only when all four arrays match; any mismatch falls
                        // through to result = false.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._activities, other._activities))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._internalRelationships, other._internalRelationships))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._externalPredRelationships, other._externalPredRelationships))
                                {
                                    result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._externalSuccRelationships, other._externalSuccRelationships);
                                    return result;
                                }
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Iterates over the internal relationships of the fragnet, then its external predecessor relationships,
            /// then its external successor relationships.
            /// </summary>
            /// <returns>All relationships belonging to the fragnet.</returns>
            public IEnumerable<int> IterateAllRelationships()
            {
                // Runs deferred: nothing is read until enumeration starts, and each enumeration
                // reads the arrays afresh. Internal relationships come first, then external
                // predecessor, then external successor.
                foreach (int rel in this._internalRelationships)
                {
                    yield return rel;
                }
                foreach (int rel in this._externalPredRelationships)
                {
                    yield return rel;
                }
                foreach (int rel in this._externalSuccRelationships)
                {
                    yield return rel;
                }
            }

            /// <summary>
            /// Same four arrays in the same order, compared with F# equivalence-relation equality
            /// element by element; a null obj gives false.
            /// </summary>
            public bool Equals(Fragnet obj)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    bool result;
                    if (obj != (null))
                    {
                        // A mismatch in any array skips the rest and falls through to result =
                        // false.
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._activities, obj._activities))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._internalRelationships, obj._internalRelationships))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._externalPredRelationships, obj._externalPredRelationships))
                                {
                                    result = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._externalSuccRelationships, obj._externalSuccRelationships);
                                    return result;
                                }
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Routes any object through Equals(Fragnet); a non-Fragnet or null gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Fragnet other = obj as Fragnet;
                bool result;
                if (other != null)
                {
                    result = this.Equals(other);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Represents a batch of structural changes to a UnifiedNetwork that can be added or removed from a snapshot
        /// without having to redo significant chunks of schedule calculations.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class StructureChangeBatch : IEquatable<StructureChangeBatch>, global::System.Collections.IStructuralEquatable, global::System.IComparable<StructureChangeBatch>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Compared first in ordering and checked first in equality; BatchBuilder fills it from
            /// its idx argument.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _id;
            /// <summary>
            /// Read by both min-float functions, applyBatchAdditions and the added-activity and
            /// added-relationship iterators.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Fragnet[] _addedFragnets;
            /// <summary>
            /// Read by both min-float functions and the removed-side iterators; applyBatchAdditions
            /// does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Fragnet[] _removedFragnets;
            /// <summary>
            /// Relationship ids added on their own, outside any fragnet; both endpoints are scanned
            /// by the min-float functions.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _addedSingleRelationships;
            /// <summary>
            /// Relationship ids removed on their own, outside any fragnet.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _removedSingleRelationships;

            /// <summary>
            /// Like the other properties, returns the stored value; the array properties hand out
            /// the arrays themselves.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public int id
            {
                get
                {
                    return this._id;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public Fragnet[] addedFragnets
            {
                get
                {
                    return this._addedFragnets;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public Fragnet[] removedFragnets
            {
                get
                {
                    return this._removedFragnets;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public int[] addedSingleRelationships
            {
                get
                {
                    return this._addedSingleRelationships;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public int[] removedSingleRelationships
            {
                get
                {
                    return this._removedSingleRelationships;
                }
            }

            /// <summary>
            /// Constructor for StructureChangeBatch objects.
            /// </summary>
            /// <param name="id">Unique ID number to identify batch.</param>
            /// <param name="addedFragnets">Fragnets that have been added to the schedule during structural change.</param>
            /// <param name="removedFragnets">Fragnets that have been removed from the schedule during the structural
            /// change.</param>
            /// <param name="addedSingleRelationships">Single relationships that had been added to the schedule during
            /// structural change.</param>
            /// <param name="removedSingleRelationships">Single relationships that have been removed from the schedule
            /// during structural change.</param>
            public StructureChangeBatch(int id, Fragnet[] addedFragnets, Fragnet[] removedFragnets, int[] addedSingleRelationships, int[] removedSingleRelationships)
            {
                // All five values are stored as passed; the arrays are not copied.
                this._id = id;
                this._addedFragnets = addedFragnets;
                this._removedFragnets = removedFragnets;
                this._addedSingleRelationships = addedSingleRelationships;
                this._removedSingleRelationships = removedSingleRelationships;
            }

            /// <summary>
            /// Convert StructureChangeBatch object to string.
            /// </summary>
            public override string ToString()
            {
                // Prints the batch record with the F# %+A pattern, including its fragnets' fields.
                return PrintFormatToString<FSharpFunc<StructureChangeBatch, string>>(new PrintfFormat<FSharpFunc<StructureChangeBatch, string>, Unit, string, string, StructureChangeBatch>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compare the current StructureChangeBatch object with another.
            /// </summary>
            public int CompareTo(StructureChangeBatch obj)
            {
                // Handles nulls here; the field-by-field order lives in
                // compareStructureChangeBatches.
                if (this == (null))
                {
                    if (obj == (null))
                    {
                        return 0;
                    }
                    return -1;
                }
                else if (obj == (null))
                {
                    return 1;
                }
                else
                {
                    // The unit argument is passed as null, which is how F# represents the unit
                    // value.
                    return ScheduleStructure.compareStructureChangeBatches(this, obj, null);
                }
            }

            /// <summary>
            /// The cast throws InvalidCastException for an obj of another type.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((StructureChangeBatch)obj);
            }

            /// <summary>
            /// Same null handling as CompareTo(StructureChangeBatch), then
            /// compareStructureChangeBatchesWith with the supplied comparer.
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                StructureChangeBatch other = (StructureChangeBatch)obj;
                if (this == (null))
                {
                    if ((StructureChangeBatch)obj == (null))
                    {
                        return 0;
                    }
                    return -1;
                }
                else if ((StructureChangeBatch)obj == (null))
                {
                    return 1;
                }
                else
                {
                    return ScheduleStructure.compareStructureChangeBatchesWith(comp, this, other, null);
                }
            }

            /// <summary>
            /// Calculate hashcode for StructureChangeBatch object.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                // Folds the fields from last to first with the same shift-and-add step as Fragnet,
                // ending with _id, so the id is mixed in last.
                if (this == (null))
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    // Starting from num = 0, the first step is the constant plus the hash of the
                    // removed single relationships.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._removedSingleRelationships) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._addedSingleRelationships) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Fragnet[]>(comp, this._removedFragnets) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Fragnet[]>(comp, this._addedFragnets) + ((num << 6) + (num >> 2)));
                    // The id is added as a raw int instead of a hash.
                    num = -1640531527 + (this._id + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks the id first, then the two fragnet arrays and the two relationship arrays
            /// through comp; the first mismatch gives false.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    StructureChangeBatch other = obj as StructureChangeBatch;
                    bool result;
                    if (other != null)
                    {
                        // Comparing the id first lets batches with different ids fail without
                        // touching any array.
                        if (this._id == other._id)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Fragnet[]>(comp, this._addedFragnets, other._addedFragnets))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Fragnet[]>(comp, this._removedFragnets, other._removedFragnets))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._addedSingleRelationships, other._addedSingleRelationships))
                                    {
                                        result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._removedSingleRelationships, other._removedSingleRelationships);
                                        return result;
                                    }
                                }
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Returns an iterator for all activities that have been added in this structural change.
            /// </summary>
            /// <returns>Iterator of all added activities.</returns>
            public IEnumerable<int> IterateAllAddedActivities()
            {
                // Seq.collect flattens each added fragnet's activity array lazily, in fragnet
                // order. Activities are not deduplicated, so an id listed in two fragnets appears
                // twice.
                Fragnet[] array = this._addedFragnets;
                return global::Microsoft.FSharp.Collections.SeqModule.Collect<Fragnet, int[], int>(AddedActivitiesSelector.Instance, array);
            }

            /// <summary>
            /// Returns an iterator for all of the relationships that have been added in this structural change.
            /// </summary>
            /// <returns>Iterator of all added relationships.</returns>
            public IEnumerable<int> IterateAllAddedRelationships()
            {
                // Each added fragnet's relationships (internal, then external predecessor, then
                // external successor) come first, and the single added relationships follow, all
                // lazily.
                Fragnet[] array = this._addedFragnets;
                return global::Microsoft.FSharp.Collections.SeqModule.Append<int>(global::Microsoft.FSharp.Collections.SeqModule.Collect<Fragnet, IEnumerable<int>, int>(AddedRelationshipsSelector.Instance, array), this._addedSingleRelationships);
            }

            /// <summary>
            /// Returns an iterator for all of the relationships in any fragnets that have been added in this structural change.
            /// </summary>
            /// <returns>Iterator of all relationships in the fragnets.</returns>
            public IEnumerable<int> IterateAllAddedFragnetRelationships()
            {
                // Same as IterateAllAddedRelationships without the single added relationships.
                Fragnet[] array = this._addedFragnets;
                return global::Microsoft.FSharp.Collections.SeqModule.Collect<Fragnet, IEnumerable<int>, int>(AddedFragnetRelationshipsSelector.Instance, array);
            }

            /// <summary>
            /// Returns an iterator for all activities that have been removed in this structural change.
            /// </summary>
            /// <returns>Iterator of all removed activities.</returns>
            public IEnumerable<int> IterateAllRemovedActivities()
            {
                // Lazily flattens the activity arrays of the removed fragnets, in fragnet order
                // and without deduplication.
                Fragnet[] array = this._removedFragnets;
                return global::Microsoft.FSharp.Collections.SeqModule.Collect<Fragnet, int[], int>(RemovedActivitiesSelector.Instance, array);
            }

            /// <summary>
            /// Returns an iterator for all of the relationships that have been removed in this structural change.
            /// </summary>
            /// <returns>Iterator of all removed relationships.</returns>
            public IEnumerable<int> IterateAllRemovedRelationships()
            {
                // Removed fragnets' relationships first, then the single removed relationships,
                // all lazily.
                Fragnet[] array = this._removedFragnets;
                return global::Microsoft.FSharp.Collections.SeqModule.Append<int>(global::Microsoft.FSharp.Collections.SeqModule.Collect<Fragnet, IEnumerable<int>, int>(RemovedRelationshipsSelector.Instance, array), this._removedSingleRelationships);
            }

            /// <summary>
            /// Returns an iterator for all the relationships in any fragnets that have been removed in this structural change.
            /// </summary>
            /// <returns>Iterator of all relationships in the removed fragnets.</returns>
            public IEnumerable<int> IterateAllRemovedFragnetRelationships()
            {
                // Same as IterateAllRemovedRelationships without the single removed relationships.
                Fragnet[] array = this._removedFragnets;
                return global::Microsoft.FSharp.Collections.SeqModule.Collect<Fragnet, IEnumerable<int>, int>(RemovedFragnetRelationshipsSelector.Instance, array);
            }

            /// <summary>
            /// Same field order as Equals(object, comp), but each field is compared with F#
            /// equivalence-relation equality.
            /// </summary>
            public bool Equals(StructureChangeBatch obj)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    bool result;
                    if (obj != (null))
                    {
                        if (this._id == obj._id)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Fragnet[]>(this._addedFragnets, obj._addedFragnets))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Fragnet[]>(this._removedFragnets, obj._removedFragnets))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._addedSingleRelationships, obj._addedSingleRelationships))
                                    {
                                        result = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._removedSingleRelationships, obj._removedSingleRelationships);
                                        return result;
                                    }
                                }
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Routes any object through Equals(StructureChangeBatch); a non-batch or null gives
            /// false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                StructureChangeBatch other = obj as StructureChangeBatch;
                bool result;
                if (other != null)
                {
                    result = this.Equals(other);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Function object for Seq.collect that maps a fragnet to its activity array;
        /// IterateAllAddedActivities reuses its single shared instance.
        /// </summary>
        [Serializable]
        internal sealed class AddedActivitiesSelector : FSharpFunc<Fragnet, int[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AddedActivitiesSelector()
            {
            }

            /// <summary>
            /// Returns the fragnet's stored array; Seq.collect enumerates it in place.
            /// </summary>
            public override int[] Invoke(Fragnet frag)
            {
                return frag._activities;
            }

            /// <summary>
            /// One shared instance; the selector holds no state, so reuse across calls and threads
            /// changes nothing.
            /// </summary>
            internal static readonly AddedActivitiesSelector Instance = new AddedActivitiesSelector();
        }

        /// <summary>
        /// Maps a fragnet to its IterateAllRelationships sequence for IterateAllAddedRelationships.
        /// </summary>
        [Serializable]
        internal sealed class AddedRelationshipsSelector : FSharpFunc<Fragnet, IEnumerable<int>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AddedRelationshipsSelector()
            {
            }

            public override IEnumerable<int> Invoke(Fragnet frag)
            {
                return frag.IterateAllRelationships();
            }

            internal static readonly AddedRelationshipsSelector Instance = new AddedRelationshipsSelector();
        }

        /// <summary>
        /// Maps a fragnet to its IterateAllRelationships sequence for
        /// IterateAllAddedFragnetRelationships.
        /// </summary>
        [Serializable]
        internal sealed class AddedFragnetRelationshipsSelector : FSharpFunc<Fragnet, IEnumerable<int>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AddedFragnetRelationshipsSelector()
            {
            }

            public override IEnumerable<int> Invoke(Fragnet frag)
            {
                return frag.IterateAllRelationships();
            }

            internal static readonly AddedFragnetRelationshipsSelector Instance = new AddedFragnetRelationshipsSelector();
        }

        /// <summary>
        /// Maps a fragnet to its activity array for IterateAllRemovedActivities.
        /// </summary>
        [Serializable]
        internal sealed class RemovedActivitiesSelector : FSharpFunc<Fragnet, int[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RemovedActivitiesSelector()
            {
            }

            public override int[] Invoke(Fragnet frag)
            {
                return frag._activities;
            }

            internal static readonly RemovedActivitiesSelector Instance = new RemovedActivitiesSelector();
        }

        /// <summary>
        /// Maps a fragnet to its IterateAllRelationships sequence for
        /// IterateAllRemovedRelationships.
        /// </summary>
        [Serializable]
        internal sealed class RemovedRelationshipsSelector : FSharpFunc<Fragnet, IEnumerable<int>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RemovedRelationshipsSelector()
            {
            }

            public override IEnumerable<int> Invoke(Fragnet frag)
            {
                return frag.IterateAllRelationships();
            }

            internal static readonly RemovedRelationshipsSelector Instance = new RemovedRelationshipsSelector();
        }

        /// <summary>
        /// Maps a fragnet to its IterateAllRelationships sequence for
        /// IterateAllRemovedFragnetRelationships.
        /// </summary>
        [Serializable]
        internal sealed class RemovedFragnetRelationshipsSelector : FSharpFunc<Fragnet, IEnumerable<int>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RemovedFragnetRelationshipsSelector()
            {
            }

            public override IEnumerable<int> Invoke(Fragnet frag)
            {
                return frag.IterateAllRelationships();
            }

            internal static readonly RemovedFragnetRelationshipsSelector Instance = new RemovedFragnetRelationshipsSelector();
        }

        /// <summary>
        /// Represents a discrete structural change to the UnifiedNetwork underlying a schedule.
        /// </summary>
        [Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public abstract class StructureChange : IEquatable<StructureChange>, global::System.Collections.IStructuralEquatable, global::System.IComparable<StructureChange>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Identifies the case: 0 FragnetAdded, 1 FragnetRemoved, 2 SingleRelationshipAdded, 3
            /// SingleRelationshipRemoved, as the nested constructors pass to the base. The Is
            /// properties, ordering, hashing, equality and BatchBuilder all switch on it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal, so values come from the New factories or the nested case constructors
            /// within the assembly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StructureChange(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Factory for new FragnetAdded objects.
            /// </summary>
            /// <param name="item">Fragnet that has been added to the schedule.</param>
            /// <returns>A new FragnetAdded object containing a Fragnet object.</returns>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static StructureChange NewFragnetAdded(Fragnet item)
            {
                // Wraps the fragnet in the tag 0 case; no copy of the fragnet is made.
                return new FragnetAdded(item);
            }

            /// <summary>
            /// Returns true if a StructureChange is of type FragnetAdded.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFragnetAdded
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 0;
                }
            }

            /// <summary>
            /// Factory for new FragnetRemoved objects.
            /// </summary>
            /// <param name="item">Fragnet that has been removed from the schedule.</param>
            /// <returns>A new FragnetRemoved object containing a Fragnet object.</returns>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static StructureChange NewFragnetRemoved(Fragnet item)
            {
                // Wraps the fragnet in the tag 1 case.
                return new FragnetRemoved(item);
            }

            /// <summary>
            /// Returns true if a StructureChange is of type FragnetRemoved.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFragnetRemoved
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            /// <summary>
            /// Factory for new SingleRelationshipAdded objects.
            /// </summary>
            /// <param name="item">Single relationship that has been added to the schedule.</param>
            /// <returns>A new SingleRelationshipAdded object containing an integer.</returns>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static StructureChange NewSingleRelationshipAdded(int item)
            {
                // Wraps the relationship id in the tag 2 case.
                return new SingleRelationshipAdded(item);
            }

            /// <summary>
            /// Returns true if a StructureChange is of type SingleRelationshipAdded.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSingleRelationshipAdded
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 2;
                }
            }

            /// <summary>
            /// Factory for new SingleRelationshipRemoved objects.
            /// </summary>
            /// <param name="item">Single relationship that has been removed from the schedule.</param>
            /// <returns>A new SingleRelationshipRemoved object containing an integer.</returns>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static StructureChange NewSingleRelationshipRemoved(int item)
            {
                // Wraps the relationship id in the tag 3 case.
                return new SingleRelationshipRemoved(item);
            }

            /// <summary>
            /// Returns true if a StructureChange is of type SingleRelationshipRemoved.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSingleRelationshipRemoved
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 3;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// Supplies the text shown by the DebuggerDisplay attribute, formatted with F# printf.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return PrintFormatToString<FSharpFunc<StructureChange, string>>(new PrintfFormat<FSharpFunc<StructureChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Convert StructureChange object to string.
            /// </summary>
            /// <returns>String representation of StructureChange object.</returns>
            public override string ToString()
            {
                // Prints the case name and payload with the F# %+A pattern.
                return PrintFormatToString<FSharpFunc<StructureChange, string>>(new PrintfFormat<FSharpFunc<StructureChange, string>, Unit, string, string, StructureChange>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compare the current StructureChange object with another.
            /// </summary>
            /// <param name="obj">Structure change with which to compare.</param>
            public int CompareTo(StructureChange obj)
            {
                // Orders first by case and then, within a case, by payload: fragnets through
                // Fragnet.CompareTo with the generic comparer and relationship ids numerically.
                // For different cases the result is the tag difference; for example, FragnetAdded
                // (0) against SingleRelationshipRemoved (3) gives -3, so FragnetAdded values sort
                // before the other cases.
                if (this == (null))
                {
                    if (obj == (null))
                    {
                        return 0;
                    }
                    return -1;
                }
                else if (obj == (null))
                {
                    return 1;
                }
                else
                {
                    int num = this._tag;
                    int num2 = obj._tag;
                    int result;
                    if (num == num2)
                    {
                        // Both values carry the same tag here, so casting obj to the same case
                        // type succeeds.
                        switch (this.Tag)
                        {
                            case 0:
                                {
                                    FragnetAdded thisCase = (FragnetAdded)this;
                                    FragnetAdded otherCase = (FragnetAdded)obj;
                                    IComparer comp = LanguagePrimitives.GenericComparer;
                                    Fragnet item = thisCase.item;
                                    Fragnet other = otherCase.item;
                                    // Delegates to the fragnet's lexicographic comparison over its
                                    // four arrays.
                                    result = item.CompareTo(other, comp);
                                    break;
                                }
                            case 1:
                                {
                                    FragnetRemoved thisCase = (FragnetRemoved)this;
                                    FragnetRemoved otherCase = (FragnetRemoved)obj;
                                    IComparer comp = LanguagePrimitives.GenericComparer;
                                    Fragnet item = thisCase.item;
                                    Fragnet other = otherCase.item;
                                    result = item.CompareTo(other, comp);
                                    break;
                                }
                            case 2:
                                {
                                    SingleRelationshipAdded thisCase = (SingleRelationshipAdded)this;
                                    SingleRelationshipAdded otherCase = (SingleRelationshipAdded)obj;
                                    IComparer comp = LanguagePrimitives.GenericComparer;
                                    int num3 = thisCase.item;
                                    int item2 = otherCase.item;
                                    // Relationship ids compare numerically: 4 against 9 gives -1,
                                    // 9 against 4 gives 1, and equal ids give 0.
                                    if (num3 < item2)
                                    {
                                        result = -1;
                                    }
                                    else
                                    {
                                        result = (num3 > item2 ? 1 : 0);
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    SingleRelationshipRemoved thisCase = (SingleRelationshipRemoved)this;
                                    SingleRelationshipRemoved otherCase = (SingleRelationshipRemoved)obj;
                                    IComparer comp = LanguagePrimitives.GenericComparer;
                                    int num3 = thisCase.item;
                                    int item2 = otherCase.item;
                                    if (num3 < item2)
                                    {
                                        result = -1;
                                    }
                                    else
                                    {
                                        result = (num3 > item2 ? 1 : 0);
                                    }
                                    break;
                                }
                            // Reached only for a tag outside 0–3, which none of the four case
                            // constructors set; it is handled as FragnetAdded.
                            default:
                                {
                                    FragnetAdded thisCase = (FragnetAdded)this;
                                    FragnetAdded otherCase = (FragnetAdded)obj;
                                    IComparer comp = LanguagePrimitives.GenericComparer;
                                    Fragnet item = thisCase.item;
                                    Fragnet other = otherCase.item;
                                    result = item.CompareTo(other, comp);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // The tag difference gives an ordering by case, e.g. FragnetRemoved (1)
                        // against SingleRelationshipAdded (2) gives -1.
                        result = num - num2;
                    }
                    return result;
                }
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((StructureChange)obj);
            }

            /// <summary>
            /// Same ordering as CompareTo(StructureChange), except that fragnet payloads are
            /// compared with the supplied comp.
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                // The cast throws InvalidCastException for an obj of another type.
                StructureChange otherChange = (StructureChange)obj;
                if (this == (null))
                {
                    if ((StructureChange)obj == (null))
                    {
                        return 0;
                    }
                    return -1;
                }
                else if ((StructureChange)obj == (null))
                {
                    return 1;
                }
                else
                {
                    int num = this._tag;
                    int num2 = otherChange._tag;
                    int result;
                    if (num == num2)
                    {
                        switch (this.Tag)
                        {
                            case 0:
                                {
                                    FragnetAdded thisCase = (FragnetAdded)this;
                                    FragnetAdded otherCase = (FragnetAdded)otherChange;
                                    Fragnet item = thisCase.item;
                                    Fragnet other = otherCase.item;
                                    result = item.CompareTo(other, comp);
                                    break;
                                }
                            case 1:
                                {
                                    FragnetRemoved thisCase = (FragnetRemoved)this;
                                    FragnetRemoved otherCase = (FragnetRemoved)otherChange;
                                    Fragnet item = thisCase.item;
                                    Fragnet other = otherCase.item;
                                    result = item.CompareTo(other, comp);
                                    break;
                                }
                            case 2:
                                {
                                    SingleRelationshipAdded thisCase = (SingleRelationshipAdded)this;
                                    SingleRelationshipAdded otherCase = (SingleRelationshipAdded)otherChange;
                                    int num3 = thisCase.item;
                                    int item2 = otherCase.item;
                                    if (num3 < item2)
                                    {
                                        result = -1;
                                    }
                                    else
                                    {
                                        result = (num3 > item2 ? 1 : 0);
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    SingleRelationshipRemoved thisCase = (SingleRelationshipRemoved)this;
                                    SingleRelationshipRemoved otherCase = (SingleRelationshipRemoved)otherChange;
                                    int num3 = thisCase.item;
                                    int item2 = otherCase.item;
                                    if (num3 < item2)
                                    {
                                        result = -1;
                                    }
                                    else
                                    {
                                        result = (num3 > item2 ? 1 : 0);
                                    }
                                    break;
                                }
                            default:
                                {
                                    FragnetAdded thisCase = (FragnetAdded)this;
                                    FragnetAdded otherCase = (FragnetAdded)otherChange;
                                    Fragnet item = thisCase.item;
                                    Fragnet other = otherCase.item;
                                    result = item.CompareTo(other, comp);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        result = num - num2;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Calculate the hashcode of a StructureChange object.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                // Hashes the payload seeded with the tag: num is set to the tag and mixed as (num
                // << 6) + (num >> 2), then the payload hash and a fixed constant are added.
                // Example: SingleRelationshipAdded 10 has tag 2, which mixes to 128 + 0 = 128, so
                // the result is the constant plus 138. SingleRelationshipRemoved 10 mixes tag 3
                // into 192, so the same id hashes differently per case.
                if (this == (null))
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    int tag = this.Tag;
                    int result;
                    // Tag 0 goes to the outer else; inside, a tag outside 1–3 is also hashed as
                    // FragnetAdded.
                    if (tag != 0)
                    {
                        if (tag == 1)
                        {
                            FragnetRemoved thisCase = (FragnetRemoved)this;
                            num = 1;
                            // Tag 1 mixes to 64 + 0 before the fragnet's own hash is added.
                            result = -1640531527 + (thisCase.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                        else if (tag == 2)
                        {
                            SingleRelationshipAdded thisCase = (SingleRelationshipAdded)this;
                            num = 2;
                            // A relationship id is used as its own hash.
                            result = -1640531527 + (thisCase.item + ((num << 6) + (num >> 2)));
                        }
                        else if (tag != 3)
                        {
                            FragnetAdded thisCase = (FragnetAdded)this;
                            num = 0;
                            result = -1640531527 + (thisCase.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        }
                        else
                        {
                            SingleRelationshipRemoved thisCase = (SingleRelationshipRemoved)this;
                            num = 3;
                            result = -1640531527 + (thisCase.item + ((num << 6) + (num >> 2)));
                        }
                    }
                    else
                    {
                        FragnetAdded thisCase = (FragnetAdded)this;
                        num = 0;
                        result = -1640531527 + (thisCase.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    }
                    return result;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Values of different cases are never equal. Within a case, fragnets use
            /// Fragnet.Equals with comp and relationship ids compare with ==; a non-StructureChange
            /// obj gives false.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    StructureChange otherChange = obj as StructureChange;
                    bool result;
                    if (otherChange != null)
                    {
                        int num = this._tag;
                        int num2 = otherChange._tag;
                        if (num == num2)
                        {
                            // Tags match here, so casting otherChange to the same case type
                            // succeeds.
                            switch (this.Tag)
                            {
                                case 0:
                                    {
                                        FragnetAdded thisCase = (FragnetAdded)this;
                                        FragnetAdded otherCase = (FragnetAdded)otherChange;
                                        IEqualityComparer comp2 = comp;
                                        Fragnet item = thisCase.item;
                                        Fragnet other = otherCase.item;
                                        result = item.Equals(other, comp2);
                                        break;
                                    }
                                case 1:
                                    {
                                        FragnetRemoved thisCase = (FragnetRemoved)this;
                                        FragnetRemoved otherCase = (FragnetRemoved)otherChange;
                                        IEqualityComparer comp2 = comp;
                                        Fragnet item = thisCase.item;
                                        Fragnet other = otherCase.item;
                                        result = item.Equals(other, comp2);
                                        break;
                                    }
                                case 2:
                                    {
                                        SingleRelationshipAdded thisCase = (SingleRelationshipAdded)this;
                                        SingleRelationshipAdded otherCase = (SingleRelationshipAdded)otherChange;
                                        result = (thisCase.item == otherCase.item);
                                        break;
                                    }
                                case 3:
                                    {
                                        SingleRelationshipRemoved thisCase = (SingleRelationshipRemoved)this;
                                        SingleRelationshipRemoved otherCase = (SingleRelationshipRemoved)otherChange;
                                        result = (thisCase.item == otherCase.item);
                                        break;
                                    }
                                default:
                                    {
                                        FragnetAdded thisCase = (FragnetAdded)this;
                                        FragnetAdded otherCase = (FragnetAdded)otherChange;
                                        IEqualityComparer comp2 = comp;
                                        Fragnet item = thisCase.item;
                                        Fragnet other = otherCase.item;
                                        result = item.Equals(other, comp2);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Same case-by-case check as Equals(object, comp), but fragnet payloads use
            /// Fragnet.Equals(Fragnet).
            /// </summary>
            public bool Equals(StructureChange obj)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    bool result;
                    if (obj != (null))
                    {
                        int num = this._tag;
                        int num2 = obj._tag;
                        if (num == num2)
                        {
                            switch (this.Tag)
                            {
                                case 0:
                                    {
                                        FragnetAdded thisCase = (FragnetAdded)this;
                                        FragnetAdded otherCase = (FragnetAdded)obj;
                                        result = thisCase.item.Equals(otherCase.item);
                                        break;
                                    }
                                case 1:
                                    {
                                        FragnetRemoved thisCase = (FragnetRemoved)this;
                                        FragnetRemoved otherCase = (FragnetRemoved)obj;
                                        result = thisCase.item.Equals(otherCase.item);
                                        break;
                                    }
                                case 2:
                                    {
                                        SingleRelationshipAdded thisCase = (SingleRelationshipAdded)this;
                                        SingleRelationshipAdded otherCase = (SingleRelationshipAdded)obj;
                                        result = (thisCase.item == otherCase.item);
                                        break;
                                    }
                                case 3:
                                    {
                                        SingleRelationshipRemoved thisCase = (SingleRelationshipRemoved)this;
                                        SingleRelationshipRemoved otherCase = (SingleRelationshipRemoved)obj;
                                        result = (thisCase.item == otherCase.item);
                                        break;
                                    }
                                default:
                                    {
                                        FragnetAdded thisCase = (FragnetAdded)this;
                                        FragnetAdded otherCase = (FragnetAdded)obj;
                                        result = thisCase.item.Equals(otherCase.item);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Routes any object through Equals(StructureChange); a non-StructureChange or null
            /// gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                StructureChange change = obj as StructureChange;
                bool result;
                if (change != null)
                {
                    result = this.Equals(change);
                }
                else
                {
                    result = false;
                }
                return result;
            }

            /// <summary>
            /// Represents a structural change in the form of adding a Fragnet.
            /// </summary>
            [Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(FragnetAddedProxy))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class FragnetAdded : StructureChange
            {
                /// <summary>
                /// The payload fragnet. BatchBuilder reads this field directly when sorting changes
                /// into a batch.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly Fragnet item;

                /// <summary>
                /// Passes tag 0 to the base. The tag must match the case type, because every switch
                /// on Tag casts to the class it implies.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal FragnetAdded(Fragnet item) : base(0)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public Fragnet Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Represents a structural change in the form of removing a Fragnet.
            /// </summary>
            [Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(FragnetRemovedProxy))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class FragnetRemoved : StructureChange
            {
                /// <summary>
                /// The removed fragnet; BatchBuilder appends it to the batch's removed fragnets.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly Fragnet item;

                /// <summary>
                /// Passes tag 1, which the switches map to this class.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal FragnetRemoved(Fragnet item) : base(1)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public Fragnet Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Represents a structural change in the form of adding a single relationship by id number.
            /// </summary>
            [Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(SingleRelationshipAddedProxy))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SingleRelationshipAdded : StructureChange
            {
                /// <summary>
                /// Relationship id; BatchBuilder appends it to the batch's added single
                /// relationships.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly int item;

                /// <summary>
                /// Passes tag 2, which the switches map to this class.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal SingleRelationshipAdded(int item) : base(2)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public int Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Represents a structural change in the form of removing a single relationship by id number.
            /// </summary>
            [Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(SingleRelationshipRemovedProxy))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SingleRelationshipRemoved : StructureChange
            {
                /// <summary>
                /// Relationship id; BatchBuilder appends it to the batch's removed single
                /// relationships.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly int item;

                /// <summary>
                /// Passes tag 3, which the switches map to this class.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal SingleRelationshipRemoved(int item) : base(3)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public int Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Debugger type proxy named on FragnetAdded; the debugger shows its Item in place of
            /// the case's internals.
            /// </summary>
            [SpecialName]
            internal class FragnetAddedProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal FragnetAdded _obj;

                [global::System.Diagnostics.DebuggerNonUserCode]
                public FragnetAddedProxy(FragnetAdded obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public Fragnet Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger type proxy for FragnetRemoved, showing only its Item.
            /// </summary>
            [SpecialName]
            internal class FragnetRemovedProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal FragnetRemoved _obj;

                [global::System.Diagnostics.DebuggerNonUserCode]
                public FragnetRemovedProxy(FragnetRemoved obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public Fragnet Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger type proxy for SingleRelationshipAdded, showing only its relationship id.
            /// </summary>
            [SpecialName]
            internal class SingleRelationshipAddedProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal SingleRelationshipAdded _obj;

                [global::System.Diagnostics.DebuggerNonUserCode]
                public SingleRelationshipAddedProxy(SingleRelationshipAdded obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public int Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger type proxy for SingleRelationshipRemoved, showing only its relationship id.
            /// </summary>
            [SpecialName]
            internal class SingleRelationshipRemovedProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal SingleRelationshipRemoved _obj;

                [global::System.Diagnostics.DebuggerNonUserCode]
                public SingleRelationshipRemovedProxy(SingleRelationshipRemoved obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public int Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the side of an activity in a PERT diagram.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.Struct]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public struct ActivitySide : IEquatable<ActivitySide>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ActivitySide>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// 0 for StartSide, 1 for FinishSide; it is the whole state of the struct.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _tag;

            /// <summary>
            /// Builds a fresh value on each access. Values compare by tag alone, so separate
            /// StartSide values are equal.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static ActivitySide StartSide
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get
                {
                    // Both constructors store only the tag; the second argument merely selects the
                    // overload.
                    return new ActivitySide(0, false);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsStartSide
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.Tag == 0;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static ActivitySide FinishSide
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return new ActivitySide(1, 0);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsFinishSide
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            /// <summary>
            /// The two constructors differ only in the type of the marker argument, which neither
            /// stores.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ActivitySide(int _tag, bool marker)
            {
                this._tag = _tag;
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ActivitySide(int _tag, byte marker)
            {
                this._tag = _tag;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            [SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return PrintFormatToString<FSharpFunc<ActivitySide, string>>(new PrintfFormat<FSharpFunc<ActivitySide, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Convert the ActivitySide object to a string.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<ActivitySide, string>>(new PrintfFormat<FSharpFunc<ActivitySide, string>, Unit, string, string, ActivitySide>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Compare the current ActivitySide to another.
            /// </summary>
            public int CompareTo(ActivitySide obj)
            {
                // Returns the tag difference: StartSide against FinishSide gives -1 and the
                // reverse gives 1, so StartSide sorts first.
                int num = this._tag;
                int num2 = obj._tag;
                int result;
                if (num == num2)
                {
                    result = 0;
                }
                else
                {
                    result = num - num2;
                }
                return result;
            }

            public int CompareTo(object obj)
            {
                // The unboxing cast throws when obj is not a boxed ActivitySide.
                return this.CompareTo((ActivitySide)obj);
            }

            /// <summary>
            /// Compares only the tags, as CompareTo(ActivitySide) does; the unboxing cast throws
            /// when obj is not a boxed ActivitySide.
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                ActivitySide other = (ActivitySide)obj;
                int num = this._tag;
                int num2 = other._tag;
                int result;
                if (num == num2)
                {
                    result = 0;
                }
                else
                {
                    result = num - num2;
                }
                return result;
            }

            /// <summary>
            /// Calculate the hashcode of an ActivitySide object for equality comparison.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                // The tag itself is the hash, so StartSide hashes to 0 and FinishSide to 1.
                return this._tag;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                bool result;
                // Any value that is not an ActivitySide, null included, is unequal.
                if (!(obj is ActivitySide))
                {
                    result = false;
                }
                else
                {
                    ActivitySide other = (ActivitySide)obj;
                    int num = this._tag;
                    int num2 = other._tag;
                    result = (num == num2);
                }
                return result;
            }

            /// <summary>
            /// Are the two ActivitySide objects equal?
            /// </summary>
            public bool Equals(ActivitySide obj)
            {
                // Equal exactly when the tags match.
                int num = this._tag;
                int num2 = obj._tag;
                return num == num2;
            }

            public override bool Equals(object obj)
            {
                bool result;
                if (!(obj is ActivitySide))
                {
                    result = false;
                }
                else
                {
                    result = this.Equals((ActivitySide)obj);
                }
                return result;
            }
        }

        /// <summary>
        /// Object containing the information necessary to display a PERT diagram on screen.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class VisualStructure : IEquatable<VisualStructure>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Layout tree; its own structural Equals and GetHashCode take part in this record's
            /// equality and hash.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal TreeifiedSchedule _tree;
            /// <summary>
            /// Rendering inputs, compared and hashed with F# generic equality.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal NetworkRenderInputs _rendering;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public TreeifiedSchedule tree
            {
                get
                {
                    return this._tree;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public NetworkRenderInputs rendering
            {
                get
                {
                    return this._rendering;
                }
            }

            /// <summary>
            /// Constructor for VisualStructure object.
            /// </summary>
            /// <param name="tree">Tree layout for drawing PERT diagram.</param>
            /// <param name="rendering">Coordinates for drawing PERT diagram on screen.</param>
            public VisualStructure(TreeifiedSchedule tree, NetworkRenderInputs rendering)
            {
                // Both values are stored as passed, without copying.
                this._tree = tree;
                this._rendering = rendering;
            }

            /// <summary>
            /// String representation of VisualStructure object.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<VisualStructure, string>>(new PrintfFormat<FSharpFunc<VisualStructure, string>, Unit, string, string, VisualStructure>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Calculate hashcode of a VisualStructure object.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                // Folds the rendering first and the tree last, with the same shift-and-add step as
                // the other records.
                if (this == (null))
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<NetworkRenderInputs>(comp, this._rendering) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._tree.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    VisualStructure other = obj as VisualStructure;
                    bool result;
                    if (other != null)
                    {
                        // The trees are compared first through TreeifiedSchedule.Equals with comp;
                        // the rendering inputs are compared only when the trees match.
                        TreeifiedSchedule thisTree = this._tree;
                        TreeifiedSchedule otherTree = other._tree;
                        if (thisTree.Equals(otherTree, comp))
                        {
                            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<NetworkRenderInputs>(comp, this._rendering, other._rendering);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            public bool Equals(VisualStructure obj)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    bool result;
                    if (obj != (null))
                    {
                        // Same order with the parameterless tree Equals and F#
                        // equivalence-relation equality for the rendering.
                        if (this._tree.Equals(obj._tree))
                        {
                            result = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<NetworkRenderInputs>(this._rendering, obj._rendering);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            public sealed override bool Equals(object obj)
            {
                VisualStructure other = obj as VisualStructure;
                bool result;
                if (other != null)
                {
                    result = this.Equals(other);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Represents a complete schedule structure.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ScheduleStructureInfo : IEquatable<ScheduleStructureInfo>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Compared first in equality, before the other fields.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _id;
            /// <summary>
            /// Plain int, compared with == right after the id.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _firstProject;
            /// <summary>
            /// A struct option: ValueNone or ValueSome with a VisualStructure; equality compares
            /// the options structurally, including the VisualStructure inside.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpValueOption<VisualStructure> _visual;
            /// <summary>
            /// Per the constructor's comment, the activity ids in topological order, while
            /// topoSortOrdinals maps the other way, from activity id to position. Example: for [7,
            /// 2, 5] the ordinal stored for activity 2 would be 1. The constructor stores both as
            /// given, so keeping them consistent falls to whoever builds the info.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int[] _topoSortedActIds;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal TypedIndexArray<int> _topoSortOrdinals;

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public int id
            {
                get
                {
                    return this._id;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public int firstProject
            {
                get
                {
                    return this._firstProject;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public FSharpValueOption<VisualStructure> visual
            {
                get
                {
                    return this._visual;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public int[] topoSortedActIds
            {
                get
                {
                    return this._topoSortedActIds;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public TypedIndexArray<int> topoSortOrdinals
            {
                get
                {
                    return this._topoSortOrdinals;
                }
            }

            /// <summary>
            /// Constructor for ScheduleStructureInfo objects.
            /// </summary>
            /// <param name="id">Identification number of schedule.</param>
            /// <param name="firstProject">ID of first project in the schedule</param>
            /// <param name="visual">VisualStructure object containing coordinates for drawing a PERT diagram</param>
            /// <param name="topoSortedActIds">Stores the IDs of activities in topological order</param>
            /// <param name="topoSortOrdinals">Stores the topological place of each activity by its ID</param>
            public ScheduleStructureInfo(int id, int firstProject, FSharpValueOption<VisualStructure> visual, int[] topoSortedActIds, TypedIndexArray<int> topoSortOrdinals)
            {
                // All five values are stored as passed; the arrays are not copied, so later
                // changes by the caller show through.
                this._id = id;
                this._firstProject = firstProject;
                this._visual = visual;
                this._topoSortedActIds = topoSortedActIds;
                this._topoSortOrdinals = topoSortOrdinals;
            }

            /// <summary>
            /// String representation of ScheduleStructureInfo object.
            /// </summary>
            public override string ToString()
            {
                // Prints all five fields with the F# %+A pattern.
                return PrintFormatToString<FSharpFunc<ScheduleStructureInfo, string>>(new PrintfFormat<FSharpFunc<ScheduleStructureInfo, string>, Unit, string, string, ScheduleStructureInfo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Calculate hashcode of a ScheduleStructureInfo object.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this == (null))
                {
                    return 0;
                }
                else
                {
                    int num = 0;
                    // Mixes all five fields, last field first, ending with the id.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypedIndexArray<int>>(comp, this._topoSortOrdinals) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, this._topoSortedActIds) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._visual.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._firstProject + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this._id + ((num << 6) + (num >> 2)));
                    return num;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    ScheduleStructureInfo other = obj as ScheduleStructureInfo;
                    bool result;
                    if (other != null)
                    {
                        // The cheap int checks come first and short-circuit the option and array
                        // comparisons.
                        if (this._id == other._id)
                        {
                            if (this._firstProject == other._firstProject)
                            {
                                FSharpValueOption<VisualStructure> thisVisual = this._visual;
                                FSharpValueOption<VisualStructure> otherVisual = other._visual;
                                if (thisVisual.Equals(otherVisual, comp))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, this._topoSortedActIds, other._topoSortedActIds))
                                    {
                                        result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<int>>(comp, this._topoSortOrdinals, other._topoSortOrdinals);
                                        return result;
                                    }
                                }
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            public bool Equals(ScheduleStructureInfo obj)
            {
                if (this == (null))
                {
                    return obj == (null);
                }
                else
                {
                    bool result;
                    if (obj != (null))
                    {
                        if (this._id == obj._id)
                        {
                            if (this._firstProject == obj._firstProject)
                            {
                                // F# equivalence-relation equality over the option, the array and
                                // the typed index array, in that order.
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<VisualStructure>>(this._visual, obj._visual))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(this._topoSortedActIds, obj._topoSortedActIds))
                                    {
                                        result = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<int>>(this._topoSortOrdinals, obj._topoSortOrdinals);
                                        return result;
                                    }
                                }
                            }
                        }
                        result = false;
                    }
                    else
                    {
                        result = false;
                    }
                    return result;
                }
            }

            public sealed override bool Equals(object obj)
            {
                ScheduleStructureInfo other = obj as ScheduleStructureInfo;
                bool result;
                if (other != null)
                {
                    result = this.Equals(other);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Maps a fragnet to all its relationship ids through IterateAllRelationships; one shared
        /// stateless Instance.
        /// </summary>
        [Serializable]
        internal sealed class FragnetRelationshipsSelector : FSharpFunc<Fragnet, IEnumerable<int>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FragnetRelationshipsSelector()
            {
            }

            public override IEnumerable<int> Invoke(Fragnet fragnet)
            {
                return fragnet.IterateAllRelationships();
            }

            internal static readonly FragnetRelationshipsSelector Instance = new FragnetRelationshipsSelector();
        }

        /// <summary>
        /// Two-argument F# function that builds a StructureChangeBatch from a batch id and a list
        /// of change ids, looking each id up in structureChangeLookup.
        /// </summary>
        [Serializable]
        internal sealed class BatchBuilder : OptimizedClosures.FSharpFunc<int, List<int>, StructureChangeBatch>
        {
            /// <summary>
            /// Maps change ids to changes; the same dictionary serves every Invoke and is read, not
            /// modified.
            /// </summary>
            public Dictionary<int, StructureChange> structureChangeLookup;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BatchBuilder(Dictionary<int, StructureChange> structureChangeLookup)
            {
                this.structureChangeLookup = structureChangeLookup;
            }

            /// <summary>
            /// Sorts the listed changes into four lists by case, keeping the order of memberIds
            /// within each list, then copies them into arrays for a batch whose id is idx. A change
            /// id missing from the dictionary makes the indexer throw KeyNotFoundException, and an
            /// id listed twice lands in the batch twice. Example: memberIds [4, 9], where 4 is
            /// SingleRelationshipAdded 17 and 9 is FragnetRemoved f, gives addedSingleRelationships
            /// [17] and removedFragnets [f], with the other two arrays empty.
            /// </summary>
            public override StructureChangeBatch Invoke(int idx, List<int> memberIds)
            {
                List<Fragnet> addedFragnets = new List<Fragnet>();
                List<Fragnet> removedFragnets = new List<Fragnet>();
                List<int> addedRelationships = new List<int>();
                List<int> removedRelationships = new List<int>();
                foreach (int key in memberIds)
                {
                    StructureChange discreteStructureChange = this.structureChangeLookup[key];
                    // Each case ends with continue, which moves on to the next id; only a tag
                    // outside 0–3 falls through to the lines after the switch.
                    switch (discreteStructureChange.Tag)
                    {
                        case 0:
                            {
                                StructureChange.FragnetAdded fragnetAdded = (StructureChange.FragnetAdded)discreteStructureChange;
                                addedFragnets.Add(fragnetAdded.item);
                                continue;
                            }
                        case 1:
                            {
                                StructureChange.FragnetRemoved fragnetRemoved = (StructureChange.FragnetRemoved)discreteStructureChange;
                                removedFragnets.Add(fragnetRemoved.item);
                                continue;
                            }
                        case 2:
                            {
                                StructureChange.SingleRelationshipAdded relationshipAdded = (StructureChange.SingleRelationshipAdded)discreteStructureChange;
                                addedRelationships.Add(relationshipAdded.item);
                                continue;
                            }
                        case 3:
                            {
                                StructureChange.SingleRelationshipRemoved relationshipRemoved = (StructureChange.SingleRelationshipRemoved)discreteStructureChange;
                                removedRelationships.Add(relationshipRemoved.item);
                                continue;
                            }
                    }
                    // Reached only for a tag outside 0–3; such a change is cast to FragnetAdded
                    // and counted as an added fragnet.
                    StructureChange.FragnetAdded defaultCase = (StructureChange.FragnetAdded)discreteStructureChange;
                    addedFragnets.Add(defaultCase.item);
                }
                // Empty lists become empty arrays, never null, so the batch's iterators and the
                // min-float functions can enumerate every array.
                return new StructureChangeBatch(idx, addedFragnets.ToArray(), removedFragnets.ToArray(), addedRelationships.ToArray(), removedRelationships.ToArray());
            }
        }

    }
}
