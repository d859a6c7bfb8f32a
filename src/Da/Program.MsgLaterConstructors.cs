/*
 * Builds and tests the later cases of the Msg message union. Each case with data gets a static
 * New... factory that wraps its arguments in a nested case class, and each case without data gets
 * a static property that returns one stored instance. Every case also gets an Is... property that
 * compares the instance's Tag with the matching Program.Msg.Tags constant, so a caller can check a
 * message's case without a type test. All those checks share the private _tag field read by Tag.
 * ToString and __DebugDisplay render a message through FSharp.Core's printf-style formatting.
 */
namespace Da;

public static partial class Program {
    public partial class Msg : System.IEquatable<Program.Msg>, System.Collections.IStructuralEquatable {
        /// <summary>
        /// True only when Tag equals Tags.SetShowDelayAnnotations. DebuggerBrowsable Never hides
        /// this and every other Is... property from debugger variable windows, so inspect Tag there
        /// instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetShowDelayAnnotations {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetShowDelayAnnotations; }
        }

        /// <summary>
        /// CompilationMapping records this factory as union case 15 for FSharp.Core reflection. The
        /// numbers run from 15 to 41 through these members, one per case, in the order the cases
        /// appear. The bool goes unchanged to the SetShowNearCritical case class.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 15)]
        public static Program.Msg NewSetShowNearCritical(
            bool item
        ) {
            return new Program.Msg.SetShowNearCritical(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetShowNearCritical {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetShowNearCritical; }
        }

        /// <summary>
        /// Accepts any int, including zero and negative values. No range check happens here, so any
        /// bound on the threshold is left to whoever consumes the message.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 16)]
        public static Program.Msg NewSetNearCriticalThreshold(
            int item
        ) {
            return new Program.Msg.SetNearCriticalThreshold(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetNearCriticalThreshold {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetNearCriticalThreshold; }
        }

        /// <summary>
        /// Carries an int and a bool together as one message. Both go to the SetNodeExpansion case
        /// in argument order, item1 first.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 17)]
        public static Program.Msg NewSetNodeExpansion(
            int item1,
            bool item2
        ) {
            return new Program.Msg.SetNodeExpansion(
                item1,
                item2
              );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetNodeExpansion {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetNodeExpansion; }
        }

        /// <summary>
        /// Unlike most factories here, the parameters are named _isActive and
        /// _openSearchAutomatically. Both are bools, so a call that swaps them still compiles and
        /// has to be checked by eye.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 18)]
        public static Program.Msg NewSetIsFindActive(
            bool _isActive,
            bool _openSearchAutomatically
        ) {
            return new Program.Msg.SetIsFindActive(
                _isActive,
                _openSearchAutomatically
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetIsFindActive {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetIsFindActive; }
        }

        /// <summary>
        /// The argument is a value option, so ValueNone is a valid payload that differs from any
        /// handle. This factory forwards whichever form it gets without inspecting it.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 19)]
        public static Program.Msg NewSetActivityToFind(
            Microsoft.FSharp.Core.FSharpValueOption<Da.Shared.ElementHandle> item
        ) {
            return new Program.Msg.SetActivityToFind(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetActivityToFind {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetActivityToFind; }
        }

        /// <summary>
        /// Takes a plain ElementHandle rather than an option, so, unlike SetActivityToFind, this
        /// case has no ValueNone form.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 20)]
        public static Program.Msg NewSetTargetActivityView(
            Da.Shared.ElementHandle item
        ) {
            return new Program.Msg.SetTargetActivityView(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetTargetActivityView {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetTargetActivityView; }
        }

        /// <summary>
        /// Cases without data have no factory. This property returns the stored
        /// _unique_StartNearCriticalEdit instance instead of allocating, so repeated reads give the
        /// same reference while that field is unchanged. Here CompilationMapping sits on the getter
        /// rather than on the property and records case 21.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg StartNearCriticalEdit {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 21)]
            get {
                return Program.Msg._unique_StartNearCriticalEdit;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsStartNearCriticalEdit {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.StartNearCriticalEdit; }
        }

        /// <summary>
        /// Takes a double, while SetNearCriticalThreshold takes an int. NaN, infinity and negative
        /// values are forwarded as they are, since this method makes no check.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 22)]
        public static Program.Msg NewEditNearCritical(
            double item
        ) {
            return new Program.Msg.EditNearCritical(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsEditNearCritical {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.EditNearCritical; }
        }

        /// <summary>
        /// Another data-free case, read from its own stored instance. That instance is distinct
        /// from those of StartNearCriticalEdit and SubmitNearCriticalEdit, so each of the three has
        /// its own Tag and Is... test.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg CancelNearCriticalEdit {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 23)]
            get {
                return Program.Msg._unique_CancelNearCriticalEdit;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsCancelNearCriticalEdit {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.CancelNearCriticalEdit; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg SubmitNearCriticalEdit {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 24)]
            get {
                return Program.Msg._unique_SubmitNearCriticalEdit;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSubmitNearCriticalEdit {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SubmitNearCriticalEdit; }
        }

        /// <summary>
        /// Data-free like the edit cases above. Its getter returns _unique_ClearNearCritical under
        /// case number 25.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg ClearNearCritical {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 25)]
            get {
                return Program.Msg._unique_ClearNearCritical;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsClearNearCritical {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ClearNearCritical; }
        }

        /// <summary>
        /// This factory and the next take the same PartitionedDataset type. Only the case, and so
        /// the Tag, tells which event produced the dataset, so pick the factory that matches the
        /// trigger.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 26)]
        public static Program.Msg NewReanalysisCompletedAfterTargetChanged(
            DelayCalculation.PartitionedDataset item
        ) {
            return new Program.Msg.ReanalysisCompletedAfterTargetChanged(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsReanalysisCompletedAfterTargetChanged {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ReanalysisCompletedAfterTargetChanged; }
        }

        /// <summary>
        /// Same payload type as ReanalysisCompletedAfterTargetChanged, but
        /// IsReanalysisCompletedAfterNearCriticalEdit is true only for messages made here.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 27)]
        public static Program.Msg NewReanalysisCompletedAfterNearCriticalEdit(
            DelayCalculation.PartitionedDataset item
        ) {
            return new Program.Msg.ReanalysisCompletedAfterNearCriticalEdit(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsReanalysisCompletedAfterNearCriticalEdit {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ReanalysisCompletedAfterNearCriticalEdit; }
        }

        /// <summary>
        /// Forwards any int as the node number; negative or out-of-range values are not checked in
        /// this method.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 28)]
        public static Program.Msg NewSelectNetworkNode(
            int item
        ) {
            return new Program.Msg.SelectNetworkNode(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSelectNetworkNode {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SelectNetworkNode; }
        }

        /// <summary>
        /// Hands the array reference straight to the case constructor. This method makes no copy
        /// and no empty or null check.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 29)]
        public static Program.Msg NewSetAnnotationPages(
            Da.Shared.AnnotationPage[] item
        ) {
            return new Program.Msg.SetAnnotationPages(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsSetAnnotationPages {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.SetAnnotationPages; }
        }

        /// <summary>
        /// Carries no page index; together with NextAnnotationPage it names only a direction. No
        /// bound at the first or last page is checked here.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg PrevAnnotationPage {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 30)]
            get {
                return Program.Msg._unique_PrevAnnotationPage;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsPrevAnnotationPage {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.PrevAnnotationPage; }
        }

        /// <summary>
        /// Returns _unique_NextAnnotationPage, the counterpart of PrevAnnotationPage, under case
        /// 31.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg NextAnnotationPage {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 31)]
            get {
                return Program.Msg._unique_NextAnnotationPage;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsNextAnnotationPage {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.NextAnnotationPage; }
        }

        /// <summary>
        /// A value option of int lets the message carry ValueNone as well as an index.
        /// NewGoToGanttActivity takes the same type, so the two differ only in case and Tag.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 32)]
        public static Program.Msg NewGoToNetworkActivity(
            Microsoft.FSharp.Core.FSharpValueOption<int> item
        ) {
            return new Program.Msg.GoToNetworkActivity(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsGoToNetworkActivity {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.GoToNetworkActivity; }
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 33)]
        public static Program.Msg NewGoToGanttActivity(
            Microsoft.FSharp.Core.FSharpValueOption<int> item
        ) {
            return new Program.Msg.GoToGanttActivity(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsGoToGanttActivity {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.GoToGanttActivity; }
        }

        /// <summary>
        /// Three fields, passed in constructor order: the SyntheticEventKind, the int _keyNumber
        /// and the new RevisionKey. _keyNumber gets no range check here, so a negative or oversized
        /// number reaches the message unchanged.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 34)]
        public static Program.Msg NewChangeRevisionSortKey(
            SyntheticEventKind item1,
            int _keyNumber,
            Da.Shared.RevisionKey item3
        ) {
            return new Program.Msg.ChangeRevisionSortKey(
                item1,
                _keyNumber,
                item3
              );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsChangeRevisionSortKey {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ChangeRevisionSortKey; }
        }

        /// <summary>
        /// Takes the same first two fields as ChangeRevisionSortKey, but the third is a
        /// RevisionKeyDirection. A key and its direction therefore travel in separate cases, each
        /// with its own Tag.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 35)]
        public static Program.Msg NewChangeRevisionSortKeyDirection(
            SyntheticEventKind item1,
            int _keyNumber,
            Da.Shared.RevisionKeyDirection item3
        ) {
            return new Program.Msg.ChangeRevisionSortKeyDirection(
                item1,
                _keyNumber,
                item3
              );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsChangeRevisionSortKeyDirection {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ChangeRevisionSortKeyDirection; }
        }

        /// <summary>
        /// FlushLogs and FlushLogsCompleted are separate data-free cases, so a handler can tell a
        /// request from its completion by Tag alone.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg FlushLogs {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 36)]
            get {
                return Program.Msg._unique_FlushLogs;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsFlushLogs {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.FlushLogs; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg FlushLogsCompleted {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 37)]
            get {
                return Program.Msg._unique_FlushLogsCompleted;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsFlushLogsCompleted {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.FlushLogsCompleted; }
        }

        /// <summary>
        /// Exit and ShutDown are distinct cases with distinct stored instances and Tags. A test
        /// with IsExit does not match a ShutDown message, and the reverse holds too.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg Exit {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 38)]
            get {
                return Program.Msg._unique_Exit;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsExit {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.Exit; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg ShutDown {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 39)]
            get {
                return Program.Msg._unique_ShutDown;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsShutDown {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ShutDown; }
        }

        /// <summary>
        /// Accepts any System.Exception, subclasses included. The object is passed on as is, with
        /// no null check in this method.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 40)]
        public static Program.Msg NewErrorOccurred(
            System.Exception item
        ) {
            return new Program.Msg.ErrorOccurred(
                item
            );
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsErrorOccurred {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.ErrorOccurred; }
        }

        /// <summary>
        /// Case 41, the last number in this run. It carries nothing and, like the other data-free
        /// cases, comes from a stored instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Program.Msg NoOp {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 41)]
            get {
                return Program.Msg._unique_NoOp;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsNoOp {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == Program.Msg.Tags.NoOp; }
        }

        /// <summary>
        /// Every Is... property above reads this, so each test costs one int comparison against a
        /// Tags constant. Tag returns the private _tag field held by each instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int Tag {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this._tag; }
        }

        /// <summary>
        /// Builds a one-argument formatter from the pattern "%+0.8A" through PrintFormatToString,
        /// then applies it to this with Invoke. The string result is returned typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, string>, Microsoft.FSharp.Core.Unit, string, string, string>(
                    "%+0.8A"
                )
            ).Invoke(
                this
            );
        }

        /// <summary>
        /// Uses the same two-step formatting as __DebugDisplay but with "%+A". The formatter's type
        /// arguments differ only in the last one, which is Program.Msg here instead of string.
        /// Structured %A formatting prints the case name followed by its fields.
        /// </summary>
        public override string ToString() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Program.Msg, string>, Microsoft.FSharp.Core.Unit, string, string, Program.Msg>(
                    "%+A"
                )
            ).Invoke(
                this
            );
        }
    }
}
