using System;
using System.Collections.Generic;

namespace Primavera.Scheduling
{
    public static class Calendars
    {
        /// Minutes from calendar.BaseDate to dateTime (rounded down).
        public static int dateTimeToMin(ProcessedCalendar calendar, DateTime dateTime) =>
            (int)Math.Floor((double)(dateTime - calendar.BaseDate).Ticks / TimeSpan.TicksPerMinute);

        /// A calendar laid out on the minute timeline of BaseDate (minute 0 = BaseDate): its working intervals
        /// from ten years before to forty years after the base date, merged across midnight.
        public sealed class ProcessedCalendar
        {
            const int DaysBefore = 3653, DaysAfter = 14610;
            readonly int[] starts, finishes, workedBefore; // workedBefore[i]: working minutes in the intervals before i

            public Calendar SourceCalendar { get; }
            public DateTime BaseDate { get; }

            public ProcessedCalendar(Calendar sourceCalendar, DateTime baseDate)
            {
                SourceCalendar = sourceCalendar;
                BaseDate = baseDate;
                var exceptions = new Dictionary<DateTime, WorkShift[]>();
                foreach (var e in sourceCalendar.Exceptions) exceptions[e.Date.Date] = e.Shifts;
                var s = new List<int>(); var f = new List<int>();
                int offset = (int)baseDate.TimeOfDay.TotalMinutes;
                for (int day = -DaysBefore; day < DaysAfter; day++)
                {
                    var date = baseDate.Date.AddDays(day);
                    if (!exceptions.TryGetValue(date, out var shifts)) shifts = sourceCalendar.StandardShifts[(int)date.DayOfWeek];
                    foreach (var shift in shifts)
                    {
                        int a = day * 1440 - offset + shift.StartMinute, b = day * 1440 - offset + shift.FinishMinute;
                        if (b <= a) continue;
                        if (f.Count > 0 && f[f.Count - 1] >= a) f[f.Count - 1] = Math.Max(f[f.Count - 1], b);
                        else { s.Add(a); f.Add(b); }
                    }
                }
                starts = s.ToArray(); finishes = f.ToArray(); workedBefore = new int[starts.Length + 1];
                for (int i = 0; i < starts.Length; i++) workedBefore[i + 1] = workedBefore[i] + finishes[i] - starts[i];
            }

            /// (start, finish) of every working interval, in minutes.
            public (int Start, int Finish)[] WorkingIntervals
            {
                get { var r = new (int, int)[starts.Length]; for (int i = 0; i < r.Length; i++) r[i] = (starts[i], finishes[i]); return r; }
            }

            // the last interval starting at or before t (-1 if none)
            int IntervalAtOrBefore(int t)
            {
                int i = Array.BinarySearch(starts, t);
                return i >= 0 ? i : ~i - 1;
            }

            // working minutes before t (counted from the first interval)
            int Worked(int t)
            {
                int i = IntervalAtOrBefore(t);
                return i < 0 ? 0 : workedBefore[i] + Math.Min(t, finishes[i]) - starts[i];
            }

            // the minute by which exactly `worked` working minutes have elapsed; atStart picks the start of the next
            // interval (rather than the end of the previous one) when `worked` falls on a boundary
            int MinuteAtWorked(int worked, bool atStart)
            {
                int n = starts.Length;
                if (worked <= 0) return starts[0] + worked;
                if (worked >= workedBefore[n]) return finishes[n - 1] + worked - workedBefore[n];
                int i = Array.BinarySearch(workedBefore, 0, n + 1, worked);
                if (i < 0) i = ~i - 1; else if (!atStart) i--;
                return starts[i] + worked - workedBefore[i];
            }

            /// Working minutes in [fromMinute, toMinute); 0 when toMinute <= fromMinute.
            public int GetWorkingMinutesBetween(int fromMinute, int toMinute) => toMinute <= fromMinute ? 0 : Worked(toMinute) - Worked(fromMinute);

            /// Working minutes in [fromMinute, toMinute), negative when toMinute < fromMinute.
            public int GetWorkingMinutesBetweenUnsafe(int fromMinute, int toMinute) => Worked(toMinute) - Worked(fromMinute);

            /// Real minutes from minute to the start of the next non-working period; 0 when minute is not working.
            public int GetRealTimeDistanceToNextNonworkingPeriodUnsafe(int minute)
            {
                int i = IntervalAtOrBefore(minute);
                return i >= 0 && minute < finishes[i] ? finishes[i] - minute : 0;
            }

            /// Adds (or, when negative, subtracts) working minutes. Adding ends at the end of the last working minute used;
            /// subtracting ends at the start of the first one. Adding 0 returns minute unchanged.
            public int AddWorkingMinutes(int minute, int workingMinutes) =>
                workingMinutes == 0 ? minute
                : starts.Length == 0 ? minute + workingMinutes // no working time at all: count real time
                : MinuteAtWorked(Worked(minute) + workingMinutes, workingMinutes < 0);

            /// The first working minute at or after minute.
            public int NextWorkingMinute(int minute)
            {
                int i = IntervalAtOrBefore(minute);
                if (i >= 0 && minute < finishes[i]) return minute;
                return i + 1 < starts.Length ? starts[i + 1] : minute;
            }

            /// The latest end of a working minute at or before minute (minute itself when the minute before it is working).
            public int PreviousWorkingMinuteEnd(int minute)
            {
                int i = IntervalAtOrBefore(minute - 1);
                return i < 0 ? minute : Math.Min(minute, finishes[i]);
            }
        }
    }
}
