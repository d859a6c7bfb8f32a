/*
 * Checks the structural equality and ordering that the F# event, batch and network types expose to
 * C#, plus two network queries that filter relationships by an existence mask. Small factories
 * build lag events and annotated lag wrappers with fixed relationship and predecessor fields, so
 * each comparison varies only the arguments under test. A hand-built three-activity network serves
 * both the equality tests and the relationship queries.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Primavera;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.Core
{
    public class TypesEventsTests
    {
        /// <summary>
        /// Fixes relId 4, predId 1 and beforeLag 0, so two results differ only in successor and
        /// after-lag; the constructor takes relId, predId, succId, beforeLag, afterLag in that
        /// order, as the sort test reads them back.
        /// </summary>
        static LagChangedEvent Lag(int succId, int afterLag) => new LagChangedEvent(4, 1, succId, 0, afterLag);

        /// <summary>
        /// Wraps the lag in the annotated-lag case; FloatChange takes the after-float and then the
        /// before-float, and the first test shows that comparison follows that field order.
        /// </summary>
        static AnnotatedSyntheticEvent AnnotatedLag(int afterFloat, int beforeFloat, LagChangedEvent lag) =>
            AnnotatedSyntheticEvent.NewAnnotatedLagChanged(new FloatChange<int, int, LagChangedEvent>(afterFloat, beforeFloat, lag));

        [Fact]
        public void AnnotatedEventsCompareByTheirRecordFieldsInNameOrder()
        {
            // afterFloat before beforeFloat before event (F# anonymous records order fields by name)
            Assert.True(AnnotatedLag(1, 9, Lag(2, 60)).CompareTo(AnnotatedLag(2, 0, Lag(2, 60))) < 0);
            // With both floats equal the event decides: successor 2 < 3 wins even though after-lag
            // 60 > 0.
            Assert.True(AnnotatedLag(1, 9, Lag(2, 60)).CompareTo(AnnotatedLag(1, 9, Lag(3, 0))) < 0);
            Assert.Equal(AnnotatedLag(1, 9, Lag(2, 60)), AnnotatedLag(1, 9, Lag(2, 60)));
            Assert.Equal(AnnotatedLag(1, 9, Lag(2, 60)).GetHashCode(), AnnotatedLag(1, 9, Lag(2, 60)).GetHashCode());
            // Only the after-lag differs, 60 against 30, and that alone breaks equality.
            Assert.NotEqual(AnnotatedLag(1, 9, Lag(2, 60)), AnnotatedLag(1, 9, Lag(2, 30)));
        }

        [Fact]
        public void LagChangedEventsCompareFieldByFieldAfterTheRelationship()
        {
            var events = new List<LagChangedEvent> {
                new LagChangedEvent(4, 1, 2, 0, 60), new LagChangedEvent(4, 1, 2, 0, 30), new LagChangedEvent(4, 1, 2, 10, 0),
                new LagChangedEvent(4, 0, 9, 0, 0), new LagChangedEvent(3, 9, 9, 9, 9) };
            // The default comparer orders by relId first, so (3,9,9,9,9) leads despite its larger
            // later fields; within relId 4, predId 0 precedes 1, and with equal succId and
            // beforeLag 0 the after-lag 30 precedes 60, while beforeLag 10 sorts last although its
            // after-lag is 0.
            events.Sort();
            Assert.Equal(new[] { (3, 9, 9, 9, 9), (4, 0, 9, 0, 0), (4, 1, 2, 0, 30), (4, 1, 2, 0, 60), (4, 1, 2, 10, 0) },
                events.ConvertAll(e => (e.relId, e.predId, e.succId, e.beforeLag, e.afterLag)));
        }

        [Fact]
        public void SyntheticBatchesCompareByIdInstantDefaultThenEvents()
        {
            // Gives single-event arrays that differ only by after-lag, so the last comparisons
            // isolate the events field.
            SyntheticEvent[] events(int afterLag) => new[] { SyntheticEvent.NewLagChanged(Lag(2, afterLag)) };
            // Id 1 < 2 decides although the instant 50 > 0 and the flag true > false.
            Assert.True(new SyntheticBatch(1, 50, true, events(0)).CompareTo(new SyntheticBatch(2, 0, false, events(0))) < 0);
            // With equal ids the instant decides, 50 > 40.
            Assert.True(new SyntheticBatch(1, 50, false, events(0)).CompareTo(new SyntheticBatch(1, 40, false, events(0))) > 0);
            // With equal id and instant the flag decides, false < true, before the events are
            // looked at, even though after-lag 9 > 0.
            Assert.True(new SyntheticBatch(1, 50, false, events(9)).CompareTo(new SyntheticBatch(1, 50, true, events(0))) < 0);
            // Only the events differ, after-lag 9 > 0, so this batch compares greater.
            Assert.True(new SyntheticBatch(1, 50, false, events(9)).CompareTo(new SyntheticBatch(1, 50, false, events(0))) > 0);
            // The non-generic structural overload with F#'s generic comparer also reports zero for
            // equal batches built separately.
            Assert.Equal(0, new SyntheticBatch(1, 50, false, events(9)).CompareTo((object)new SyntheticBatch(1, 50, false, events(9)), LanguagePrimitives.GenericComparer));
        }

        // activities 0, 1, 2; rels 0: 0->1, 1: 0->2, 2: 2->1
        static Types.UnifiedNetwork Network(params string[] names)
        {
            // The same three relationships are passed in id order and, as the next argument, in
            // the order 0, 2, 1. Read as (start, count), the first handle set gives activity 1 (0,
            // 2), the first two entries of that reordering: relationships 0 and 2, which end at
            // it. The second handle set gives activity 0 (0, 2), relationships 0 and 1 in id
            // order, which start at it. Only the name array varies between calls.
            var r = new[] { new Types.UnifiedRel(0, 0, 1, RelationshipType.FinishStart), new Types.UnifiedRel(1, 0, 2, RelationshipType.FinishStart), new Types.UnifiedRel(2, 2, 1, RelationshipType.StartStart) };
            return new Types.UnifiedNetwork(3, 3, new TypedIndexArray<Types.UnifiedRel>(r), new TypedIndexArray<Types.UnifiedRel>(new[] { r[0], r[2], r[1] }), r,
                new TypedIndexArray<int>(new[] { 0, 1, 2 }),
                new TypedIndexArray<Types.RelsHandle>(new[] { new Types.RelsHandle(0, 0), new Types.RelsHandle(0, 2), new Types.RelsHandle(2, 1) }),
                new TypedIndexArray<Types.RelsHandle>(new[] { new Types.RelsHandle(0, 2), new Types.RelsHandle(2, 0), new Types.RelsHandle(2, 1) }),
                new TypedIndexArray<string>(new[] { "A", "B", "C" }), null, new TypedIndexArray<string>(names), new TypedIndexArray<int>(new[] { 0, 1, 2 }));
        }

        [Fact]
        public void NetworksAreEqualOnlyWhenEveryFieldIs()
        {
            Assert.True(Network("a", "b", "c").Equals(Network("a", "b", "c")));
            // Only the last name differs, yet the networks are unequal, so equality covers the
            // name array element by element.
            Assert.False(Network("a", "b", "c").Equals(Network("a", "b", "x")));
            // The structural overload with F#'s generic equality comparer gives the same answers
            // as Equals.
            Assert.True(Network("a", "b", "c").Equals((object)Network("a", "b", "c"), LanguagePrimitives.GenericEqualityComparer));
            Assert.False(Network("a", "b", "c").Equals((object)Network("a", "b", "x"), LanguagePrimitives.GenericEqualityComparer));
        }

        [Fact]
        public void ExistingRelationshipsAreTheOnesMarkedExisting()
        {
            var network = Network("a", "b", "c");
            // Relationship 1 (0 -> 2) is marked absent; relationships 0 and 2 exist.
            var relExists = new TypedIndexArray<bool>(new[] { true, false, true });
            // Pre-filled with a dummy relationship of id 7; the assertion that follows expects
            // only id 0, so the call must empty the list before filling it.
            var succs = new List<Types.UnifiedRel> { new Types.UnifiedRel(7, 7, 7, RelationshipType.FinishStart) };
            Helpers.GlobalNetwork.getExistingSuccessors(network, relExists, 0, succs);
            // Activity 0 leads through relationships 0 and 1; relationship 1 is absent, which
            // leaves only 0.
            Assert.Equal(new[] { 0 }, succs.ConvertAll(rel => rel.id));
            // Activity 1 is reached by relationships 0 and 2, and both exist.
            Assert.Equal(2, Helpers.GlobalNetwork.getNumExistingPredecessors(network, relExists, 1));
            // Activity 2's only incoming relationship is 1, which is absent, so the count is zero.
            Assert.Equal(0, Helpers.GlobalNetwork.getNumExistingPredecessors(network, relExists, 2));
        }
    }
}
