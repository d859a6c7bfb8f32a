/*
 * Models the target of a revision as a closed tagged union with five cases. Activity and WbsNode
 * each carry a CodeNamePair<string, string>, Relationship carries a RelationshipDescriptor,
 * Calendar carries a NameHolder, and StructureChange carries a StructureChangeCounts of four ints.
 * Values are built only through the New* factory methods, which call the internal case
 * constructors. Each case constructor passes a fixed integer to the base constructor, where it is
 * stored as _tag. Every comparison, equality and hashing method reads _tag first, casts both sides
 * to the matching case class, and hands that case's single payload to the F# core generic helpers.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Da
{
    /// <summary>
    /// Abstract root shared by the five nested case classes; its constructor is internal, so no
    /// type outside this assembly can add a case, and _tag alone tells which case an instance is.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class RevisionTargetProps : IEquatable<RevisionTargetProps>, IStructuralEquatable, IComparable<RevisionTargetProps>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case with tag 0, wrapping one CodeNamePair; it shares its payload type with WbsNode, but
        /// the differing tag keeps the two cases apart in equality and ordering.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RevisionTargetProps.ActivityProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Activity : RevisionTargetProps
        {
            /// <summary>
            /// Hidden from the debugger's field view; ActivityProxy shows the same value as Item
            /// instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly CodeNamePair<string, string> item;

            /// <summary>
            /// Internal, so outside callers go through NewActivity; passing 0 here is what makes
            /// IsActivity true and Tag return 0.
            /// </summary>
            [DebuggerNonUserCode]
            internal Activity(CodeNamePair<string, string> item)
                : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// Read-only accessor; the field is readonly and assigned only in the constructor, so
            /// the payload reference never changes after construction.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public CodeNamePair<string, string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case with tag 1, wrapping a RelationshipDescriptor whose five type arguments are all
        /// string.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RevisionTargetProps.RelationshipProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Relationship : RevisionTargetProps
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly RelationshipDescriptor<string, string, string, string, string> item;

            /// <summary>
            /// Passes 1 to the base constructor, matching the case 1 branches in CompareTo,
            /// GetHashCode and Equals.
            /// </summary>
            [DebuggerNonUserCode]
            internal Relationship(RelationshipDescriptor<string, string, string, string, string> item)
                : base(1)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public RelationshipDescriptor<string, string, string, string, string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case with tag 2; even when its CodeNamePair equals an Activity's pair, Equals returns
        /// false and CompareTo orders it after the Activity because the tags differ.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RevisionTargetProps.WbsNodeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class WbsNode : RevisionTargetProps
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly CodeNamePair<string, string> item;

            /// <summary>
            /// Passes 2 to the base constructor; reach it through NewWbsNode.
            /// </summary>
            [DebuggerNonUserCode]
            internal WbsNode(CodeNamePair<string, string> item)
                : base(2)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public CodeNamePair<string, string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case with tag 3, wrapping a NameHolder&lt;string&gt;.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RevisionTargetProps.CalendarProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Calendar : RevisionTargetProps
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly NameHolder<string> item;

            /// <summary>
            /// Passes 3 to the base constructor; reach it through NewCalendar.
            /// </summary>
            [DebuggerNonUserCode]
            internal Calendar(NameHolder<string> item)
                : base(3)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public NameHolder<string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case with tag 4, wrapping a StructureChangeCounts whose four type arguments are int.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RevisionTargetProps.StructureChangeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class StructureChange : RevisionTargetProps
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly StructureChangeCounts<int, int, int, int> item;

            /// <summary>
            /// Passes 4, the highest tag, to the base constructor, so a StructureChange sorts after
            /// every other case in CompareTo.
            /// </summary>
            [DebuggerNonUserCode]
            internal StructureChange(StructureChangeCounts<int, int, int, int> item)
                : base(4)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public StructureChangeCounts<int, int, int, int> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Activity, named by the DebuggerTypeProxy attribute on that class; it
        /// shows the hidden item field as a single Item property.
        /// </summary>
        [SpecialName]
        internal class ActivityProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal Activity _obj;

            /// <summary>
            /// The debugger constructs the proxy with the instance being inspected and keeps it in
            /// _obj.
            /// </summary>
            [DebuggerNonUserCode]
            public ActivityProxy(Activity obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public CodeNamePair<string, string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Relationship, exposing its hidden item field as Item.
        /// </summary>
        [SpecialName]
        internal class RelationshipProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal Relationship _obj;

            [DebuggerNonUserCode]
            public RelationshipProxy(Relationship obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public RelationshipDescriptor<string, string, string, string, string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for WbsNode; it has the same shape as ActivityProxy but is bound to the
        /// tag 2 case.
        /// </summary>
        [SpecialName]
        internal class WbsNodeProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal WbsNode _obj;

            [DebuggerNonUserCode]
            public WbsNodeProxy(WbsNode obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public CodeNamePair<string, string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Calendar, exposing its NameHolder payload.
        /// </summary>
        [SpecialName]
        internal class CalendarProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal Calendar _obj;

            [DebuggerNonUserCode]
            public CalendarProxy(Calendar obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public NameHolder<string> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for StructureChange, exposing its count payload.
        /// </summary>
        [SpecialName]
        internal class StructureChangeProxy
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal StructureChange _obj;

            [DebuggerNonUserCode]
            public StructureChangeProxy(StructureChange obj)
            {
                this._obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public StructureChangeCounts<int, int, int, int> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Case discriminator, always 0 to 4 because only the five case constructors set it. The
        /// Is* properties and Tag read it, and CompareTo orders unlike cases by it.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Called only by the nested case constructors, each with its own fixed tag.
        /// </summary>
        [DebuggerNonUserCode]
        internal RevisionTargetProps(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Factory for tag 0. The return type is the base class, so callers test IsActivity or Tag
        /// and then cast to reach Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static RevisionTargetProps NewActivity(CodeNamePair<string, string> item)
        {
            return new RevisionTargetProps.Activity(item);
        }

        /// <summary>
        /// True only for instances built by NewActivity, because only the Activity constructor
        /// passes 0.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsActivity
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 0;
            }
        }

        /// <summary>
        /// Factory for tag 1; the descriptor is stored as given, with no checks.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static RevisionTargetProps NewRelationship(RelationshipDescriptor<string, string, string, string, string> item)
        {
            return new RevisionTargetProps.Relationship(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRelationship
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 1;
            }
        }

        /// <summary>
        /// Factory for tag 2; it takes the same argument type as NewActivity, so the method chosen
        /// is the only thing that decides the case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static RevisionTargetProps NewWbsNode(CodeNamePair<string, string> item)
        {
            return new RevisionTargetProps.WbsNode(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWbsNode
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 2;
            }
        }

        /// <summary>
        /// Factory for tag 3.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static RevisionTargetProps NewCalendar(NameHolder<string> item)
        {
            return new RevisionTargetProps.Calendar(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCalendar
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 3;
            }
        }

        /// <summary>
        /// Factory for tag 4; the int counts are stored without any range checks.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static RevisionTargetProps NewStructureChange(StructureChangeCounts<int, int, int, int> item)
        {
            return new RevisionTargetProps.StructureChange(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStructureChange
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag == 4;
            }
        }

        /// <summary>
        /// Raw discriminator, useful for switching over cases: 0 Activity, 1 Relationship, 2
        /// WbsNode, 3 Calendar, 4 StructureChange.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attributes on this class and on each case; it formats the
        /// value with F# structured %A printing, using extra flags in the format string.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RevisionTargetProps, string>>(new PrintfFormat<FSharpFunc<RevisionTargetProps, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# %A structured formatting, so the text shows the case name followed by its
        /// payload.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RevisionTargetProps, string>>(new PrintfFormat<FSharpFunc<RevisionTargetProps, string>, Unit, string, string, RevisionTargetProps>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Typed ordering: a null argument sorts before any instance. Two non-null values are
        /// compared through the comparer-taking overload below, using the F# generic comparer.
        /// </summary>
        public int CompareTo(RevisionTargetProps obj)
        {
            var x = this;
            var y = obj;

            // x is this, so this branch is taken on every ordinary instance call; the else
            // branches cover only a null x.
            if (x != null)
            {
                if (y != null)
                {
                    return CompareTo(y, LanguagePrimitives.GenericComparer);
                }
                else
                {
                    return 1;
                }
            }
            else if (y != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type; a null obj passes the
        /// cast and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((RevisionTargetProps)obj);
        }

        /// <summary>
        /// Structural comparison. Values of different cases compare by tag alone, and values of the
        /// same case compare by payload through comp.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var x = this;
            // Unlike Equals(object, IEqualityComparer), this is a hard cast, so comparing with an
            // unrelated type throws instead of returning a result.
            var y = ((RevisionTargetProps)obj);

            if (x != null)
            {
                if (y != null)
                {
                    int tag1 = x._tag;
                    int tag2 = y._tag;

                    if (tag1 == tag2)
                    {
                        // Tag here is this instance's tag, which equals tag2 inside this branch,
                        // so each cast below matches both operands.
                        switch (Tag)
                        {
                            case 0:
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<CodeNamePair<string, string>>(comp, ((Activity)x).item, ((Activity)y).item);
                            case 1:
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<RelationshipDescriptor<string, string, string, string, string>>(comp, ((Relationship)x).item, ((Relationship)y).item);
                            case 2:
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<CodeNamePair<string, string>>(comp, ((WbsNode)x).item, ((WbsNode)y).item);
                            case 3:
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<NameHolder<string>>(comp, ((Calendar)x).item, ((Calendar)y).item);
                            case 4:
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<StructureChangeCounts<int, int, int, int>>(comp, ((StructureChange)x).item, ((StructureChange)y).item);
                        }
                    }

                    // Reached only when the tags differ, so the result is the tag gap, not just -1
                    // or 1. For example, an Activity (0) compared with a Calendar (3) gives -3,
                    // and the reverse gives 3.
                    return tag1 - tag2;
                }
                else
                {
                    return 1;
                }
            }
            else if (((RevisionTargetProps)obj) != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hashes the payload through comp and mixes the tag in, so equal payloads under different
        /// cases (Activity and WbsNode) usually hash apart.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var x = this;

            if (x != null)
            {
                int num;
                int tag = Tag;

                switch (tag)
                {
                    case 0:
                        {
                            Activity activity = (Activity)x;
                            num = 0;
                            // The result is the constant plus (payload hash + (tag << 6) + (tag >>
                            // 2)). Tag 0 adds nothing to the payload hash, tag 1 adds 64, tag 2
                            // adds 128, tag 3 adds 192, and tag 4 adds 256 + 1 = 257.
                            int num2 = -1640531527;
                            CodeNamePair<string, string> item = activity.item;
                            num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CodeNamePair<string, string>>(comp, item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 1:
                        {
                            Relationship relationship = (Relationship)x;
                            // Same formula as case 0 with tag 1: (1 << 6) + (1 >> 2) = 64 + 0.
                            num = 1;
                            int num2 = -1640531527;
                            RelationshipDescriptor<string, string, string, string, string> item = relationship.item;
                            num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<RelationshipDescriptor<string, string, string, string, string>>(comp, item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 2:
                        {
                            WbsNode wbsNode = (WbsNode)x;
                            // Tag 2 contributes (2 << 6) + (2 >> 2) = 128 + 0.
                            num = 2;
                            int num2 = -1640531527;
                            CodeNamePair<string, string> item = wbsNode.item;
                            num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CodeNamePair<string, string>>(comp, item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 3:
                        {
                            Calendar calendar = (Calendar)x;
                            // Tag 3 contributes (3 << 6) + (3 >> 2) = 192 + 0.
                            num = 3;
                            int num2 = -1640531527;
                            NameHolder<string> item = calendar.item;
                            num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<NameHolder<string>>(comp, item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 4:
                        {
                            StructureChange structureChange = (StructureChange)x;
                            // Tag 4 is the first tag where the right shift adds anything: (4 << 6)
                            // + (4 >> 2) = 256 + 1 = 257.
                            num = 4;
                            int num2 = -1640531527;
                            StructureChangeCounts<int, int, int, int> item = structureChange.item;
                            num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<StructureChangeCounts<int, int, int, int>>(comp, item) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                }
            }

            // Reached only when x is null or the tag falls outside 0 to 4; neither happens for
            // values built by the factories.
            return 0;
        }

        /// <summary>
        /// Sealed and tied to the F# generic equality comparer, so it agrees with Equals(object)
        /// for values used as dictionary or set keys.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality through the caller's comparer. Values are equal only when they are
        /// the same case and comp judges their payloads equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var x = this;

            if (x != null)
            {
                // The as cast gives null for a non-RevisionTargetProps obj, so unrelated types and
                // null both end in false rather than an exception.
                var y = obj as RevisionTargetProps;

                if (y != null && x._tag == y._tag)
                {
                    switch (Tag)
                    {
                        case 0:
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CodeNamePair<string, string>>(comp, ((Activity)x).item, ((Activity)y).item);
                        case 1:
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<RelationshipDescriptor<string, string, string, string, string>>(comp, ((Relationship)x).item, ((Relationship)y).item);
                        case 2:
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CodeNamePair<string, string>>(comp, ((WbsNode)x).item, ((WbsNode)y).item);
                        case 3:
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<NameHolder<string>>(comp, ((Calendar)x).item, ((Calendar)y).item);
                        case 4:
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<StructureChangeCounts<int, int, int, int>>(comp, ((StructureChange)x).item, ((StructureChange)y).item);
                    }
                }

                return false;
            }
            else
            {
                // Runs only when x is null, in which case two nulls count as equal.
                return obj == null;
            }
        }

        /// <summary>
        /// Typed equality without a caller-supplied comparer; payloads are compared with the F#
        /// equivalence-relation form of generic equality.
        /// </summary>
        public bool Equals(RevisionTargetProps obj)
        {
            var x = this;
            var y = obj;

            if (x != null)
            {
                if (y != null)
                {
                    int tag1 = x._tag;
                    int tag2 = y._tag;

                    // A tag mismatch returns false before any cast, so an Activity and a WbsNode
                    // holding equal pairs are never equal.
                    if (tag1 == tag2)
                    {
                        int tag = Tag;

                        switch (tag)
                        {
                            case 0:
                                {
                                    Activity left = (Activity)x;
                                    Activity right = (Activity)y;
                                    CodeNamePair<string, string> item = left.item;
                                    CodeNamePair<string, string> item2 = right.item;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<CodeNamePair<string, string>>(item, item2);
                                }
                            case 1:
                                {
                                    Relationship left = (Relationship)x;
                                    Relationship right = (Relationship)y;
                                    RelationshipDescriptor<string, string, string, string, string> item = left.item;
                                    RelationshipDescriptor<string, string, string, string, string> item2 = right.item;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<RelationshipDescriptor<string, string, string, string, string>>(item, item2);
                                }
                            case 2:
                                {
                                    WbsNode left = (WbsNode)x;
                                    WbsNode right = (WbsNode)y;
                                    CodeNamePair<string, string> item = left.item;
                                    CodeNamePair<string, string> item2 = right.item;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<CodeNamePair<string, string>>(item, item2);
                                }
                            case 3:
                                {
                                    Calendar left = (Calendar)x;
                                    Calendar right = (Calendar)y;
                                    NameHolder<string> item = left.item;
                                    NameHolder<string> item2 = right.item;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<NameHolder<string>>(item, item2);
                                }
                            case 4:
                                {
                                    StructureChange left = (StructureChange)x;
                                    StructureChange right = (StructureChange)y;
                                    StructureChangeCounts<int, int, int, int> item = left.item;
                                    StructureChangeCounts<int, int, int, int> item2 = right.item;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<StructureChangeCounts<int, int, int, int>>(item, item2);
                                }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Reached when x is null; this is also the result when a tag outside 0 to 4 leaves the
            // switch.
            return obj == null;
        }

        /// <summary>
        /// Sealed so that every case shares this logic; any argument that is not a
        /// RevisionTargetProps, null included, returns false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            RevisionTargetProps revisionTargetProps = obj as RevisionTargetProps;

            if (revisionTargetProps != null)
            {
                return Equals(revisionTargetProps);
            }
            else
            {
                return false;
            }
        }
    }
}
