using System;
using Da.Shared;

namespace Da.Startup
{
    internal static class Program
    {
        internal static readonly AnnotationPage initialAnnotationPage = new AnnotationPage(new int[0]);

        internal static readonly ElementHandle emptyElementHandle = new ElementHandle(0, 0);

        internal static readonly LabelsMode[] labelsModes = new LabelsMode[3]
        {
            LabelsMode.NoLabel,
            LabelsMode.ActCodeOnly,
            LabelsMode.ActCodeAndName
        };

        internal static readonly ColorsMode[] colorsModes = new ColorsMode[6]
        {
            ColorsMode.NoColors,
            ColorsMode.WbsColors,
            ColorsMode.CalendarColors,
            ColorsMode.ConstraintColors,
            ColorsMode.StartDateColors,
            ColorsMode.FinishDateColors
        };

        internal static readonly TimelinePartitionScheme[] timelinePartitionSchemes = new TimelinePartitionScheme[3]
        {
            TimelinePartitionScheme.Compressed,
            TimelinePartitionScheme.Daily,
            TimelinePartitionScheme.Weekly
        };

        internal static readonly RevisionKey[] networkRevisedKeys = new RevisionKey[6]
          {
               RevisionKey.FloatBefore, RevisionKey.FloatAfter, RevisionKey.NumAddedActivities, RevisionKey.NumRemovedActivities, RevisionKey.NumAddedRelationships, RevisionKey.NumRemovedRelationships
          };

        internal static readonly string[] networkRevisedKeyLabels;
        internal static readonly RevisionKey[] networkRevisedKeysSource;
        internal static readonly string[] networkRevisedKeyLabelsBuffer;

        internal static readonly RevisionKey[] calendarDefinitionRevisedKeys;
        internal static readonly string[] calendarDefinitionRevisedKeyLabels;
        internal static readonly RevisionKey[] calendarDefinitionRevisedKeysSource;
        internal static readonly string[] calendarDefinitionRevisedKeyLabelsBuffer;

        internal static readonly RevisionKey[] forecastDurationChangedKeys;
        internal static readonly string[] forecastDurationChangedKeyLabels;
        internal static readonly RevisionKey[] forecastDurationChangedKeysSource;
        internal static readonly string[] forecastDurationChangedKeyLabelsBuffer;

        internal static readonly RevisionKey[] activityBeforeAfterFloatKeys;
        internal static readonly string[] activityBeforeAfterFloatKeyLabels;
        internal static readonly RevisionKey[] activityBeforeAfterFloatKeysSource;
        internal static readonly string[] activityBeforeAfterFloatKeyLabelsBuffer;

        internal static readonly RevisionKey[] lagChangedKeys;
        internal static readonly string[] lagChangedKeyLabels;
        internal static readonly RevisionKey[] lagChangedKeysSource;
        internal static readonly string[] lagChangedKeyLabelsBuffer;

        internal static readonly AnnotationPage emptyAnnotationPage;

        internal static int initialized;

        static Program()
        {
            networkRevisedKeysSource = Da.Program.networkRevisedKeys;
            if (Da.Program.cvt == null)
            {
                throw new ArgumentNullException("array");
            }
            networkRevisedKeyLabelsBuffer = new string[Da.Program.cvt.Length];
            int i = 0;
            for (; i < Da.Program.cvu.Length; i++)
            {
                Da.Program.cvu[i] = Helpers.getRevisionKeyLabel(Da.Program.cvt[i]);
            }
            networkRevisedKeyLabels = Da.Program.cvu;

            calendarDefinitionRevisedKeys = new RevisionKey[]
            {
                RevisionKey.NumActivitiesOnCalendarAfter
            };
            calendarDefinitionRevisedKeysSource = Da.Program.calendarDefinitionRevisedKeys;
            if (Da.Program.cvv == null)
            {
                throw new ArgumentNullException("array");
            }
            calendarDefinitionRevisedKeyLabelsBuffer = new string[Da.Program.cvv.Length];
            i = 0;
            for (; i < Da.Program.cvw.Length; i++)
            {
                Da.Program.cvw[i] = Helpers.getRevisionKeyLabel(Da.Program.cvv[i]);
            }
            calendarDefinitionRevisedKeyLabels = Da.Program.cvw;

            forecastDurationChangedKeys = new RevisionKey[]
            {
                RevisionKey.FloatBefore,
                RevisionKey.FloatAfter,
                RevisionKey.Delta,
                RevisionKey.DeltaAbsValue
            };
            forecastDurationChangedKeysSource = Da.Program.forecastDurationChangedKeys;
            if (Da.Program.cvx == null)
            {
                throw new ArgumentNullException("array");
            }
            forecastDurationChangedKeyLabelsBuffer = new string[Da.Program.cvx.Length];
            i = 0;
            for (; i < Da.Program.cvy.Length; i++)
            {
                Da.Program.cvy[i] = Helpers.getRevisionKeyLabel(Da.Program.cvx[i]);
            }
            forecastDurationChangedKeyLabels = Da.Program.cvy;

            activityBeforeAfterFloatKeys = new RevisionKey[]
            {
                RevisionKey.FloatBefore,
                RevisionKey.FloatAfter
            };
            activityBeforeAfterFloatKeysSource = Da.Program.activityBeforeAfterFloatKeys;
            if (Da.Program.cvz == null)
            {
                throw new ArgumentNullException("array");
            }
            activityBeforeAfterFloatKeyLabelsBuffer = new string[Da.Program.cvz.Length];
            i = 0;
            for (; i < Da.Program.cwa.Length; i++)
            {
                Da.Program.cwa[i] = Helpers.getRevisionKeyLabel(Da.Program.cvz[i]);
            }
            activityBeforeAfterFloatKeyLabels = Da.Program.cwa;

            lagChangedKeys = new RevisionKey[]
            {
                RevisionKey.FloatBefore,
                RevisionKey.FloatAfter,
                RevisionKey.Delta,
                RevisionKey.DeltaAbsValue
            };
            lagChangedKeysSource = Da.Program.lagChangedKeys;
            if (Da.Program.cwb == null)
            {
                throw new ArgumentNullException("array");
            }
            lagChangedKeyLabelsBuffer = new string[Da.Program.cwb.Length];
            i = 0;
            for (; i < Da.Program.cwc.Length; i++)
            {
                Da.Program.cwc[i] = Helpers.getRevisionKeyLabel(Da.Program.cwb[i]);
            }
            lagChangedKeyLabels = Da.Program.cwc;

            emptyAnnotationPage = new AnnotationPage(new int[0]);
        }
    }
}
