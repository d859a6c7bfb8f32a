/*
 * Reads XER text files into Schedule values. ReadTables scans a file once and keeps only the named
 * tables, each as rows of tab-split text. ParseProjectInfos turns the PROJECT rows into
 * ProjectInfo values. ParseSchedule rereads the file that a ProjectInfo names and passes the
 * tables to ReadSchedule, which matches each table's rows to the project by proj_id text.
 * Calendars come from their nested clndr_data text through ClndrNode, and constraints are merged
 * from a primary and a secondary column. Every failure except cancellation is returned as an error
 * value instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Primavera
{
    /// Reads P6 XER files: tab-separated text of tables (%T name, %F field names, %R rows, %E end).
    public static class XerParser
    {
        /// FullCalendarData: the standard week and the dated exceptions; StandardWeekOnly: the exceptions are dropped.
        public sealed class CalendarMode : IEquatable<CalendarMode>, IStructuralEquatable
        {
            /// <summary>
            /// The constructor is private, so the two static instances are the only values;
            /// equality and hashing therefore compare Tag alone.
            /// </summary>
            CalendarMode(int tag) { Tag = tag; }
            public int Tag { get; }
            public static CalendarMode FullCalendarData { get; } = new CalendarMode(0);
            public static CalendarMode StandardWeekOnly { get; } = new CalendarMode(1);
            public bool IsFullCalendarData => Tag == 0;
            public bool IsStandardWeekOnly => Tag == 1;
            public bool Equals(CalendarMode other) => other is not null && Tag == other.Tag;
            public override bool Equals(object other) => Equals(other as CalendarMode);
            public bool Equals(object other, IEqualityComparer comparer) => Equals(other as CalendarMode);
            public override int GetHashCode() => Tag;
            public int GetHashCode(IEqualityComparer comparer) => Tag;
        }

        /// ReadCalculatedFields: fill Schedule.ActivityCalculatedFields from the TASK rows (else all none).
        /// Strict: an unknown task_type, pred_type or cstr_type is an error (else task dependent / FS / no constraint).
        public sealed record Options(bool ReadCalculatedFields, bool Strict, CalendarMode CalendarMode);

        /// <summary>
        /// Counts and flags that only ReadSchedule fills from the file: resource dependent
        /// activities, relationships whose predecessor lies outside the project, activities with
        /// external early start or late finish dates, and schedule options set away from their
        /// defaults.
        /// </summary>
        public sealed record AdvancedScheduleFeatureStats(int NumResourceDependentActivities, bool UsesExternalRelationships, int NumExternalRelationships,
            int NumActivitiesWithExternalStartOrFinish, bool UsesNonstandardProgressedSchedulingMode, bool UsesNonstandardStartToStartLagMode,
            bool UsesNonstandardLagCalendarMode) : IStructuralEquatable
        {
            /// <summary>
            /// The comparer is ignored, and this falls back to record equality over all seven
            /// members.
            /// </summary>
            public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
            public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
        }

        public sealed record Output(Schedule Schedule, AdvancedScheduleFeatureStats AdvancedFeatureStats);

        /// <summary>
        /// Error cases of ParseSchedule; Tag tells them apart, and each sealed subtype overrides it
        /// with the value listed in Tags.
        /// </summary>
        public abstract record ParseScheduleError : IStructuralEquatable
        {
            /// <summary>
            /// These constants equal the Tag overrides below, for callers that switch on the
            /// number.
            /// </summary>
            public static class Tags { public const int FileNotFound = 0, BadCalendarData = 1, Unknown = 2; }
            public abstract int Tag { get; }
            public static ParseScheduleError NewFileNotFound(Exception item) => new FileNotFound(item);
            public static ParseScheduleError NewBadCalendarData(string calendarName, Exception item2) => new BadCalendarData(calendarName, item2);
            public static ParseScheduleError NewUnknown(Exception item) => new Unknown(item);
            public bool IsFileNotFound => Tag == 0;
            public bool IsBadCalendarData => Tag == 1;
            public bool IsUnknown => Tag == 2;
            public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
            public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
            public sealed record FileNotFound(Exception Item) : ParseScheduleError { public override int Tag => 0; }
            public sealed record BadCalendarData(string calendarName, Exception Item2) : ParseScheduleError { public override int Tag => 1; }
            public sealed record Unknown(Exception Item) : ParseScheduleError { public override int Tag => 2; }
        }

        /// <summary>
        /// Error cases of ParseProjectInfos; there is no calendar case, so Unknown has Tag 1 here,
        /// not 2 as in ParseScheduleError.
        /// </summary>
        public abstract record ParseProjectInfosError : IStructuralEquatable
        {
            public abstract int Tag { get; }
            public static ParseProjectInfosError NewFileNotFound(Exception item) => new FileNotFound(item);
            public static ParseProjectInfosError NewUnknown(Exception item) => new Unknown(item);
            public bool IsFileNotFound => Tag == 0;
            public bool IsUnknown => Tag == 1;
            public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
            public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
            public sealed record FileNotFound(Exception Item) : ParseProjectInfosError { public override int Tag => 0; }
            public sealed record Unknown(Exception Item) : ParseProjectInfosError { public override int Tag => 1; }
        }

        /// <summary>
        /// One XER table: the column positions taken from its latest %F line, and the split rows
        /// from its %R lines.
        /// </summary>
        sealed class Table
        {
            Dictionary<string, int> columns = new Dictionary<string, int>();
            public readonly List<string[]> Rows = new List<string[]>();
            /// <summary>
            /// A later %F line replaces the whole map, and a repeated column name keeps its last
            /// position.
            /// </summary>
            public void SetColumns(string[] names) { columns = new Dictionary<string, int>(); for (int i = 0; i < names.Length; i++) columns[names[i].Trim()] = i; }
            /// <summary>
            /// A missing column and a row shorter than the header both read as "", so callers treat
            /// absent and empty alike; with columns a,b,c and row ["x"], Get(row, "c") is "".
            /// </summary>
            public string Get(string[] row, string column) => columns.TryGetValue(column, out var i) && i < row.Length ? row[i].Trim() : "";
        }

        /// <summary>
        /// Carries the calendar's name out of ReadCalendar, so ParseSchedule can report
        /// BadCalendarData instead of Unknown.
        /// </summary>
        sealed class BadCalendarException : Exception
        {
            public readonly string CalendarName;
            public BadCalendarException(string calendarName, Exception inner) : base(inner.Message, inner) { CalendarName = calendarName; }
        }

        /// <summary>
        /// Lines of unwanted tables are passed over, because current stays null until the next %T
        /// line that names a wanted table.
        /// </summary>
        static Dictionary<string, Table> ReadTables(string path, string[] wanted, CancellationToken token)
        {
            var tables = new Dictionary<string, Table>();
            Table current = null;
            // Decodes as Windows-1252 unless a byte order mark names another encoding.
            using var reader = new StreamReader(path, CodePagesEncodingProvider.Instance.GetEncoding(1252), detectEncodingFromByteOrderMarks: true);
            string line; int count = 0;
            while ((line = reader.ReadLine()) != null)
            {
                // Cancellation is checked once every 1024 lines, to keep the cost per line low.
                if ((++count & 1023) == 0) token.ThrowIfCancellationRequested();
                // A repeated %T of a wanted name replaces the earlier table. Lines other than %F
                // and %R, such as %E, are ignored.
                if (line.StartsWith("%T")) { var name = line.Substring(2).Trim(); current = wanted.Contains(name) ? tables[name] = new Table() : null; }
                else if (current == null) continue;
                else if (line.StartsWith("%F\t")) current.SetColumns(line.Substring(3).Split('\t'));
                else if (line.StartsWith("%R\t")) current.Rows.Add(line.Substring(3).Split('\t'));
            }
            // This catches cancellation for files shorter than 1024 lines, which the loop never
            // checks.
            token.ThrowIfCancellationRequested();
            return tables;
        }

        /// <summary>
        /// An absent table reads as having no rows.
        /// </summary>
        static IEnumerable<string[]> RowsOf(Dictionary<string, Table> tables, string name) => tables.TryGetValue(name, out var t) ? t.Rows : Enumerable.Empty<string[]>();

        /// <summary>
        /// Empty text means no date. Any other text must match one of the three formats, or
        /// ParseExact throws a FormatException, which the public methods return as Unknown.
        /// </summary>
        static FSharpValueOption<DateTime> OptDate(string s) =>
            s.Length == 0 ? FSharpValueOption<DateTime>.ValueNone
            : FSharpValueOption<DateTime>.NewValueSome(DateTime.ParseExact(s, new[] { "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None));

        /// <summary>
        /// Empty text gives dflt. Other text is parsed with invariant culture, so "7.5" means seven
        /// and a half in any locale.
        /// </summary>
        static double Number(string s, double dflt) => s.Length == 0 ? dflt : double.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Converts hours to whole minutes, rounding to the nearest and ties to even: "7.5" gives
        /// 450, "0.01" gives 0.6 and so 1, and "" gives 0.
        /// </summary>
        static int HoursToMinutes(string s) => (int)Math.Round(Number(s, 0) * 60);

        static FSharpValueOption<T> Some<T>(T value) => FSharpValueOption<T>.NewValueSome(value);

        /// The projects (PROJECT rows) of an XER file.
        public static FSharpResult<ProjectInfo[], ParseProjectInfosError> ParseProjectInfos(string xerPath)
        {
            try
            {
                // The check is made up front so that a missing file maps to FileNotFound.
                if (!File.Exists(xerPath)) throw new FileNotFoundException("Could not find file '" + xerPath + "'.", xerPath);
                var tables = ReadTables(xerPath, new[] { "PROJECT" }, CancellationToken.None);
                // A file without a PROJECT table is a success with no projects.
                if (!tables.TryGetValue("PROJECT", out var t)) return FSharpResult<ProjectInfo[], ParseProjectInfosError>.NewOk(System.Array.Empty<ProjectInfo>());
                // i is the row's position among the PROJECT rows and becomes the ProjectInfo's
                // first argument.
                var infos = t.Rows.Select((row, i) =>
                {
                    var planStart = OptDate(t.Get(row, "plan_start_date"));
                    var dataDate = OptDate(t.Get(row, "last_recalc_date"));
                    var calendar = t.Get(row, "clndr_id");
                    // The data date falls back to the plan start, and the plan start to the data
                    // date; if both are empty, reading Value fails and the whole call returns
                    // Unknown. CT_DrivPath selects LongestPath. Any other value, including empty,
                    // gives a total float threshold from critical_drtn_hr_cnt, so "0" means at
                    // most 0 minutes.
                    return new ProjectInfo(i, xerPath, int.Parse(t.Get(row, "proj_id"), CultureInfo.InvariantCulture), t.Get(row, "proj_short_name"),
                        dataDate.IsSome ? dataDate.Value : planStart.Value, planStart.IsSome ? planStart.Value : dataDate.Value,
                        OptDate(t.Get(row, "scd_end_date")), OptDate(t.Get(row, "plan_end_date")),
                        calendar.Length == 0 ? FSharpValueOption<int>.ValueNone : Some(int.Parse(calendar, CultureInfo.InvariantCulture)),
                        t.Get(row, "critical_path_type") == "CT_DrivPath" ? CriticalPathType.LongestPath
                            : CriticalPathType.NewTotalFloatMinutesAtMost(HoursToMinutes(t.Get(row, "critical_drtn_hr_cnt"))));
                }).ToArray();
                return FSharpResult<ProjectInfo[], ParseProjectInfosError>.NewOk(infos);
            }
            catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
            {
                // A missing directory in the path also counts as a missing file.
                return FSharpResult<ProjectInfo[], ParseProjectInfosError>.NewError(ParseProjectInfosError.NewFileNotFound(e));
            }
            catch (Exception e)
            {
                // Any other failure, such as a malformed proj_id or date in any row, fails the
                // whole file as Unknown.
                return FSharpResult<ProjectInfo[], ParseProjectInfosError>.NewError(ParseProjectInfosError.NewUnknown(e));
            }
        }

        /// The project's calendars, WBS, activities and relationships, read from projectInfo.ContainingFile.
        public static FSharpResult<Output, ParseScheduleError> ParseSchedule(CancellationToken token, Options options, ProjectInfo projectInfo)
        {
            var path = projectInfo.ContainingFile;
            try
            {
                if (!File.Exists(path)) throw new FileNotFoundException("Could not find file '" + path + "'.", path);
                // These are the only tables ReadSchedule looks at; all others in the file are
                // skipped during the read.
                var tables = ReadTables(path, new[] { "PROJECT", "SCHEDOPTIONS", "CALENDAR", "PROJWBS", "TASK", "TASKPRED" }, token);
                return FSharpResult<Output, ParseScheduleError>.NewOk(ReadSchedule(tables, options, projectInfo, token));
            }
            catch (BadCalendarException e)
            {
                // InnerException holds the original calendar parse failure.
                return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewBadCalendarData(e.CalendarName, e.InnerException));
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown, not returned. This catch must stay ahead of the
                // general catch below, which would otherwise turn it into Unknown.
                throw;
            }
            catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
            {
                return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewFileNotFound(e));
            }
            catch (Exception e)
            {
                return FSharpResult<Output, ParseScheduleError>.NewError(ParseScheduleError.NewUnknown(e));
            }
        }

        /// <summary>
        /// Builds one project's Schedule from the shared tables. Rows belong to the project when
        /// their proj_id text equals the ProjectId written in invariant culture. Each
        /// cross-reference (an activity's calendar and WBS, a WBS parent, the two ends of a
        /// relationship) becomes a position in the matching output array.
        /// </summary>
        static Output ReadSchedule(Dictionary<string, Table> tables, Options options, ProjectInfo projectInfo, CancellationToken token)
        {
            string projId = projectInfo.ProjectId.ToString(CultureInfo.InvariantCulture);
            // A missing TASK table gives an empty table, so the project has no activities.
            var taskTable = tables.TryGetValue("TASK", out var tt) ? tt : new Table();
            var tasks = taskTable.Rows.Where(r => taskTable.Get(r, "proj_id") == projId).ToArray();

            // calendars: those of the project's activities and the project's default
            var calendarIds = new HashSet<string>(tasks.Select(r => taskTable.Get(r, "clndr_id")));
            // The project's default calendar is read even when no activity uses it.
            if (projectInfo.DefaultCalendarId.IsSome) calendarIds.Add(projectInfo.DefaultCalendarId.Value.ToString(CultureInfo.InvariantCulture));
            var calendars = new List<Calendar>(); var calendarIndex = new Dictionary<string, int>();
            if (tables.TryGetValue("CALENDAR", out var ct))
                foreach (var row in ct.Rows)
                {
                    var id = ct.Get(row, "clndr_id");
                    // Only calendars in use are read, and for a clndr_id that is listed twice, the
                    // first row wins.
                    if (!calendarIds.Contains(id) || calendarIndex.ContainsKey(id)) continue;
                    // The position follows CALENDAR row order, not id order.
                    calendarIndex[id] = calendars.Count;
                    calendars.Add(ReadCalendar(ct, row, options.CalendarMode));
                }
            // An activity whose calendar was not read makes the whole parse fail as Unknown.
            int CalendarOf(string id) => calendarIndex.TryGetValue(id, out var i) ? i : throw new FormatException("Unknown calendar " + id + ".");

            // WBS
            var wbsRows = RowsOf(tables, "PROJWBS").Where(r => tables["PROJWBS"].Get(r, "proj_id") == projId).ToArray();
            var wbsIndex = new Dictionary<string, int>();
            // wbsIndex maps wbs_id text to a position among this project's WBS rows.
            // tables["PROJWBS"] is only reached when there are rows, so the table is known to
            // exist.
            if (wbsRows.Length > 0) { var wt = tables["PROJWBS"]; for (int i = 0; i < wbsRows.Length; i++) wbsIndex[wt.Get(wbsRows[i], "wbs_id")] = i; }
            var wbsNodes = wbsRows.Select(r =>
            {
                var wt = tables["PROJWBS"];
                // A parent that is not among this project's rows, such as an empty parent_wbs_id,
                // gives -1.
                return new WbsNode(int.Parse(wt.Get(r, "wbs_id"), CultureInfo.InvariantCulture),
                    wbsIndex.TryGetValue(wt.Get(r, "parent_wbs_id"), out var p) ? p : -1, wt.Get(r, "wbs_short_name"), wt.Get(r, "wbs_name"));
            }).ToArray();

            // activities
            var activities = new Activity[tasks.Length]; var calculated = new ActivityCalculatedFields[tasks.Length];
            // Maps task_id text to an activity's position. TASKPRED rows refer to activities
            // through it, and a repeated task_id points to the later row.
            var taskIndex = new Dictionary<string, int>();
            int resourceDependent = 0, externalDates = 0;
            for (int i = 0; i < tasks.Length; i++)
            {
                var row = tasks[i]; string Get(string column) => taskTable.Get(row, column);
                taskIndex[Get("task_id")] = i;
                // In non-strict mode an unknown or empty task_type is read as TaskDependent.
                var type = Get("task_type") switch
                {
                    "TT_Task" => ActivityType.TaskDependent, "TT_Mile" => ActivityType.StartMilestone, "TT_FinMile" => ActivityType.FinishMilestone,
                    "TT_LOE" => ActivityType.LevelOfEffort, "TT_WBS" => ActivityType.WbsSummary, "TT_Rsrc" => ActivityType.ResourceDependent,
                    var other => options.Strict ? throw new FormatException("Unknown task_type '" + other + "'.") : ActivityType.TaskDependent,
                };
                if (type == ActivityType.ResourceDependent) resourceDependent++;
                // An activity with either external date is counted once.
                if (Get("external_early_start_date").Length > 0 || Get("external_late_end_date").Length > 0) externalDates++;
                var actualStart = OptDate(Get("act_start_date")); var actualFinish = OptDate(Get("act_end_date"));
                // A started start milestone counts as finished at the same instant; the next line
                // does the mirror case for finish milestones.
                if (type == ActivityType.StartMilestone && actualStart.IsSome && actualFinish.IsNone) actualFinish = actualStart;
                if (type == ActivityType.FinishMilestone && actualFinish.IsSome && actualStart.IsNone) actualStart = actualFinish;
                // An activity's WBS is -1 when its wbs_id is not a WBS row of this project.
                // Remaining and target durations are converted from hours to minutes.
                activities[i] = new Activity(int.Parse(Get("task_id"), CultureInfo.InvariantCulture), Get("task_code"), Get("task_name"), type,
                    CalendarOf(Get("clndr_id")), wbsIndex.TryGetValue(Get("wbs_id"), out var w) ? w : -1,
                    ReadConstraint(Get("cstr_type"), OptDate(Get("cstr_date")), Get("cstr_type2"), OptDate(Get("cstr_date2")), options.Strict),
                    HoursToMinutes(Get("remain_drtn_hr_cnt")), HoursToMinutes(Get("target_drtn_hr_cnt")), actualStart, actualFinish,
                    OptDate(Get("suspend_date")), OptDate(Get("resume_date")));
                // When ReadCalculatedFields is off, both dates are none. Otherwise an actual date
                // takes precedence over the early date; a finish milestone gets no start and a
                // start milestone no finish.
                calculated[i] = !options.ReadCalculatedFields ? new ActivityCalculatedFields(FSharpValueOption<DateTime>.ValueNone, FSharpValueOption<DateTime>.ValueNone)
                    : new ActivityCalculatedFields(
                        type == ActivityType.FinishMilestone ? FSharpValueOption<DateTime>.ValueNone : actualStart.IsSome ? actualStart : OptDate(Get("early_start_date")),
                        type == ActivityType.StartMilestone ? FSharpValueOption<DateTime>.ValueNone : actualFinish.IsSome ? actualFinish : OptDate(Get("early_end_date")));
            }
            token.ThrowIfCancellationRequested();

            // relationships into the project's activities; those from other projects are counted, not kept
            var relationships = new List<Relationship>(); int external = 0;
            if (tables.TryGetValue("TASKPRED", out var pt))
                foreach (var row in pt.Rows)
                {
                    // A row whose successor is not an activity of this project is dropped without
                    // being counted.
                    if (!taskIndex.TryGetValue(pt.Get(row, "task_id"), out var succ)) continue;
                    var predProject = pt.Get(row, "pred_proj_id");
                    // An empty pred_proj_id counts as this project. A predecessor in another
                    // project, or a pred_task_id that is not an activity of this project, is
                    // counted as external and dropped.
                    if ((predProject.Length > 0 && predProject != projId) || !taskIndex.TryGetValue(pt.Get(row, "pred_task_id"), out var pred)) { external++; continue; }
                    var relType = pt.Get(row, "pred_type") switch
                    {
                        "PR_FS" => RelationshipType.FinishStart, "PR_SS" => RelationshipType.StartStart,
                        "PR_FF" => RelationshipType.FinishFinish, "PR_SF" => RelationshipType.StartFinish,
                        var other => options.Strict ? throw new FormatException("Unknown pred_type '" + other + "'.") : RelationshipType.FinishStart,
                    };
                    // Lag is converted from hours to minutes, so "-8" gives -480.
                    relationships.Add(new Relationship(pred, succ, relType, HoursToMinutes(pt.Get(row, "lag_hr_cnt"))));
                }

            // schedule options (P6 defaults when absent)
            string Option(string column, string dflt)
            {
                // Uses the first SCHEDOPTIONS row for the project. A missing table, a missing row
                // or an empty value gives dflt.
                if (!tables.TryGetValue("SCHEDOPTIONS", out var st)) return dflt;
                var row = st.Rows.FirstOrDefault(r => st.Get(r, "proj_id") == projId);
                var value = row == null ? "" : st.Get(row, column);
                return value.Length == 0 ? dflt : value;
            }
            // Each flag is true when an option differs from its default. External relationships
            // count as used unless sched_outer_depend_type is SD_None. Progressed scheduling is
            // nonstandard when retained logic is off or progress override is on.
            var stats = new AdvancedScheduleFeatureStats(resourceDependent, Option("sched_outer_depend_type", "SD_Both") != "SD_None", external, externalDates,
                Option("sched_retained_logic", "Y") != "Y" || Option("sched_progress_override", "N") == "Y",
                Option("sched_lag_early_start_flag", "Y") != "Y",
                Option("sched_calendar_on_relationship_lag", "rcal_Predecessor") != "rcal_Predecessor");

            // The default calendar index is -1 when the project has no default calendar or its row
            // was not found in CALENDAR.
            var schedule = new Schedule(projectInfo.ProjectId, projectInfo.DataDate, projectInfo.PlanStart, projectInfo.ScheduledFinish, projectInfo.MustFinishBy,
                projectInfo.DefaultCalendarId.IsSome && calendarIndex.TryGetValue(projectInfo.DefaultCalendarId.Value.ToString(CultureInfo.InvariantCulture), out var dc) ? dc : -1,
                new TypedIndexArray<Calendar>(calendars.ToArray()), new TypedIndexArray<WbsNode>(wbsNodes), new TypedIndexArray<Activity>(activities),
                new TypedIndexArray<ActivityCalculatedFields>(calculated), new TypedIndexArray<Relationship>(relationships.ToArray()));
            return new Output(schedule, stats);
        }

        /// <summary>
        /// The primary type chooses the kind of constraint. The secondary is only used as the
        /// opposite bound of an early or late primary: CS_MSOA with date1 and CS_MEOB with date2
        /// give EarlyDate(StartOnOrAfter date1, Some FinishOnOrBefore date2).
        /// </summary>
        static ActivityConstraint ReadConstraint(string type, FSharpValueOption<DateTime> date, string type2, FSharpValueOption<DateTime> date2, bool strict)
        {
            // an ActivityConstraint, EarlyDateConstraint or LateDateConstraint; null for none
            object One(string t, FSharpValueOption<DateTime> d)
            {
                // An empty type, or a dated type without a date, counts as no constraint; CS_ALAP
                // is the one type that needs no date.
                if (t.Length == 0 || (d.IsNone && t != "CS_ALAP")) return null;
                switch (t)
                {
                    case "CS_ALAP": return ActivityConstraint.AsLateAsPossible;
                    case "CS_MSO": return ActivityConstraint.NewStartOn(d.Value);
                    case "CS_MEO": return ActivityConstraint.NewFinishOn(d.Value);
                    case "CS_MANDSTART": return ActivityConstraint.NewMandatoryStart(d.Value);
                    case "CS_MANDFIN": return ActivityConstraint.NewMandatoryFinish(d.Value);
                    case "CS_MSOA": return EarlyDateConstraint.NewStartOnOrAfter(d.Value);
                    case "CS_MEOA": return EarlyDateConstraint.NewFinishOnOrAfter(d.Value);
                    case "CS_MSOB": return LateDateConstraint.NewStartOnOrBefore(d.Value);
                    case "CS_MEOB": return LateDateConstraint.NewFinishOnOrBefore(d.Value);
                    default: return strict ? throw new FormatException("Unknown cstr_type '" + t + "'.") : null;
                }
            }
            // The secondary is parsed first, so in strict mode an unknown cstr_type2 fails even
            // when the primary is empty.
            var secondary = One(type2, date2);
            // A secondary on the same side as the primary, or one that is a plain
            // ActivityConstraint, is dropped.
            switch (One(type, date))
            {
                case ActivityConstraint c: return c;
                case EarlyDateConstraint e:
                    return ActivityConstraint.NewEarlyDate(Tuple.Create(e, secondary is LateDateConstraint late ? Some(late) : FSharpValueOption<LateDateConstraint>.ValueNone));
                case LateDateConstraint l:
                    return ActivityConstraint.NewLateDate(Tuple.Create(l, secondary is EarlyDateConstraint early ? Some(early) : FSharpValueOption<EarlyDateConstraint>.ValueNone));
                // With no primary, the result is AsSoonAsPossible whatever the secondary holds.
                default: return ActivityConstraint.AsSoonAsPossible;
            }
        }

        static Calendar ReadCalendar(Table t, string[] row, CalendarMode mode)
        {
            var name = t.Get(row, "clndr_name"); var data = t.Get(row, "clndr_data");
            // Hours per day, week, month and year; empty columns default to 8, 40, 172 and 2000.
            var factors = new TimeConversionFactors(Number(t.Get(row, "day_hr_cnt"), 8), Number(t.Get(row, "week_hr_cnt"), 40),
                Number(t.Get(row, "month_hr_cnt"), 172), Number(t.Get(row, "year_hr_cnt"), 2000));
            try
            {
                int i = 0;
                // After the call, i sits just past the root node's closing ')'.
                var root = ClndrNode.Parse(data, ref i);
                // Anything other than blanks or control characters after the root node is an
                // error.
                if (data.Substring(i).Trim().Length > 0) throw new FormatException("Unexpected text after position " + i + " of the calendar data.");
                var week = root.Child("DaysOfWeek") ?? throw new FormatException("The calendar data has no DaysOfWeek.");
                var shifts = new WorkShift[7][];
                // Child nodes named "1" to "7" fill shifts[0] to shifts[6]; a missing day node
                // gives that day no shifts.
                for (int day = 0; day < 7; day++)
                    shifts[day] = Shifts(week.Child((day + 1).ToString(CultureInfo.InvariantCulture)));
                var exceptions = new SortedDictionary<DateTime, WorkShift[]>();
                // StandardWeekOnly leaves the exceptions empty. The d attribute counts days from
                // 1899-12-30, so d=2 is 1900-01-01. For a repeated date the last entry is kept,
                // and the SortedDictionary returns the exceptions in date order.
                if (mode.IsFullCalendarData)
                    foreach (var e in root.Child("Exceptions")?.Children ?? new List<ClndrNode>())
                        exceptions[new DateTime(1899, 12, 30).AddDays(int.Parse(e.Attribute("d"), CultureInfo.InvariantCulture))] = Shifts(e);
                return new Calendar(int.Parse(t.Get(row, "clndr_id"), CultureInfo.InvariantCulture), name, factors, shifts,
                    exceptions.Select(e => new CalendarException(e.Key, e.Value)).ToArray(), data);
            }
            catch (Exception e)
            {
                // Every failure in this method, including an unparseable clndr_id, is reported
                // with the calendar's name.
                throw new BadCalendarException(name, e);
            }
        }

        static WorkShift[] Shifts(ClndrNode day)
        {
            // Converts "08:30" to 510.
            int Minute(string hhmm) { var p = hhmm.Split(':'); return int.Parse(p[0], CultureInfo.InvariantCulture) * 60 + int.Parse(p[1], CultureInfo.InvariantCulture); }
            if (day == null) return System.Array.Empty<WorkShift>();
            // Shifts are sorted by their start minute.
            return day.Children.Select(s =>
            {
                int start = Minute(s.Attribute("s")), finish = Minute(s.Attribute("f"));
                // A finish of 00:00 is read as the end of the day: 22:00 to 00:00 becomes 1320 to
                // 1440, and 00:00 to 00:00 becomes the whole day, 0 to 1440.
                return new WorkShift(start, finish <= start && finish == 0 ? 1440 : finish);
            }).OrderBy(s => s.StartMinute).ToArray();
        }

        /// A node of clndr_data: "(" index "||" name "(" attributes ")" "(" children ")" ")", attributes being "key|value|key|value...".
        sealed class ClndrNode
        {
            public string Name;
            /// <summary>
            /// A flat list of alternating keys and values, with empty entries removed.
            /// </summary>
            public string[] Attributes;
            public List<ClndrNode> Children = new List<ClndrNode>();

            /// <summary>
            /// Returns the first child with that name, or null when there is none.
            /// </summary>
            public ClndrNode Child(string name) => Children.FirstOrDefault(c => c.Name == name);

            public string Attribute(string key)
            {
                // Steps over the list in key and value pairs; a final key with no value after it
                // is never matched.
                for (int i = 0; i + 1 < Attributes.Length; i += 2) if (Attributes[i] == key) return Attributes[i + 1];
                throw new FormatException("Calendar entry '" + Name + "' has no '" + key + "'.");
            }

            /// <summary>
            /// Control characters are passed over along with whitespace, so line breaks between
            /// nodes are ignored.
            /// </summary>
            static void Skip(string s, ref int i) { while (i < s.Length && (char.IsWhiteSpace(s[i]) || char.IsControl(s[i]))) i++; }

            static void Expect(string s, ref int i, char c)
            {
                Skip(s, ref i);
                if (i >= s.Length || s[i] != c) throw new FormatException("Expected '" + c + "' at position " + i + " of the calendar data.");
                i++;
            }

            /// <summary>
            /// Leaves i on the delimiter itself, so the caller's next Expect consumes it.
            /// </summary>
            static string Until(string s, ref int i, char c)
            {
                int end = s.IndexOf(c, i);
                if (end < 0) throw new FormatException("Expected '" + c + "' after position " + i + " of the calendar data.");
                var text = s.Substring(i, end - i); i = end;
                return text;
            }

            /// <summary>
            /// Parses one node and its children recursively, with i advanced past its final ')'.
            /// For "(0||0(s|08:00|f|12:00)())" the result is a node named "0" with attributes s,
            /// 08:00, f, 12:00 and no children.
            /// </summary>
            public static ClndrNode Parse(string s, ref int i)
            {
                Expect(s, ref i, '(');
                var head = Until(s, ref i, '(');
                // The index before "||" is checked for but not kept.
                int bars = head.IndexOf("||", StringComparison.Ordinal);
                if (bars < 0) throw new FormatException("Expected '||' at position " + i + " of the calendar data.");
                var node = new ClndrNode { Name = head.Substring(bars + 2).Trim() };
                Expect(s, ref i, '(');
                var attributes = Until(s, ref i, ')');
                // A '(' before the ')' means the attribute group was not closed before a nested
                // node began.
                if (attributes.Contains('(')) throw new FormatException("Unbalanced '(' before position " + i + " of the calendar data.");
                node.Attributes = attributes.Split('|').Select(a => a.Trim()).Where(a => a.Length > 0).ToArray();
                Expect(s, ref i, ')');
                Expect(s, ref i, '(');
                // Children are read for as long as the next non-blank character is '('.
                for (Skip(s, ref i); i < s.Length && s[i] == '('; Skip(s, ref i)) node.Children.Add(Parse(s, ref i));
                Expect(s, ref i, ')');
                Expect(s, ref i, ')');
                return node;
            }
        }
    }
}
