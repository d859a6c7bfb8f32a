/*
 * Names the kind of a synthetic event without its data. It is a value type holding only an integer
 * tag from 0 to 14, in the same order as the SyntheticEvent and AnnotatedSyntheticEvent cases.
 * Each static kind property builds a fresh value with its tag, the Is... properties and Tag read
 * the tag back, and equality, hashing and ordering look at nothing but the tag.
 * SyntheticEventKindModule turns a kind into the shared RevisionKind enum.
 */
namespace Da
{
    using global::System;
    using global::System.Collections;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.Serialization;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Reflection;
    
    /// <summary>
    /// As a value type, default(SyntheticEventKind), a new array element or an unassigned field of
    /// this type has tag 0. Such a value therefore tests equal to StructureChangedKind and reports
    /// IsStructureChangedKind as true.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size=1, CharSet=global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public struct SyntheticEventKind : global::System.IEquatable<SyntheticEventKind>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SyntheticEventKind>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Internal and not readonly, so code in this assembly can reassign it. Every member reads
        /// the current value, and the module switches send a tag outside 0 to 14 to their fallback
        /// arms.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _tag;
        
        /// <summary>
        /// Each kind property returns a new value on every get rather than a cached instance. For
        /// example, StructureChangedKind.Tag is 0, and comparing two results of this property
        /// returns 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind StructureChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get => new SyntheticEventKind(0, false);
        }
        
        /// <summary>
        /// Each Is... property is a plain tag test, so IsStructureChangedKind is also true for a
        /// default-initialised value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsStructureChangedKind => this._tag == 0;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind StructureInvertedKind
        {
            // The argument after the tag is a zero or default value of a different type for each
            // kind, which selects a different constructor overload. The stored value depends only
            // on the first argument, 1 here.
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            get => new SyntheticEventKind(1, (byte)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsStructureInvertedKind => this._tag == 1;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind CalendarEditedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            get => new SyntheticEventKind(2, (sbyte)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsCalendarEditedKind => this._tag == 2;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind CalendarReassignedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
            get => new SyntheticEventKind(3, '\0');
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsCalendarReassignedKind => this._tag == 3;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ActivityTypeChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
            get => new SyntheticEventKind(4, (short)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsActivityTypeChangedKind => this._tag == 4;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ConstraintChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
            get => new SyntheticEventKind(5, 0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsConstraintChangedKind => this._tag == 5;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ActualStartImproperlyChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
            get => new SyntheticEventKind(6, (ushort)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsActualStartImproperlyChangedKind => this._tag == 6;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ActualFinishImproperlyChangedKind
        {
            // From here the properties call overloads with two or three extra arguments, all zero
            // or false. Those arguments are discarded, so the tag alone decides the kind.
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
            get => new SyntheticEventKind(7, 0U, false);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsActualFinishImproperlyChangedKind => this._tag == 7;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ForecastDurationChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
            get => new SyntheticEventKind(8, 0U, (byte)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsForecastDurationChangedKind => this._tag == 8;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind SuspendResumeChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
            get => new SyntheticEventKind(9, 0U, (sbyte)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsSuspendResumeChangedKind => this._tag == 9;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ActivityWbsNodeChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
            get => new SyntheticEventKind(10, 0U, '\0');
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsActivityWbsNodeChangedKind => this._tag == 10;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind ActivityNameChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
            get => new SyntheticEventKind(11, 0U, (short)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsActivityNameChangedKind => this._tag == 11;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind LagChangedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 12)]
            get => new SyntheticEventKind(12, 0U, 0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsLagChangedKind => this._tag == 12;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind WbsNodeAddedOrRemovedKind
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
            get => new SyntheticEventKind(13, 0U, (ushort)0);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsWbsNodeAddedOrRemovedKind => this._tag == 13;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static SyntheticEventKind WbsNodeNameChangedKind
        {
            // The last kind, tag 14, built through the only overload with four parameters. The
            // result is a value whose tag is 14.
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 14)]
            get => new SyntheticEventKind(14, 0U, 0U, false);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsWbsNodeNameChangedKind => this._tag == 14;
        
        /// <summary>
        /// Every constructor overload stores only _tag and ignores its other parameters. The
        /// overloads differ only in parameter types, and each kind property calls a different one,
        /// so changing which overload a property uses has no effect on the value it returns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, bool a)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, byte a)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, sbyte a)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, char a)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, short a)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, int a)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, ushort a)
        {
            this._tag = _tag;
        }
        
        /// <summary>
        /// The three-parameter overloads behave exactly like the two-parameter ones: both extra
        /// arguments are ignored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, bool b)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, byte b)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, sbyte b)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, char b)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, short b)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, int b)
        {
            this._tag = _tag;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, ushort b)
        {
            this._tag = _tag;
        }
        
        /// <summary>
        /// Called only by WbsNodeNameChangedKind. Like the others, it keeps nothing but the tag.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SyntheticEventKind(int _tag, uint a, uint b, bool c)
        {
            this._tag = _tag;
        }
        
        /// <summary>
        /// Returns _tag unchanged. The module switches compare it against the Tags constants.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Tag => this._tag;
        /// <summary>
        /// Constants equal to the tags the kind properties pass to their constructors, usable as
        /// switch labels as in SyntheticEventKindModule.toSharedEnum.
        /// </summary>
        public static class Tags {
            public const int StructureChangedKind = 0;
            public const int StructureInvertedKind = 1;
            public const int CalendarEditedKind = 2;
            public const int CalendarReassignedKind = 3;
            public const int ActivityTypeChangedKind = 4;
            public const int ConstraintChangedKind = 5;
            public const int ActualStartImproperlyChangedKind = 6;
            public const int ActualFinishImproperlyChangedKind = 7;
            public const int ForecastDurationChangedKind = 8;
            public const int SuspendResumeChangedKind = 9;
            public const int ActivityWbsNodeChangedKind = 10;
            public const int ActivityNameChangedKind = 11;
            public const int LagChangedKind = 12;
            public const int WbsNodeAddedOrRemovedKind = 13;
            public const int WbsNodeNameChangedKind = 14;
        }
        
        /// <summary>
        /// Text for the DebuggerDisplay attribute on the struct. It uses the "%+0.8A" pattern of
        /// the F# core printf functions instead of ToString's "%+A".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal object __DebugDisplay()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SyntheticEventKind, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<SyntheticEventKind, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        
        /// <summary>
        /// Formats with the F# structured "%+A" pattern, building the formatter on each call.
        /// </summary>
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<SyntheticEventKind, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<SyntheticEventKind, string>, Unit, string, string, SyntheticEventKind>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Orders kinds by tag: equal tags give 0, and otherwise the result is the difference. For
        /// tags within 0 to 14, the result stays between -14 and 14.
        /// </summary>
        public int CompareTo(SyntheticEventKind obj)
        {
            int tag = this._tag;
            int tag2 = obj._tag;
            bool flag = tag == tag2;
            int result;
            if (flag)
            {
                result = 0;
            }
            else
            {
                // For example, LagChangedKind (12) against CalendarEditedKind (2) gives 10, and
                // the reverse gives -10.
                result = tag - tag2;
            }
            return result;
        }
        
        /// <summary>
        /// Unboxes obj. A null obj throws NullReferenceException and a boxed value of another type
        /// throws InvalidCastException, instead of returning an order.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((SyntheticEventKind)obj);
        }
        
        /// <summary>
        /// comp is never used, since the tag is the whole value. obj follows the same unboxing
        /// rules as in the overload above.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            SyntheticEventKind kind = (SyntheticEventKind)obj;
            int tag = this._tag;
            int tag2 = kind._tag;
            bool flag = tag == tag2;
            int result;
            if (flag)
            {
                result = 0;
            }
            else
            {
                result = tag - tag2;
            }
            return result;
        }
        
        /// <summary>
        /// Returns the tag itself and ignores comp, so the fifteen named kinds hash to 0 through 14
        /// and equal kinds always hash alike.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            return this._tag;
        }
        
        /// <summary>
        /// Passes the F# generic equality comparer, which the overload ignores, so GetHashCode()
        /// equals Tag.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Type-tests obj with the F# core TypeTestGeneric before unboxing, so null or another type
        /// gives false rather than throwing as CompareTo(object) does. comp is ignored.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            bool flag = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SyntheticEventKind>(obj);
            bool result;
            if (flag)
            {
                SyntheticEventKind kind = (SyntheticEventKind)obj;
                int tag = this._tag;
                int tag2 = kind._tag;
                result = (tag == tag2);
            }
            else
            {
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// Typed equality reads only the two tags and involves no boxing.
        /// </summary>
        public bool Equals(SyntheticEventKind obj)
        {
            int tag = this._tag;
            int tag2 = obj._tag;
            return tag == tag2;
        }
        
        /// <summary>
        /// Uses the same type test, then the typed Equals. For example, a boxed
        /// ConstraintChangedKind equals ConstraintChangedKind, but the boxed integer 5 does not,
        /// even though 5 is its tag.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool flag = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SyntheticEventKind>(obj);
            bool result;
            if (flag)
            {
                result = this.Equals((SyntheticEventKind)obj);
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
