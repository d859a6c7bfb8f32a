/*
 * Checks that the shared F# records and unions compare structurally when used from C#, including
 * records with array fields and the ordering of union cases and text fragments. It also exercises
 * the helpers that turn a date and time, or a revision key, into display text.
 */
using System;
using Da.Shared;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.DaShared
{
    using Helpers = global::Da.Shared.Helpers; // Da.Helpers would win inside namespace Da

    public class DaSharedTests
    {
        [Fact]
        public void RecordsWithArrayFieldsCompareElementByElement()
        {
            // Change detection (Msg equality, binding getters) relies on F# structural equality of these payloads.
            var page = new AnnotationPage(new[] { 3, 5 });
            // Separate but equal arrays still make the records equal, so equality compares array
            // elements rather than references.
            Assert.True(LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(page, new AnnotationPage(new[] { 3, 5 })));
            // Equal payloads also hash alike, which hashed lookups of them require.
            Assert.Equal(page.GetHashCode(), new AnnotationPage(new[] { 3, 5 }).GetHashCode());
            // A single differing element, 5 against 6, makes the pages unequal.
            Assert.False(page.Equals(new AnnotationPage(new[] { 3, 6 })));
            var fragments = new[] { new TextFragment("Mon, ", TextFragmentEmphasis.Subdued) };
            // Two empty interval arrays compare equal through the structural overload.
            Assert.True(new CurCumChartData(new CurCumIntervalValues[0]).Equals((object)new CurCumChartData(new CurCumIntervalValues[0]), LanguagePrimitives.GenericEqualityComparer));
            // The second value gets a cloned fragment array, so equality has to come from the
            // elements rather than from both values sharing one array.
            Assert.True(new CurCumIntervalValues(fragments, 1, 0, 10, 0, 5, null, 5, new CurDeltaBreakdown(1, 2), new CurDeltaBreakdown(3, 4), 5, null, false)
                .Equals(new CurCumIntervalValues((TextFragment[])fragments.Clone(), 1, 0, 10, 0, 5, null, 5, new CurDeltaBreakdown(1, 2), new CurDeltaBreakdown(3, 4), 5, null, false)));
        }

        [Fact]
        public void UnionCasesCompareByTagThenByTheirFields()
        {
            Assert.Equal(RevisionKey.NewShort("Start"), RevisionKey.NewShort("Start"));
            Assert.NotEqual(RevisionKey.NewShort("Start"), RevisionKey.NewShort("Finish"));
            // Same string in different cases: the union tag alone makes them unequal.
            Assert.NotEqual(RevisionKey.NewShort("Start"), RevisionKey.NewName("Start"));
            // A case without fields is one shared instance, so reference identity holds.
            Assert.Same(TimelinePartitionScheme.Weekly, TimelinePartitionScheme.Weekly);
            // TimelineNodeDescription sorts fragments with Comparer<TextFragment>.Default: text first, then emphasis.
            Assert.True(new TextFragment("a", TextFragmentEmphasis.Emphasized).CompareTo(new TextFragment("b", TextFragmentEmphasis.Plain)) < 0);
            // With equal text the emphasis decides, and Plain sorts before Emphasized.
            Assert.True(new TextFragment("a", TextFragmentEmphasis.Plain).CompareTo(new TextFragment("a", TextFragmentEmphasis.Emphasized)) < 0);
        }

        [Fact]
        public void NiceDateTimeShowsTheTimeOnlyWhenNotMidnight()
        {
            var midnight = new DateTime(2024, 3, 4);
            // At midnight no time fragment is added, which leaves two parts with the second one
            // emphasized.
            Assert.Equal(2, Helpers.getNiceDateTimeFragments(midnight).Length);
            Assert.Equal(TextFragmentEmphasis.Emphasized, Helpers.getNiceDateTimeFragments(midnight)[1].emphasis);
            var evening = midnight.AddHours(17.5);
            // At 17.5 hours past midnight the string is the weekday, month/day and 12-hour time,
            // built here from the same format strings in the current culture.
            Assert.Equal(evening.ToString("ddd, ") + evening.ToString("M/d") + " " + evening.ToString("h:mm tt"), Helpers.getNiceDateTimeString(evening));
            // A short revision key is labelled with its string unchanged.
            Assert.Equal("Start", Helpers.getRevisionKeyLabel(RevisionKey.NewShort("Start")));
        }
    }
}
