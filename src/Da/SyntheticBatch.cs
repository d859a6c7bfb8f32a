/*
 * Defines an immutable batch value made of an id, an instant, a default-batch flag and an array of
 * events, and gives it value semantics: structural equality, hashing, ordering and a readable text
 * form. Both CompareTo overloads that take a batch or a comparer hand non-null pairs to
 * SyntheticBatchComparison, which orders batches by id, then instant, then flag, then events. The
 * Equals overloads check the same four fields in the same order and stop at the first mismatch.
 * GetHashCode mixes all four fields, so batches that are equal under the same comparer hash alike.
 * The events array reference is stored as passed, so equality, hashing and ordering see its
 * current contents.
 */
namespace Da
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Runtime.CompilerServices;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    
    /// <summary>
    /// Serializable, and marked as an F# record so F# code sees the four properties as record
    /// fields in the order given by their Field indexes.
    /// </summary>
    [global::System.Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class SyntheticBatch : global::System.IEquatable<SyntheticBatch>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SyntheticBatch>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The four backing fields are hidden from the debugger and exposed through read-only
        /// properties; they are internal so SyntheticBatchComparison can read them directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int idValue;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int instantValue;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool isDefaultBatchValue;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal SyntheticEvent[] eventsValue;
        
        /// <summary>
        /// Field indexes 0 to 3 fix the record's field order, which matches the constructor's
        /// parameter order.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int id
        {
            get
            {
                return this.idValue;
            }
        }
        
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public int instant
        {
            get
            {
                return this.instantValue;
            }
        }
        
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public bool isDefaultBatch
        {
            get
            {
                return this.isDefaultBatchValue;
            }
        }
        
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public SyntheticEvent[] events
        {
            get
            {
                return this.eventsValue;
            }
        }
        
        /// <summary>
        /// Performs no validation or copying: the events array is kept by reference, so later
        /// changes to its elements show through the events property.
        /// </summary>
        public SyntheticBatch(int id, int instant, bool isDefaultBatch, SyntheticEvent[] events)
        {
            this.idValue = id;
            this.instantValue = instant;
            this.isDefaultBatchValue = isDefaultBatch;
            this.eventsValue = events;
        }
        
        public override string ToString()
        {
            // The %+A format prints the record in structured form with field names, nested events
            // included.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<SyntheticBatch, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<SyntheticBatch, string>, Unit, string, string, SyntheticBatch>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Null sorts before any batch: a.CompareTo(null) returns 1, and two nulls compare as 0;
        /// only two non-null batches reach the field-by-field comparison.
        /// </summary>
        public int CompareTo(SyntheticBatch obj)
        {
            SyntheticBatch syntheticBatch = this;
            int result;
            if (syntheticBatch != null)
            {
                SyntheticBatch syntheticBatch2 = obj;
                if (syntheticBatch2 != null)
                {
                    result = SyntheticBatchComparison.Compare(this, obj, null);
                }
                else
                {
                    result = 1;
                }
            }
            else
            {
                result = ((obj != null) ? -1 : 0);
            }
            return result;
        }
        
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is not a SyntheticBatch; a null obj
            // casts fine and yields 1 from the overload above.
            return this.CompareTo((SyntheticBatch)obj);
        }
        
        /// <summary>
        /// The supplied comparer is used only for the events array; id, instant and the flag are
        /// always compared by their own CompareTo.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            SyntheticBatch syntheticBatch = (SyntheticBatch)obj;
            SyntheticBatch syntheticBatch2 = this;
            int result;
            if (syntheticBatch2 != null)
            {
                SyntheticBatch syntheticBatch3 = (SyntheticBatch)obj;
                if (syntheticBatch3 != null)
                {
                    result = SyntheticBatchComparison.CompareWith(comp, this, syntheticBatch, null);
                }
                else
                {
                    result = 1;
                }
            }
            else
            {
                result = ((obj != null) ? -1 : 0);
            }
            return result;
        }
        
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int result;
            if (this != null)
            {
                int num = 0;
                // Each step adds the fixed constant, the next field's hash and the running value
                // shifted left 6 and right 2; with num starting at 0 and events hashing to h, the
                // first step gives -1640531527 + h. Fields are folded in the order events, flag,
                // instant, id, and int overflow wraps in C#'s default unchecked context.
                num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<SyntheticEvent[]>(comp, this.eventsValue) + ((num << 6) + (num >> 2)));
                // The flag contributes 1 for true and 0 for false.
                num = -1640531527 + ((this.isDefaultBatchValue ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.instantValue + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.idValue + ((num << 6) + (num >> 2)));
                result = num;
            }
            else
            {
                result = 0;
            }
            return result;
        }
        
        public sealed override int GetHashCode()
        {
            // F#'s generic equality comparer hashes the events array by its elements, matching the
            // structural Equals below.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Fields are tested in the order id, instant, flag, events, so the events array is only
        /// compared when the three scalar fields already match; an obj that is not a SyntheticBatch
        /// gives false.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            bool result;
            if (this != null)
            {
                SyntheticBatch syntheticBatch = obj as SyntheticBatch;
                if (syntheticBatch != null)
                {
                    bool flag = this.idValue == syntheticBatch.idValue;
                    if (flag)
                    {
                        bool flag2 = this.instantValue == syntheticBatch.instantValue;
                        if (flag2)
                        {
                            bool flag3 = this.isDefaultBatchValue == syntheticBatch.isDefaultBatchValue;
                            if (flag3)
                            {
                                // Only the events comparison goes through comp, so a custom
                                // comparer affects the elements and not the scalar fields.
                                result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<SyntheticEvent[]>(comp, this.eventsValue, syntheticBatch.eventsValue);
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = (obj == null);
            }
            return result;
        }
        
        public bool Equals(SyntheticBatch obj)
        {
            bool result;
            if (this != null)
            {
                SyntheticBatch syntheticBatch = obj;
                if (syntheticBatch != null)
                {
                    bool flag = this.idValue == syntheticBatch.idValue;
                    if (flag)
                    {
                        bool flag2 = this.instantValue == syntheticBatch.instantValue;
                        if (flag2)
                        {
                            bool flag3 = this.isDefaultBatchValue == syntheticBatch.isDefaultBatchValue;
                            if (flag3)
                            {
                                // F# generic equality compares the two arrays element by element,
                                // not by reference.
                                result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<SyntheticEvent[]>(this.eventsValue, syntheticBatch.eventsValue);
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = (obj == null);
            }
            return result;
        }
        
        /// <summary>
        /// Null or any other type gives false before the typed Equals is called, so this overload
        /// never reaches its null branch.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SyntheticBatch syntheticBatch = obj as SyntheticBatch;
            bool result;
            if (syntheticBatch != null)
            {
                result = this.Equals(syntheticBatch);
            }
            else
            {
                result = false;
            }
            return result;
        }
    }

    /// <summary>The field-by-field comparison of <see cref="SyntheticBatch"/> (id, instant, isDefaultBatch, events).</summary>
    internal static class SyntheticBatchComparison
    {
        /// <summary>
        /// Uses F#'s default generic comparer for the events array; the third argument is ignored
        /// here and in CompareWith.
        /// </summary>
        internal static int Compare(SyntheticBatch x, SyntheticBatch y, object _) =>
            CompareWith(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, x, y, null);

        /// <summary>
        /// Lexicographic: the first field that differs decides, so batches with ids 3 and 5 return
        /// a negative value without looking at instant or events. Equal ids fall through to
        /// instant, then the flag, where false sorts before true. Both arguments must be non-null,
        /// which the CompareTo methods ensure before calling.
        /// </summary>
        internal static int CompareWith(global::System.Collections.IComparer comp, SyntheticBatch x, SyntheticBatch y, object _)
        {
            int c = x.idValue.CompareTo(y.idValue);
            if (c != 0) return c;
            c = x.instantValue.CompareTo(y.instantValue);
            if (c != 0) return c;
            c = x.isDefaultBatchValue.CompareTo(y.isDefaultBatchValue);
            if (c != 0) return c;
            // Reached only when id, instant and the flag are all equal; the events arrays are then
            // compared through comp.
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<SyntheticEvent[]>(comp, x.eventsValue, y.eventsValue);
        }
    }
}
