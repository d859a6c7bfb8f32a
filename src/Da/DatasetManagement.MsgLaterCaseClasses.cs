/*
 * Defines more cases of the Msg union. Each case is a serializable subclass of Msg that passes a
 * fixed case tag to the base constructor and keeps its payload in readonly fields behind read-only
 * properties. The payloads are an index with an active flag, a stored dataset index, a name
 * string, a loaded dataset or load failure, a project model (plain or optional), or an external
 * message. Constructors are internal, so these values are built only inside the assembly. Each
 * case's tag matches the first number in its properties' CompilationMapping attributes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Da {
    public static partial class DatasetManagement {
        public partial class Msg : IEquatable<Msg>, IStructuralEquatable {
            /// <summary>
            /// Holds an integer and a flag. Tag 8 goes to the base constructor and is repeated in
            /// both CompilationMapping attributes below, so change all three together.
            /// </summary>
            [Serializable]
            public class SetNodeIsActive : Msg {
                internal readonly int item1;
                internal readonly bool item2;

                [DebuggerNonUserCode]
                internal SetNodeIsActive(int item1, bool item2) : base(8) {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Marks this property as field 0 of case 8. The second argument is the field's
                /// position, so Item2 below carries 1.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                [DebuggerNonUserCode]
                public int Item1 => item1;

                [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
                [DebuggerNonUserCode]
                public bool Item2 => item2;
            }

            /// <summary>
            /// Same shape as SetNodeIsActive but tagged 9. Its two attributes carry 9 with
            /// positions 0 and 1.
            /// </summary>
            [Serializable]
            public class SetSnapshotIsActive : Msg {
                internal readonly int item1;
                internal readonly bool item2;

                [DebuggerNonUserCode]
                internal SetSnapshotIsActive(int item1, bool item2) : base(9) {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                [DebuggerNonUserCode]
                public int Item1 => item1;

                [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
                [DebuggerNonUserCode]
                public bool Item2 => item2;
            }

            /// <summary>
            /// A single-field case exposes its payload as Item rather than Item1. Its
            /// CompilationMapping position is 0.
            /// </summary>
            [Serializable]
            public class OpenStoredDataset : Msg {
                internal readonly int item;

                [DebuggerNonUserCode]
                internal OpenStoredDataset(int item) : base(11) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                [DebuggerNonUserCode]
                public int Item => item;
            }

            [Serializable]
            public class RemoveStoredDataset : Msg {
                internal readonly int item;

                [DebuggerNonUserCode]
                internal RemoveStoredDataset(int item) : base(13) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                [DebuggerNonUserCode]
                public int Item => item;
            }

            /// <summary>
            /// Carries an OpenProjectModel under tag 14. The reference is stored as given, with no
            /// null check.
            /// </summary>
            [Serializable]
            public class RemoveStoredDatasetCompleted : Msg {
                internal readonly DatasetManagement.OpenProjectModel item;

                [DebuggerNonUserCode]
                internal RemoveStoredDatasetCompleted(DatasetManagement.OpenProjectModel item) : base(14) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                [DebuggerNonUserCode]
                public DatasetManagement.OpenProjectModel Item => item;
            }

            /// <summary>
            /// The name string is kept exactly as passed. Null or empty values are not rejected
            /// here.
            /// </summary>
            [Serializable]
            public class UpdateAnalysisSetName : Msg {
                internal readonly string item;

                [DebuggerNonUserCode]
                internal UpdateAnalysisSetName(string item) : base(15) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                [DebuggerNonUserCode]
                public string Item => item;
            }

            /// <summary>
            /// Tag 17 wraps a DelayCalculation.LoadedDataset. It pairs with LoadDatasetFailed,
            /// which uses tag 18.
            /// </summary>
            [Serializable]
            public class LoadDatasetSucceeded : Msg {
                internal readonly DelayCalculation.LoadedDataset item;

                [DebuggerNonUserCode]
                internal LoadDatasetSucceeded(DelayCalculation.LoadedDataset item) : base(17) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                [DebuggerNonUserCode]
                public DelayCalculation.LoadedDataset Item => item;
            }

            /// <summary>
            /// Tag 18 carries a DelayCalculation.LoadFailureInfo instead of a dataset.
            /// </summary>
            [Serializable]
            public class LoadDatasetFailed : Msg {
                internal readonly DelayCalculation.LoadFailureInfo item;

                [DebuggerNonUserCode]
                internal LoadDatasetFailed(DelayCalculation.LoadFailureInfo item) : base(18) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                [DebuggerNonUserCode]
                public DelayCalculation.LoadFailureInfo Item => item;
            }

            /// <summary>
            /// Same payload type as RemoveStoredDatasetCompleted, but tag 19 keeps the two cases
            /// distinct.
            /// </summary>
            [Serializable]
            public class OperationCompleted : Msg {
                internal readonly DatasetManagement.OpenProjectModel item;

                [DebuggerNonUserCode]
                internal OperationCompleted(DatasetManagement.OpenProjectModel item) : base(19) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                [DebuggerNonUserCode]
                public DatasetManagement.OpenProjectModel Item => item;
            }

            /// <summary>
            /// Item is an F# option: Some holds a model and None holds none. F# represents None as
            /// null at runtime, so test it with FSharpOption's IsSome or IsNone rather than
            /// dereferencing it.
            /// </summary>
            [Serializable]
            public class OperationCompletedOrCanceled : Msg {
                internal readonly Microsoft.FSharp.Core.FSharpOption<DatasetManagement.OpenProjectModel> item;

                [DebuggerNonUserCode]
                internal OperationCompletedOrCanceled(Microsoft.FSharp.Core.FSharpOption<DatasetManagement.OpenProjectModel> item) : base(20) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                [DebuggerNonUserCode]
                public Microsoft.FSharp.Core.FSharpOption<DatasetManagement.OpenProjectModel> Item => item;
            }

            /// <summary>
            /// Wraps a DatasetManagement.ExternalMsg inside Msg under tag 21, the highest tag among
            /// these cases.
            /// </summary>
            [Serializable]
            public class External : Msg {
                internal readonly DatasetManagement.ExternalMsg item;

                [DebuggerNonUserCode]
                internal External(DatasetManagement.ExternalMsg item) : base(21) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                [DebuggerNonUserCode]
                public DatasetManagement.ExternalMsg Item => item;
            }
        }
    }
}
