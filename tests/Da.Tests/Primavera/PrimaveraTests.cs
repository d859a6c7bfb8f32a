using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Primavera;
using Primavera.Scheduling;
using UtilFs.Collections;
using Xunit;
using static Primavera.Scheduling.Engine;

namespace Da.Tests.PrimaveraLibrary
{
    public class PrimaveraTests
    {
        /// <summary>
        /// CallerFilePath makes the path relative to this source file, not the working directory,
        /// so the Data folder is found wherever the tests run. The source tree must still be
        /// present at run time.
        /// </summary>
        static string DataFile(string name, [CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "..", "Data", name);

        /// <summary>
        /// Every parse in this class shares these options, so the broken-calendar test reads
        /// calendars the same way as the date comparison.
        /// </summary>
        static readonly XerParser.Options Options = new XerParser.Options(true, true, XerParser.CalendarMode.FullCalendarData);

        /// <summary>
        /// Single fails if the id is missing or appears twice, so a change to the sample file fails
        /// here rather than later.
        /// </summary>
        static ProjectInfo Project(string xerPath, int projectId) => XerParser.ParseProjectInfos(xerPath).ResultValue.Single(p => p.ProjectId == projectId);

        static Schedule Demo() => XerParser.ParseSchedule(CancellationToken.None, Options, Project(DataFile("primavera-sample.xer"), 4711)).ResultValue.Schedule;

        /// <summary>
        /// Returns -1 for an unknown code. The index is the activity's position in every
        /// per-activity array used below.
        /// </summary>
        static int Id(Schedule schedule, string code) => System.Array.FindIndex(schedule.Activities.rawArrayUnsafe, a => a.Code == code);

        // primavera-sample.xer, project DEMO, worked out by hand as P6 stores it. Calendar "Standard 5 Day": Mon-Fri 08-12 and
        // 13-17 (8 h = 480 working minutes a day), holiday Wed 2024-01-17 (serial 45308). Data date Mon 2024-01-08 08:00.
        //   A1000 Mobilise     completed 01-02 08:00 .. 01-03 17:00 (actuals)
        //   A1010 Excavation   started 01-04 08:00, 16 h left; FS from A1000 (done): remaining 01-08 08:00 .. 01-09 17:00
        //   A1020 Foundations  24 h, FS A1010: next working minute after 01-09 17:00 = 01-10 08:00 .. 01-12 17:00
        //   A1030 Formwork     16 h, SS A1020 +8 h: 01-10 08:00 + 8 h = 01-10 17:00 -> 01-11 08:00 .. 01-12 17:00
        //   A1040 Rebar        8 h, FF A1030 +8 h: finish >= 01-12 17:00 + 8 h = Mon 01-15 17:00 -> 01-15 08:00 .. 01-15 17:00
        //   A1050 Pour slab    16 h, FS A1040: 01-16 08:00, Tue + (Wed holiday) Thu -> 01-18 17:00
        //   A1060 Ready f.pour start milestone, FS A1040: 01-15 17:00 -> start of the next working period 01-16 08:00
        //   A1070 Inspection   finish milestone, SF A1020 +16 h: 01-10 08:00 + 16 h = 01-11 17:00
        //   A1080 Cure         8 h, FS A1050 (01-19 08:00) but Start On or After 01-22 08:00: 01-22 08:00 .. 01-22 17:00
        //   A1090 Handover     finish milestone, FS A1080: 01-22 17:00
        //   A1100 Supervision  level of effort, SS A1010, FF A1090 (not compared, as in checkCalculatedDates)
        // Project OTHER: X1000 24 h from the data date, 01-08 08:00 .. 01-10 17:00 (its predecessor is in DEMO: external).
        [Fact]
        public void CalculatedDatesMatchTheDatesP6StoredInTheXer()
        {
            // the comparison Program.checkCalculatedDates makes
            int compared = 0;
            // All projects in the file are read, so OTHER's X1000 is compared as well as DEMO.
            foreach (var projectInfo in XerParser.ParseProjectInfos(DataFile("primavera-sample.xer")).ResultValue)
            {
                var output = XerParser.ParseSchedule(CancellationToken.None, Options, projectInfo).ResultValue;
                var dates = CalculationScheduleModule.Create(output.Schedule).ResultValue.Calculate();
                for (int i = 0; i < output.Schedule.Activities.rawArrayUnsafe.Length; i++)
                {
                    var activity = output.Schedule.Activities.rawArrayUnsafe[i];
                    // Skipped to match checkCalculatedDates. These activities are not counted in
                    // compared.
                    if (activity.ActivityType == ActivityType.LevelOfEffort || activity.ActivityType == ActivityType.WbsSummary) continue;
                    var stored = output.Schedule.ActivityCalculatedFields.rawArrayUnsafe[i];
                    // A missing stored date becomes DateTime.MinValue, so it only passes if the
                    // calculation also yields MinValue. The message carries the calculated value.
                    Assert.True(global::UtilFs.ValueOption.getOrElse(DateTime.MinValue, stored.Start) == dates.StartDates.rawArrayUnsafe[i], activity.Code + " start " + dates.StartDates.rawArrayUnsafe[i]);
                    Assert.True(global::UtilFs.ValueOption.getOrElse(DateTime.MinValue, stored.Finish) == dates.FinishDates.rawArrayUnsafe[i], activity.Code + " finish " + dates.FinishDates.rawArrayUnsafe[i]);
                    compared++;
                }
                // Only OTHER (4712) has an external link: X1000's predecessor is in DEMO, which is
                // parsed separately.
                Assert.Equal(projectInfo.ProjectId == 4712 ? 1 : 0, output.AdvancedFeatureStats.NumExternalRelationships);
            }
            // 11 = A1000..A1090 (10) + X1000. A1100 is not counted.
            Assert.Equal(11, compared);
        }

        [Fact]
        public void MissingFileIsFileNotFound()
        {
            var path = DataFile("no-such-file.xer");
            // A missing file comes back as an error value, not an exception.
            Assert.IsType<XerParser.ParseProjectInfosError.FileNotFound>(XerParser.ParseProjectInfos(path).ErrorValue);
            // The project info is built by hand because the file cannot be read, so ParseSchedule
            // has to detect the missing file on its own.
            var info = new ProjectInfo(-1, path, 1, "X", new DateTime(2024, 1, 8), DateTime.MinValue, FSharpValueOption<DateTime>.ValueNone,
                FSharpValueOption<DateTime>.ValueNone, FSharpValueOption<int>.ValueNone, CriticalPathType.NewTotalFloatMinutesAtMost(0));
            Assert.IsType<XerParser.ParseScheduleError.FileNotFound>(XerParser.ParseSchedule(CancellationToken.None, Options, info).ErrorValue);
        }

        [Fact]
        public void BrokenCalendarDataIsBadCalendarDataNamingTheCalendar()
        {
            // A unique temp name keeps parallel runs apart. The finally block removes the file
            // even if an assert fails.
            var path = Path.Combine(Path.GetTempPath(), "primavera-bad-calendar-" + Guid.NewGuid() + ".xer");
            // Removing the closing bracket of the holiday entry corrupts only the calendar data.
            // If the sample no longer contains this text, Replace changes nothing and the test
            // fails.
            File.WriteAllText(path, File.ReadAllText(DataFile("primavera-sample.xer")).Replace("(d|45308)", "(d|45308"));
            try
            {
                // ParseProjectInfos must still succeed on the broken file; the calendar error only
                // appears in ParseSchedule.
                var error = XerParser.ParseSchedule(CancellationToken.None, Options, Project(path, 4711)).ErrorValue;
                Assert.Equal("Standard 5 Day", Assert.IsType<XerParser.ParseScheduleError.BadCalendarData>(error).calendarName);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void CycleIsFound()
        {
            var schedule = Demo();
            // The sample has no cycle, so any cycle found below comes only from the added link.
            Assert.True(EngineHelpers.DetectCycle(schedule).IsNone);
            // Handover -> Excavation closes A1010 -> A1020 -> A1030 -> A1040 -> A1050 -> A1080 -> A1090 -> A1010
            var cyclic = schedule with
            {
                Relationships = new TypedIndexArray<Relationship>(schedule.Relationships.rawArrayUnsafe
                    .Append(new Relationship(Id(schedule, "A1090"), Id(schedule, "A1010"), RelationshipType.FinishStart, 0)).ToArray())
            };
            // The with expression builds a new record, so schedule keeps its original
            // relationships.
            var cycle = EngineHelpers.DetectCycle(cyclic);
            Assert.True(cycle.IsSome);
            // The cycle is listed in successor order starting at A1010, without repeating it at
            // the end. A1060, A1070 and A1100 are not on it.
            Assert.Equal(new[] { "A1010", "A1020", "A1030", "A1040", "A1050", "A1080", "A1090" }, cycle.Item.Select(a => a.Code).ToArray());
            // A cyclic network is rejected before any calculation can run.
            Assert.True(CalculationScheduleModule.Create(cyclic).IsError);
        }

        [Fact]
        public void BackwardPassGivesTotalFloatToTheProjectFinishOrToATargetActivity()
        {
            var schedule = Demo();
            var calculation = CalculationScheduleModule.Create(schedule).ResultValue;
            // Both schedule calls below share these buffers, so each block of asserts reads the
            // results of the call just before it.
            var inputs = calculation.Inputs; var outputs = calculation.Outputs;
            // Finish total float in working minutes; 480 is one 8 h day.
            int Float(string code) => outputs.backwardPass.actFinishTotalFloats.rawArrayUnsafe[Id(schedule, code)];

            Engine.schedule(BackwardPassTarget.ProjectFinish, inputs, outputs.buffers, outputs.forwardPass, outputs.backwardPass);
            // projectFinish counts minutes from BaseDate. 01-22 17:00 is Handover's finish.
            Assert.Equal(new DateTime(2024, 1, 22, 17, 0, 0), calculation.BaseDate.AddMinutes(outputs.forwardPass.projectFinish));
            // Cure cannot start before 01-22, so the chain before it may slip until Fri 01-19: one working day
            Assert.Equal(0, Float("A1080"));
            Assert.Equal(480, Float("A1050"));
            Assert.Equal(480, Float("A1010"));
            Assert.Equal(int.MaxValue, outputs.backwardPass.actStartTotalFloats.rawArrayUnsafe[Id(schedule, "A1010")]); // started
            // Inspection (01-11 17:00) to the project finish: Fri 12, Mon 15, Tue 16, Thu 18, Fri 19, Mon 22
            Assert.Equal(6 * 480, Float("A1070"));

            // to Inspection: its SF driver Foundations and Foundations' driver Excavation become critical; Formwork drives nothing
            Engine.schedule(BackwardPassTarget.NewActivity(Id(schedule, "A1070")), inputs, outputs.buffers, outputs.forwardPass, outputs.backwardPass);
            // The target's own finish sets the required date, so its float is zero.
            Assert.Equal(0, Float("A1070"));
            Assert.Equal(0, Float("A1020"));
            Assert.Equal(0, Float("A1010"));
            // int.MaxValue marks an activity with no float against the chosen target.
            Assert.Equal(int.MaxValue, Float("A1030"));
        }

        [Fact]
        public void OutOfSequenceProgressKeepsItsLogicAndStartToStartLagCountsTheWorkDone()
        {
            var schedule = Demo();
            var calculation = CalculationScheduleModule.Create(schedule).ResultValue;
            var inputs = calculation.Inputs; var outputs = calculation.Outputs;
            int foundations = Id(schedule, "A1020"), formwork = Id(schedule, "A1030");
            DateTime At(int minute) => calculation.BaseDate.AddMinutes(minute);
            // Foundations started Fri 01-05 08:00 although Excavation (its FS predecessor) is still running
            inputs.activities.rawArrayUnsafe[foundations].actualStart = (int)(new DateTime(2024, 1, 5, 8, 0, 0) - calculation.BaseDate).TotalMinutes;
            // Shifting off the low three bits gives Formwork's offset into
            // predecessorRelationships. Its only predecessor there is the SS link from A1020.
            var ss = inputs.predecessorRelationships.rawArrayUnsafe[inputs.activities.rawArrayUnsafe[formwork].predsOffset_activityType >> 3];

            Engine.forwardPass(false, inputs, outputs.buffers, outputs.forwardPass, Impulse.None, ImpulseDataModule.empty);
            // retained logic: the rest of Foundations waits for Excavation (01-09 17:00)
            Assert.Equal(new DateTime(2024, 1, 10, 8, 0, 0), At(outputs.forwardPass.actRemStarts.rawArrayUnsafe[foundations]));
            // the 8 h SS lag ran on Fri 01-05: nothing is left, Formwork can start at the data date
            Assert.Equal(0, Engine.computeRemainingLag(inputs, inputs.activities.rawArrayUnsafe[formwork], ss));
            Assert.Equal(new DateTime(2024, 1, 8, 8, 0, 0), At(outputs.forwardPass.actRemStarts.rawArrayUnsafe[formwork]));

            // SDA mode: started activities are no longer held back by their predecessors
            inputs.currentForwardPassMode = ForwardPassMode.SDA;
            Engine.forwardPass(false, inputs, outputs.buffers, outputs.forwardPass, Impulse.None, ImpulseDataModule.empty);
            // Foundations' remaining work now starts at the data date instead of waiting until
            // 01-10 08:00.
            Assert.Equal(new DateTime(2024, 1, 8, 8, 0, 0), At(outputs.forwardPass.actRemStarts.rawArrayUnsafe[foundations]));
        }
    }
}
