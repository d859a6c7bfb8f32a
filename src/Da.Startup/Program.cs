/*
 * Holds static lookup tables for label modes, colour modes, timeline partitioning and revision
 * keys, and builds the revision-key label arrays in the static constructor. There are five
 * revision-key groups. For each one, the constructor keeps a reference to the array of the same
 * name on Da.Program and throws ArgumentNullException if that array is null. It then maps the
 * array key by key through Helpers.getRevisionKeyLabel into a new string array. The Labels and
 * LabelsBuffer fields of each group end up pointing to one shared array. Because this runs in a
 * static constructor, a thrown exception reaches the first user of the class wrapped in a
 * TypeInitializationException.
 */
using System;
using Da.Shared;

namespace Da.Startup
{
    using Helpers = Da.Shared.Helpers;

    internal static class Program
    {
        /// <summary>
        /// Shared page built from a zero-length int array, created by the field initializer before
        /// the static constructor body runs.
        /// </summary>
        internal static readonly AnnotationPage initialAnnotationPage = new AnnotationPage(new int[0]);

        internal static readonly ElementHandle emptyElementHandle = new ElementHandle(0, 0);

        /// <summary>
        /// Array order gives each mode its index: 0 is NoLabel, 1 is Ids and 2 is IdsAndNames.
        /// </summary>
        internal static readonly LabelsMode[] labelsModes = new LabelsMode[3]
        {
            LabelsMode.NoLabel,
            LabelsMode.Ids,
            LabelsMode.IdsAndNames
        };

        /// <summary>
        /// Six colour modes in fixed order: index 0 is NoColors and index 5 is FinishDateColors.
        /// </summary>
        internal static readonly ColorsMode[] colorsModes = new ColorsMode[6]
        {
            ColorsMode.NoColors,
            ColorsMode.WbsColors,
            ColorsMode.CalendarColors,
            ColorsMode.ConstraintColors,
            ColorsMode.StartDateColors,
            ColorsMode.FinishDateColors
        };

        /// <summary>
        /// Partition schemes by index: 0 is Compressed, 1 is Daily and 2 is Weekly.
        /// </summary>
        internal static readonly TimelinePartitionScheme[] timelinePartitionSchemes = new TimelinePartitionScheme[3]
        {
            TimelinePartitionScheme.Compressed,
            TimelinePartitionScheme.Daily,
            TimelinePartitionScheme.Weekly
        };

        /// <summary>
        /// Set by its field initializer, so it already holds six keys when the static constructor
        /// starts. The labels for this group are built from Da.Program.networkRevisedKeys, not from
        /// this array.
        /// </summary>
        internal static readonly RevisionKey[] networkRevisedKeys = new RevisionKey[6]
          {
               RevisionKey.FloatBefore, RevisionKey.FloatAfter, RevisionKey.StructureChangeNumActivitiesAdded, RevisionKey.StructureChangeNumActivitiesRemoved, RevisionKey.StructureChangeNumRelationshipsAdded, RevisionKey.StructureChangeNumRelationshipsRemoved
          };

        /// <summary>
        /// Assigned in the static constructor to the same array object as
        /// networkRevisedKeyLabelsBuffer.
        /// </summary>
        internal static readonly string[] networkRevisedKeyLabels;
        /// <summary>
        /// Reference to Da.Program.networkRevisedKeys, stored before the null check runs.
        /// </summary>
        internal static readonly RevisionKey[] networkRevisedKeysSource;
        internal static readonly string[] networkRevisedKeyLabelsBuffer;

        /// <summary>
        /// Assigned in the static constructor with a single key. Its labels come from
        /// Da.Program.calendarDefinitionRevisedKeys.
        /// </summary>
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

        /// <summary>
        /// Created at the end of the static constructor as its own object, separate from
        /// initialAnnotationPage.
        /// </summary>
        internal static readonly AnnotationPage emptyAnnotationPage;

        internal static int initialized;

        static Program()
        {
            // The source reference is stored first. If it is null, the field keeps null and the
            // throw below aborts type initialization.
            networkRevisedKeysSource = Da.Program.networkRevisedKeys;
            if (Da.Program.networkRevisedKeys == null)
            {
                // Reports the parameter name "array". Because it is raised inside a static
                // constructor, callers see it wrapped in TypeInitializationException.
                throw new ArgumentNullException("array");
            }
            // The buffer length equals the source length, so an empty source gives an empty label
            // array and the loop body never runs.
            networkRevisedKeyLabelsBuffer = new string[Da.Program.networkRevisedKeys.Length];
            int i = 0;
            for (; i < networkRevisedKeyLabelsBuffer.Length; i++)
            {
                // Label i belongs to key i. For example, six source keys give six labels in the
                // same order.
                networkRevisedKeyLabelsBuffer[i] = Helpers.getRevisionKeyLabel(Da.Program.networkRevisedKeys[i]);
            }
            // Publishes the buffer itself rather than a copy, so both fields share one array.
            networkRevisedKeyLabels = networkRevisedKeyLabelsBuffer;

            // Local one-key list. The label loop below reads the Da.Program array of the same name
            // instead.
            calendarDefinitionRevisedKeys = new RevisionKey[]
            {
                RevisionKey.CalendarEditedNumActivitiesAfter
            };
            calendarDefinitionRevisedKeysSource = Da.Program.calendarDefinitionRevisedKeys;
            if (Da.Program.calendarDefinitionRevisedKeys == null)
            {
                throw new ArgumentNullException("array");
            }
            calendarDefinitionRevisedKeyLabelsBuffer = new string[Da.Program.calendarDefinitionRevisedKeys.Length];
            // The counter is declared once for all groups, so it is reset to zero before each
            // loop.
            i = 0;
            for (; i < calendarDefinitionRevisedKeyLabelsBuffer.Length; i++)
            {
                calendarDefinitionRevisedKeyLabelsBuffer[i] = Helpers.getRevisionKeyLabel(Da.Program.calendarDefinitionRevisedKeys[i]);
            }
            calendarDefinitionRevisedKeyLabels = calendarDefinitionRevisedKeyLabelsBuffer;

            // Four keys here, but the labels are built from the length and contents of
            // Da.Program.forecastDurationChangedKeys.
            forecastDurationChangedKeys = new RevisionKey[]
            {
                RevisionKey.FloatBefore,
                RevisionKey.FloatAfter,
                RevisionKey.Magnitude,
                RevisionKey.AbsoluteMagnitude
            };
            forecastDurationChangedKeysSource = Da.Program.forecastDurationChangedKeys;
            if (Da.Program.forecastDurationChangedKeys == null)
            {
                throw new ArgumentNullException("array");
            }
            forecastDurationChangedKeyLabelsBuffer = new string[Da.Program.forecastDurationChangedKeys.Length];
            i = 0;
            for (; i < forecastDurationChangedKeyLabelsBuffer.Length; i++)
            {
                forecastDurationChangedKeyLabelsBuffer[i] = Helpers.getRevisionKeyLabel(Da.Program.forecastDurationChangedKeys[i]);
            }
            forecastDurationChangedKeyLabels = forecastDurationChangedKeyLabelsBuffer;

            // Two keys, FloatBefore then FloatAfter. The labels come from
            // Da.Program.activityBeforeAfterFloatKeys.
            activityBeforeAfterFloatKeys = new RevisionKey[]
            {
                RevisionKey.FloatBefore,
                RevisionKey.FloatAfter
            };
            activityBeforeAfterFloatKeysSource = Da.Program.activityBeforeAfterFloatKeys;
            if (Da.Program.activityBeforeAfterFloatKeys == null)
            {
                throw new ArgumentNullException("array");
            }
            activityBeforeAfterFloatKeyLabelsBuffer = new string[Da.Program.activityBeforeAfterFloatKeys.Length];
            i = 0;
            for (; i < activityBeforeAfterFloatKeyLabelsBuffer.Length; i++)
            {
                activityBeforeAfterFloatKeyLabelsBuffer[i] = Helpers.getRevisionKeyLabel(Da.Program.activityBeforeAfterFloatKeys[i]);
            }
            activityBeforeAfterFloatKeyLabels = activityBeforeAfterFloatKeyLabelsBuffer;

            // Same four keys as forecastDurationChangedKeys, in a separate array. The labels come
            // from Da.Program.lagChangedKeys.
            lagChangedKeys = new RevisionKey[]
            {
                RevisionKey.FloatBefore,
                RevisionKey.FloatAfter,
                RevisionKey.Magnitude,
                RevisionKey.AbsoluteMagnitude
            };
            lagChangedKeysSource = Da.Program.lagChangedKeys;
            if (Da.Program.lagChangedKeys == null)
            {
                throw new ArgumentNullException("array");
            }
            lagChangedKeyLabelsBuffer = new string[Da.Program.lagChangedKeys.Length];
            i = 0;
            for (; i < lagChangedKeyLabelsBuffer.Length; i++)
            {
                lagChangedKeyLabelsBuffer[i] = Helpers.getRevisionKeyLabel(Da.Program.lagChangedKeys[i]);
            }
            lagChangedKeyLabels = lagChangedKeyLabelsBuffer;

            // Last step of the static constructor, so it runs only if all five label groups were
            // built without throwing.
            emptyAnnotationPage = new AnnotationPage(new int[0]);
        }
    }
}
