/*
 * Defines the message types for dataset management as F# union types. ExternalMsg has two
 * data-carrying cases, DatasetLoaded and ErrorOccurred, each a nested subclass with readonly
 * fields and a debugger proxy. Msg keeps its case number in an integer tag. Cases without data are
 * shared singletons held in static fields. Cases with data are built through New* factory methods
 * that construct nested subclasses. Each Is* property tests the tag against its own case number,
 * so callers can branch on a message without type checks.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Da {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class DatasetManagement {
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class ExternalMsg : IEquatable<ExternalMsg>, IStructuralEquatable {
      /// <summary>
      /// Case of ExternalMsg that carries a dataset id, a dataset name and the loaded dataset. Its
      /// CompilationMapping attributes give it case index 1.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(ExternalMsg.DatasetLoadedDebugView))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class DatasetLoaded : ExternalMsg {
        /// <summary>
        /// The backing fields are hidden from the debugger so that DatasetLoadedDebugView, named in
        /// DebuggerTypeProxy above, is what the debugger shows instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Guid _datasetId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _datasetName;
        /// <summary>
        /// The third field has no label of its own, so both the field and its property carry
        /// positional names, item3 and Item3.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DelayCalculation.LoadedDataset item3;
        /// <summary>
        /// Field mapping (1, 0) means case 1, field position 0. datasetName is position 1 and Item3
        /// is position 2, which is the order the constructor takes them in.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public Guid datasetId {
          [DebuggerNonUserCode]
          get { return this._datasetId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public string datasetName {
          [DebuggerNonUserCode]
          get { return this._datasetName; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        [DebuggerNonUserCode]
        public DelayCalculation.LoadedDataset Item3 {
          [DebuggerNonUserCode]
          get { return this.item3; }
        }
        /// <summary>
        /// Internal, so only this assembly can build the case. Each argument is stored as given,
        /// with no null check, into a readonly field that cannot change after construction.
        /// </summary>
        [DebuggerNonUserCode]
        internal DatasetLoaded(Guid _datasetId, string _datasetName, DelayCalculation.LoadedDataset item3) {
          this._datasetId = _datasetId;
          this._datasetName = _datasetName;
          this.item3 = item3;
        }
      }
      /// <summary>
      /// Case 2 of ExternalMsg, carrying a single exception as its payload.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(ExternalMsg.ErrorOccurredDebugView))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class ErrorOccurred : ExternalMsg {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Exception item;
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Exception Item {
          [DebuggerNonUserCode]
          get { return this.item; }
        }
        /// <summary>
        /// Stores the exception as given; nothing here checks it for null.
        /// </summary>
        [DebuggerNonUserCode]
        internal ErrorOccurred(Exception item) { this.item = item; }
      }

      /// <summary>
      /// Debugger proxy for the CloseDialog case. It only holds the instance in a hidden field and
      /// exposes no properties, so the debugger has no fields to list for that case.
      /// </summary>
      [SpecialName]
      internal class CloseDialogDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal _CloseDialog _obj;
        [DebuggerNonUserCode]
        public CloseDialogDebugView(_CloseDialog obj) {
          _obj = obj;
        }
      }
      /// <summary>
      /// Debugger proxy for DatasetLoaded. It reads the internal fields of the instance directly
      /// and republishes them under the same names and field mappings as the case's own properties.
      /// </summary>
      [SpecialName]
      internal class DatasetLoadedDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExternalMsg.DatasetLoaded _obj;
        [DebuggerNonUserCode]
        public DatasetLoadedDebugView(ExternalMsg.DatasetLoaded obj) {
          _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public Guid datasetId {
          [DebuggerNonUserCode]
          get { return _obj._datasetId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public string datasetName {
          [DebuggerNonUserCode]
          get { return _obj._datasetName; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        [DebuggerNonUserCode]
        public DelayCalculation.LoadedDataset Item3 {
          [DebuggerNonUserCode]
          get { return _obj.item3; }
        }
      }
      /// <summary>
      /// Debugger proxy for ErrorOccurred that exposes the wrapped exception under the case's own
      /// property name and mapping.
      /// </summary>
      [SpecialName]
      internal class ErrorOccurredDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExternalMsg.ErrorOccurred _obj;
        [DebuggerNonUserCode]
        public ErrorOccurredDebugView(ExternalMsg.ErrorOccurred obj) {
          _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Exception Item {
          [DebuggerNonUserCode]
          get { return _obj.item; }
        }
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class Msg : IEquatable<Msg>, IStructuralEquatable {
      /// <summary>
      /// Case number of this message, from 0 to 22 in this file. Every Is* property compares Tag
      /// against one fixed value of it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Returns the one shared instance built with tag 0, so every use of LoadDialog yields the
      /// same object and no new allocation.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg LoadDialog { [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get { return _unique_LoadDialog; } }
      /// <summary>
      /// True only when Tag equals 0. The other Is* properties follow the same pattern with their
      /// own case numbers.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsLoadDialog { [DebuggerNonUserCode]
      get { return Tag == 0; } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg CancelDialog { [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get { return _unique_CancelDialog; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCancelDialog { [DebuggerNonUserCode]
      get { return Tag == 1; } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg BrowseForFiles { [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get { return _unique_BrowseForFiles; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsBrowseForFiles { [DebuggerNonUserCode]
      get { return Tag == 2; } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg BrowseForFolder { [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get { return _unique_BrowseForFolder; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsBrowseForFolder { [DebuggerNonUserCode]
      get { return Tag == 3; } }
      /// <summary>
      /// Case 4. The payload is an FSharpOption, so a message can arrive with no array at all.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      public static Msg NewBrowseForFilesCompleted(FSharpOption<string[]> item) {
        return new Msg.BrowseForFilesCompleted(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsBrowseForFilesCompleted { [DebuggerNonUserCode]
      get { return Tag == 4; } }
      /// <summary>
      /// Case 5. As in case 4, the option lets the message carry either one path string or none.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      public static Msg NewBrowseForFolderCompleted(FSharpOption<string> item) {
        return new Msg.BrowseForFolderCompleted(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsBrowseForFolderCompleted { [DebuggerNonUserCode]
      get { return Tag == 5; } }
      /// <summary>
      /// Case 6. The array is passed straight to the case constructor; nothing here checks it for
      /// null or emptiness.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      public static Msg NewDropFiles(string[] item) { return new Msg.DropFiles(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsDropFiles { [DebuggerNonUserCode]
      get { return Tag == 6; } }
      /// <summary>
      /// Case 7 carries a single integer.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      public static Msg NewRemoveNode(int item) { return new Msg.RemoveNode(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsRemoveNode { [DebuggerNonUserCode]
      get { return Tag == 7; } }
      /// <summary>
      /// Case 8 carries two values, an integer and a flag. For example, NewSetNodeIsActive(3, true)
      /// builds a SetNodeIsActive, and IsSetNodeIsActive on it tests Tag against 8.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      public static Msg NewSetNodeIsActive(int item1, bool item2) { return new Msg.SetNodeIsActive(item1, item2); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsSetNodeIsActive { [DebuggerNonUserCode]
      get { return Tag == 8; } }
      /// <summary>
      /// Case 9 has the same shape as case 8, an integer plus a flag, but a different case number,
      /// so the two Is* properties tell them apart.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      public static Msg NewSetSnapshotIsActive(int item1, bool item2) {
        return new Msg.SetSnapshotIsActive(item1, item2);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsSetSnapshotIsActive { [DebuggerNonUserCode]
      get { return Tag == 9; } }
      /// <summary>
      /// Tag 10 is a data-less case inside the numbered range, so it is a shared singleton like
      /// tags 0 to 3.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg OpenNewDataset { [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      get { return _unique_OpenNewDataset; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsOpenNewDataset { [DebuggerNonUserCode]
      get { return Tag == 10; } }
      /// <summary>
      /// Case 11 carries a single integer.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      public static Msg NewOpenStoredDataset(int item) { return new Msg.OpenStoredDataset(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsOpenStoredDataset { [DebuggerNonUserCode]
      get { return Tag == 11; } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg RequestQuickLoad { [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      get { return _unique_RequestQuickLoad; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsRequestQuickLoad { [DebuggerNonUserCode]
      get { return Tag == 12; } }
      /// <summary>
      /// Case 13 carries an integer, while its completion, case 14, carries an OpenProjectModel
      /// instead.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      public static Msg NewRemoveStoredDataset(int item) { return new Msg.RemoveStoredDataset(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsRemoveStoredDataset { [DebuggerNonUserCode]
      get { return Tag == 13; } }
      /// <summary>
      /// Case 14 wraps an OpenProjectModel, as case 19 also does.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      public static Msg NewRemoveStoredDatasetCompleted(OpenProjectModel item) {
        return new Msg.RemoveStoredDatasetCompleted(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsRemoveStoredDatasetCompleted { [DebuggerNonUserCode]
      get { return Tag == 14; } }
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      public static Msg NewUpdateAnalysisSetName(string item) { return new Msg.UpdateAnalysisSetName(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsUpdateAnalysisSetName { [DebuggerNonUserCode]
      get { return Tag == 15; } }
      /// <summary>
      /// Tag 16 is another shared singleton; its result arrives as case 17 on success or case 18 on
      /// failure.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg LoadDataset { [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
      get { return _unique_LoadDataset; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsLoadDataset { [DebuggerNonUserCode]
      get { return Tag == 16; } }
      [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
      public static Msg NewLoadDatasetSucceeded(DelayCalculation.LoadedDataset item) { return new Msg.LoadDatasetSucceeded(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsLoadDatasetSucceeded { [DebuggerNonUserCode]
      get { return Tag == 17; } }
      /// <summary>
      /// Case 18 wraps a DelayCalculation.LoadFailureInfo, where case 17 carries the LoadedDataset
      /// on success.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
      public static Msg NewLoadDatasetFailed(DelayCalculation.LoadFailureInfo item) { return new Msg.LoadDatasetFailed(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsLoadDatasetFailed { [DebuggerNonUserCode]
      get { return Tag == 18; } }
      [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
      public static Msg NewOperationCompleted(OpenProjectModel item) { return new Msg.OperationCompleted(item); }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsOperationCompleted { [DebuggerNonUserCode]
      get { return Tag == 19; } }
      /// <summary>
      /// Case 20 wraps the model in an option, so the message can arrive with no model.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
      public static Msg NewOperationCompletedOrCanceled(FSharpOption<OpenProjectModel> item) {
        return new Msg.OperationCompletedOrCanceled(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsOperationCompletedOrCanceled { [DebuggerNonUserCode]
      get { return Tag == 20; } }
      /// <summary>
      /// Case 21 wraps an ExternalMsg, which nests the two-case union above inside Msg.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
      public static Msg NewExternal(ExternalMsg item) { return new Msg.External(item); }
      /// <summary>
      /// Internal constructor that sets only the tag. The static singleton fields below call it
      /// directly with their fixed case numbers.
      /// </summary>
      [DebuggerNonUserCode]
      internal Msg(int _tag) { this._tag = _tag; }

      /// <summary>
      /// The singletons are built once during static initialisation. Their tag values must match
      /// the numbers tested by the matching Is* properties, or those properties would report the
      /// wrong case.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_LoadDialog = new Msg(0);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_CancelDialog = new Msg(1);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_BrowseForFiles = new Msg(2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_BrowseForFolder = new Msg(3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_OpenNewDataset = new Msg(10);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_RequestQuickLoad = new Msg(12);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_LoadDataset = new Msg(16);
      /// <summary>
      /// NoOp takes tag 22, one past External's case number 21, and like the other data-less cases
      /// it is a single shared instance.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_NoOp = new Msg(22);
    }
  }
}
