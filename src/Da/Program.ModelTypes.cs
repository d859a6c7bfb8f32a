/*
 * Defines the application's UI state as F#-style values with structural equality, hashing and
 * ordering. ProcessingDisplay is a three-case union: a no-processing case, a message case carrying
 * a string, and a calculation-progress case. Its equality and hash find each case's number through
 * type tests and then compare the message text. Model is a twelve-field record whose hash mixes
 * every field, while its equality checks a few fields itself and then defers to
 * Program.modelEqualsFromDataset or Program.modelEqualsFromReportListBox. RestorationStep is a
 * four-case union tagged by an integer, with shared instances for its two payload-free cases and
 * an ordering by tag, then by payload.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public abstract partial class ProcessingDisplay : IEquatable<ProcessingDisplay>, IStructuralEquatable, IComparable<ProcessingDisplay>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Uses F#'s generic equality comparer, so the hash seen by dictionaries and sets is
            /// the same as the structural one computed below.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Only the message case mixes in a payload. The other two cases hash to their case
            /// number: 0 for the no-processing case and 2 for calculation progress. The comp
            /// argument is not consulted by any branch.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var x = this;
                    var num = 0;
                    // The message case seeds num with its case number 1 and folds in the text's
                    // hash. With text hash h the result is -1640531527 + (h + 64 + 0), because 1
                    // << 6 is 64 and 1 >> 2 is 0. A null text counts as hash 0.
                    if (x is ProcessingDisplay.SimpleMessage)
                    {
                        var x2 = (ProcessingDisplay.SimpleMessage)x;
                        num = 1;
                        num = -1640531527 + ((x2.Item == null ? 0 : x2.Item.GetHashCode()) + (num << 6) + (num >> 2));
                    }
                    else
                    {
                        // The remaining cases carry no data, so the case number itself is returned
                        // as the hash.
                        ProcessingDisplay obj = this;
                        int result;
                        if (obj is ProcessingDisplay._CalculationProgress)
                        {
                            result = 2;
                        }
                        else
                        {
                            // Reached here only for the no-processing case, since the message case
                            // was handled above, so result is 0.
                            result = (obj is ProcessingDisplay.SimpleMessage) ? 1 : 0;
                        }
                        return result;
                    }
                    return num;
                }
                // Only reachable for a null receiver, which hashes to 0.
                return 0;
            }

            /// <summary>
            /// An argument that is null or not a ProcessingDisplay gives false; anything else goes
            /// to the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ProcessingDisplay processingDisplay = obj as ProcessingDisplay;
                return processingDisplay != null && this.Equals(processingDisplay);
            }

            /// <summary>
            /// Case numbers are worked out for both sides the same way as in GetHashCode: 2 for
            /// calculation progress, 1 for a message, 0 otherwise. Values with different case
            /// numbers are never equal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    var processingDisplay = obj as ProcessingDisplay;
                    if (processingDisplay != null)
                    {
                        var x = this;
                        int num;
                        if (x is ProcessingDisplay._CalculationProgress)
                        {
                            num = 2;
                        }
                        else
                        {
                            num = ((x is ProcessingDisplay.SimpleMessage) ? 1 : 0);
                        }
                        var num2 = num;
                        var y = processingDisplay;
                        int num3;
                        if (y is ProcessingDisplay._CalculationProgress)
                        {
                            num3 = 2;
                        }
                        else
                        {
                            num3 = ((y is ProcessingDisplay.SimpleMessage) ? 1 : 0);
                        }
                        var num4 = num3;
                        // Once both sides are known to be the same case, only the message case has
                        // a payload to compare. The payload-free cases are equal whenever their
                        // case numbers match.
                        if (num2 == num4)
                        {
                            if (this is ProcessingDisplay.SimpleMessage)
                            {
                                var x2 = (ProcessingDisplay.SimpleMessage)this;
                                var y2 = (ProcessingDisplay.SimpleMessage)processingDisplay;
                                // String == is an ordinal, case-sensitive comparison, and two null
                                // texts count as equal.
                                return x2.Item == y2.Item;
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                // A null receiver equals only a null argument.
                return obj is null;
            }

            /// <summary>
            /// Follows the same steps as Equals(object, IEqualityComparer), but takes the typed
            /// argument and no comparer.
            /// </summary>
            public bool Equals(ProcessingDisplay obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        var x = this;
                        int num;
                        if (x is ProcessingDisplay._CalculationProgress)
                        {
                            num = 2;
                        }
                        else
                        {
                            num = ((x is ProcessingDisplay.SimpleMessage) ? 1 : 0);
                        }
                        var num2 = num;
                        var y = obj;
                        int num3;
                        if (y is ProcessingDisplay._CalculationProgress)
                        {
                            num3 = 2;
                        }
                        else
                        {
                            num3 = ((y is ProcessingDisplay.SimpleMessage) ? 1 : 0);
                        }
                        var num4 = num3;
                        if (num2 == num4)
                        {
                            if (this is ProcessingDisplay.SimpleMessage)
                            {
                                var x2 = (ProcessingDisplay.SimpleMessage)this;
                                var y2 = (ProcessingDisplay.SimpleMessage)obj;
                                // Same ordinal string comparison as the comparer overload, so both
                                // equality paths agree on message text.
                                return x2.Item == y2.Item;
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }

            /// <summary>
            /// The payload-free case that stands for nothing being processed. Its case number is 0
            /// in equality and hashing.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ProcessingDisplay._NoProcessingDebugTypeProxy))]
            internal class _NoProcessing : ProcessingDisplay
            {
                /// <summary>
                /// The constructor is internal, so only code inside this assembly creates this
                /// case.
                /// </summary>
                [DebuggerNonUserCode]
                internal _NoProcessing()
                {
                }
            }

            /// <summary>
            /// The only case with a payload: a single string, exposed through Item and compared
            /// ordinally in Equals.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ProcessingDisplay.SimpleMessageDebugTypeProxy))]
            public class SimpleMessage : ProcessingDisplay
            {
                /// <summary>
                /// Hidden from the debugger's field view; the Item property and the debug proxy
                /// expose the same value.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// Stores the text as given. A null is accepted and is treated as hash 0 and as
                /// equal to another null text.
                /// </summary>
                [DebuggerNonUserCode]
                internal SimpleMessage(string item)
                {
                    this.item = item;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// The payload-free case that stands for a calculation in progress. Its case number is
            /// 2 in equality and hashing.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ProcessingDisplay._CalculationProgressDebugTypeProxy))]
            internal class _CalculationProgress : ProcessingDisplay
            {
                [DebuggerNonUserCode]
                internal _CalculationProgress()
                {
                }
            }

            /// <summary>
            /// When this case is inspected, the debugger shows this proxy instead, which has no
            /// visible members.
            /// </summary>
            [CompilerGenerated]
            internal class _NoProcessingDebugTypeProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Program.ProcessingDisplay._NoProcessing _obj;

                [DebuggerNonUserCode]
                public _NoProcessingDebugTypeProxy(Program.ProcessingDisplay._NoProcessing obj)
                {
                    this._obj = obj;
                }
            }

            /// <summary>
            /// Shows the message case in the debugger through an Item property that reads the
            /// wrapped object's field.
            /// </summary>
            [CompilerGenerated]
            internal class SimpleMessageDebugTypeProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Program.ProcessingDisplay.SimpleMessage _obj;

                [DebuggerNonUserCode]
                public SimpleMessageDebugTypeProxy(Program.ProcessingDisplay.SimpleMessage obj)
                {
                    this._obj = obj;
                }

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Reads the internal field directly rather than the public Item property;
                        // both return the same stored string.
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for the calculation-progress case. Like the no-processing proxy, it
            /// exposes nothing.
            /// </summary>
            [CompilerGenerated]
            internal class _CalculationProgressDebugTypeProxy
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Program.ProcessingDisplay._CalculationProgress _obj;

                [DebuggerNonUserCode]
                public _CalculationProgressDebugTypeProxy(Program.ProcessingDisplay._CalculationProgress obj)
                {
                    this._obj = obj;
                }
            }
        }

        /// <summary>
        /// A record with twelve positional fields. The CompilationMapping index on each property
        /// gives its position, which matches the constructor's parameter order.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Model : IEquatable<Program.Model>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _title;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Program.ProcessingDisplay _processingDisplay;

            /// <summary>
            /// ValueNone when no dataset is loaded. Being a value option, it is stored inline
            /// rather than as a separate object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<Annotations.DatasetModel> _dataset;

            /// <summary>
            /// The three list-box controllers take part in hashing through the generic comparer.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Controls.SuperListBoxController _timelineListBox;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Controls.SuperListBoxController _reportTableOfContentsListBox;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Controls.SuperListBoxController _ganttGridListBox;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Da.Shared.Screen _screen;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isNetworkScreenEnabled;

            /// <summary>
            /// Like dataset, this is a value option: ValueNone when no project model is open.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<DatasetManagement.OpenProjectModel> _openProjectModel;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isShuttingDown;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Program.CancellationSessionManager _cancellationSessionManager;

            /// <summary>
            /// The cancellation session manager and this progress object are hashed first, because
            /// GetHashCode walks the fields from last to first.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Program.CalculationProgressVM _calculationProgressVM;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string title
            {
                get
                {
                    return this._title;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Program.ProcessingDisplay processingDisplay
            {
                get
                {
                    return this._processingDisplay;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpValueOption<Annotations.DatasetModel> dataset
            {
                get
                {
                    return this._dataset;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Controls.SuperListBoxController timelineListBox
            {
                get
                {
                    return this._timelineListBox;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Controls.SuperListBoxController reportTableOfContentsListBox
            {
                get
                {
                    return this._reportTableOfContentsListBox;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public Controls.SuperListBoxController ganttGridListBox
            {
                get
                {
                    return this._ganttGridListBox;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public Da.Shared.Screen screen
            {
                get
                {
                    return this._screen;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public bool isNetworkScreenEnabled
            {
                get
                {
                    return this._isNetworkScreenEnabled;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpValueOption<DatasetManagement.OpenProjectModel> openProjectModel
            {
                get
                {
                    return this._openProjectModel;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public bool isShuttingDown
            {
                get
                {
                    return this._isShuttingDown;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public Program.CancellationSessionManager cancellationSessionManager
            {
                get
                {
                    return this._cancellationSessionManager;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public Program.CalculationProgressVM calculationProgressVM
            {
                get
                {
                    return this._calculationProgressVM;
                }
            }

            /// <summary>
            /// Assigns each argument to its field one for one, with no checks. A null reference
            /// passes through, and GetHashCode later dereferences _processingDisplay and _screen,
            /// so those two need real values.
            /// </summary>
            public Model(string title, Program.ProcessingDisplay processingDisplay, FSharpValueOption<Annotations.DatasetModel> dataset, Controls.SuperListBoxController timelineListBox, Controls.SuperListBoxController reportTableOfContentsListBox, Controls.SuperListBoxController ganttGridListBox, Da.Shared.Screen screen, bool isNetworkScreenEnabled, FSharpValueOption<DatasetManagement.OpenProjectModel> openProjectModel, bool isShuttingDown, Program.CancellationSessionManager cancellationSessionManager, Program.CalculationProgressVM calculationProgressVM)
            {
                this._title = title;
                this._processingDisplay = processingDisplay;
                this._dataset = dataset;
                this._timelineListBox = timelineListBox;
                this._reportTableOfContentsListBox = reportTableOfContentsListBox;
                this._ganttGridListBox = ganttGridListBox;
                this._screen = screen;
                this._isNetworkScreenEnabled = isNetworkScreenEnabled;
                this._openProjectModel = openProjectModel;
                this._isShuttingDown = isShuttingDown;
                this._cancellationSessionManager = cancellationSessionManager;
                this._calculationProgressVM = calculationProgressVM;
            }

            public override string ToString()
            {
                // Formats the whole record with F#'s structured "%+A" printer, so every field
                // appears in the text.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Program.Model, string>>(new PrintfFormat<FSharpFunc<Program.Model, string>, Unit, string, string, Program.Model>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Mixes fields from the last one (calculationProgressVM) back to the first (title).
            /// Each step computes num = -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt;
            /// 2)). Starting from num = 0, the first step gives -1640531527 + h, where h is the
            /// progress object's hash. Booleans add 1 or 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var num = 0;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Program.CalculationProgressVM>((comp), this._calculationProgressVM) + (num << 6) + (num >> 2));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Program.CancellationSessionManager>((comp), this._cancellationSessionManager) + (num << 6) + (num >> 2));
                    num = -1640531527 + ((this._isShuttingDown ? 1 : 0) + (num << 6) + (num >> 2));
                    // Value options hash through their own GetHashCode(comp), so ValueNone and
                    // ValueSome give different contributions.
                    num = -1640531527 + (this._openProjectModel.GetHashCode(comp) + (num << 6) + (num >> 2));
                    num = -1640531527 + ((this._isNetworkScreenEnabled ? 1 : 0) + (num << 6) + (num >> 2));
                    // Called directly on the field, so a null screen would throw here rather than
                    // hash to 0.
                    num = -1640531527 + (this._screen.GetHashCode(comp) + (num << 6) + (num >> 2));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Controls.SuperListBoxController>((comp), this._ganttGridListBox) + (num << 6) + (num >> 2));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Controls.SuperListBoxController>((comp), this._reportTableOfContentsListBox) + (num << 6) + (num >> 2));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Controls.SuperListBoxController>((comp), this._timelineListBox) + (num << 6) + (num >> 2));
                    num = -1640531527 + (this._dataset.GetHashCode(comp) + (num << 6) + (num >> 2));
                    // Dereferences _processingDisplay, so a record built with a null display
                    // cannot be hashed.
                    num = -1640531527 + (this._processingDisplay.GetHashCode(comp) + (num << 6) + (num >> 2));
                    // The title uses the string's own hash rather than comp, and a null title
                    // counts as 0.
                    num = -1640531527 + ((this._title == null ? 0 : this._title.GetHashCode()) + (num << 6) + (num >> 2));
                    return num;
                }
                return 0;
            }

            /// <summary>
            /// Compares title, processing display, dataset and timeline controller in that order
            /// and stops at the first mismatch. If all four match, the result comes from
            /// Program.modelEqualsFromReportListBox, which is given both records and the comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Program.Model model = obj as Program.Model;
                    if (model != null)
                    {
                        // string.Equals is ordinal and treats two null titles as equal. The
                        // processing display is compared with the comp-taking Equals shown above.
                        return string.Equals(this._title, model._title) && this._processingDisplay.Equals(model._processingDisplay, comp) && this._dataset.Equals(model._dataset, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Controls.SuperListBoxController>(comp, this._timelineListBox, model._timelineListBox) && Program.modelEqualsFromReportListBox(this, model, comp, null);
                    }
                    return false;
                }
                return obj is null;
            }

            /// <summary>
            /// The typed path checks only title and processing display itself. If both match, the
            /// answer comes from Program.modelEqualsFromDataset with both records.
            /// </summary>
            public bool Equals(Program.Model obj)
            {
                bool result;
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this._title, obj._title))
                        {
                            // Calls the typed ProcessingDisplay.Equals, so a null
                            // _processingDisplay on this side throws instead of returning false.
                            if (this._processingDisplay.Equals(obj._processingDisplay))
                            {
                                result = Program.modelEqualsFromDataset(this, obj, null);
                                return result;
                            }
                        }
                        result = false;
                        return result;
                    }
                    result = false;
                    return result;
                }
                // A null receiver equals only a null argument.
                result = obj is null;
                return result;
            }

            public sealed override bool Equals(object obj)
            {
                // Anything that is not a Model, including null, gives false without reaching the
                // typed comparison.
                Program.Model model = obj as Program.Model;
                return model != null && this.Equals(model);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public partial class RestorationStep : IEquatable<Program.RestorationStep>, IStructuralEquatable, IComparable<Program.RestorationStep>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number: 0 NoRestoration, 1 RestorePrevTitle, 2 RestoreBackwardPassTarget, 3
            /// RestoreNearCriticalMax. Tests, hashing and ordering all read this number.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// The payload-free cases are built once and shared, so every NoRestoration is the same
            /// instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Program.RestorationStep _unique_NoRestoration = new Program.RestorationStep(0);

            /// <summary>
            /// Shared instance for the other payload-free case, with tag 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Program.RestorationStep _unique_RestoreNearCriticalMax = new Program.RestorationStep(3);
            /// <summary>
            /// Internal, so outside code gets values only through the static properties and New
            /// factory methods.
            /// </summary>
            [DebuggerNonUserCode]
            internal RestorationStep(int _tag) 
            {
                this._tag = _tag;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Program.RestorationStep NoRestoration
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get
                {
                    return Program.RestorationStep._unique_NoRestoration;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNoRestoration
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 0;
                }
            }

            /// <summary>
            /// Each call makes a new instance of the title case. Equality between two such values
            /// depends on their text, not their identity.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Program.RestorationStep NewRestorePrevTitle(string item)
            {
                return new Program.RestorationStep.RestorePrevTitle(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRestorePrevTitle
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            /// <summary>
            /// Builds the tag-2 case from a backward-pass target and an element handle. CompareTo
            /// orders these two parts in that sequence.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Program.RestorationStep NewRestoreBackwardPassTarget(Primavera.Scheduling.Engine.BackwardPassTarget item1, Da.Shared.ElementHandle item2)
            {
                return new Program.RestorationStep.RestoreBackwardPassTarget(item1, item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRestoreBackwardPassTarget
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 2;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Program.RestorationStep RestoreNearCriticalMax
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                get
                {
                    return Program.RestorationStep._unique_RestoreNearCriticalMax;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRestoreNearCriticalMax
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
            /// Backs the DebuggerDisplay attribute on this type. The ",nq" suffix there makes the
            /// debugger show the returned text without surrounding quotes.
            /// </summary>
            [CompilerGenerated]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Program.RestorationStep, string>>(new PrintfFormat<FSharpFunc<Program.RestorationStep, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Program.RestorationStep, string>>(new PrintfFormat<FSharpFunc<Program.RestorationStep, string>, Unit, string, string, Program.RestorationStep>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders null before any value, then by tag, then by payload within the same tag. For
            /// example, NoRestoration against RestoreNearCriticalMax returns 0 - 3 = -3.
            /// </summary>
            public int CompareTo(Program.RestorationStep obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        var num = this._tag;
                        var tag = obj._tag;
                        if (num == tag)
                        {
                            switch (this.Tag)
                            {
                                case 1:
                                {
                                    var restorePrevTitle = (Program.RestorationStep.RestorePrevTitle)this;
                                    var restorePrevTitle2 = (Program.RestorationStep.RestorePrevTitle)obj;
                                    // Title steps are ordered by ordinal, case-sensitive character
                                    // comparison of their text.
                                    return string.CompareOrdinal(restorePrevTitle.item, restorePrevTitle2.item);
                                }
                                case 2:
                                {
                                    var restoreBackwardPassTarget = (Program.RestorationStep.RestoreBackwardPassTarget)this;
                                    var restoreBackwardPassTarget2 = (Program.RestorationStep.RestoreBackwardPassTarget)obj;
                                    // The backward-pass target is compared first. The element
                                    // handle is compared only when the targets are equal, which
                                    // gives a lexicographic order over the pair.
                                    var comparer = LanguagePrimitives.GenericComparer;
                                    var num2 = restoreBackwardPassTarget.item1.CompareTo(restoreBackwardPassTarget2.item1, comparer);
                                    if (num2 < 0)
                                    {
                                        return num2;
                                    }
                                    if (num2 > 0)
                                    {
                                        return num2;
                                    }
                                    comparer = LanguagePrimitives.GenericComparer;
                                    return restoreBackwardPassTarget.item2.CompareTo(restoreBackwardPassTarget2.item2, comparer);
                                }
                                // Tags 0 and 3 carry no payload, so two values with the same tag
                                // compare as equal.
                                default:
                                    return 0;
                            }
                        }
                        // The tags are small non-negative numbers, so their difference gives a
                        // correctly signed result.
                        return num - tag;
                    }
                    // A non-null value sorts after a null argument.
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The cast turns a null argument into null, which makes the typed overload return 1.
            /// An object of any other type makes the cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Program.RestorationStep)obj);
            }
        }
    }
}
