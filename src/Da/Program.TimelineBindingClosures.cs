using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Controls;
using Da.Shared;
using Da.Views;
using Dapper;
using Elmish;
using Elmish.WPF;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Newtonsoft.Json;
using Primavera;
using Serilog;
using UtilFs;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class ls : FSharpFunc<RevisionKey, bool>
        {
            public override bool Invoke(RevisionKey key)
            {
                RevisionKey item;
                var tupledArg = r.ActivityRenamed2;
                item = tupledArg.Item1;
                return key.Equals(item, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [Serializable]
        internal sealed class lt<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal lt()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg100 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                return ArrayModule.FindIndex(new ls(ss), activityBeforeAfterFloatKeys);
            }

            internal static readonly lt<a, b> axz = new lt<a, b>();
        }

        [Serializable]
        internal sealed class lu<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal lu()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg101)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityNameChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly lu<a, b> aya = new lu<a, b>();
        }

        [Serializable]
        internal sealed class lv<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal lv()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg102 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                RevisionKeyDirection item;
                var tupledArg2 = ss.ActivityRenamed2;
                item = tupledArg2.Item2;
                var second = RevisionKeyDirection.Ascending;
                return item.Equals(second, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly lv<a, b> ayb = new lv<a, b>();
        }

        [Serializable]
        internal sealed class lw<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal lw()
            {
            }

            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg103)
            {
                var item = SyntheticEventKind.ActivityNameChangedKind;
                int item2 = 2;
                RevisionKeyDirection item3;
                if (isAsc)
                {
                    item3 = RevisionKeyDirection.Ascending;
                }
                else
                {
                    item3 = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(item, item2, item3);
            }

            internal static readonly lw<a, b> ayc = new lw<a, b>();
        }

        [Serializable]
        internal sealed class lx<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[]>
        {
            [DebuggerNonUserCode]
            internal lx()
            {
            }

            public override string[] Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg104)
            {
                return lagChangedKeyLabels;
            }

            internal static readonly lx<a, b> ayd = new lx<a, b>();
        }

        [Serializable]
        internal sealed class ly : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys r;

            [DebuggerNonUserCode]
            internal ly(TimelineModule.RevisionSortKeys r)
            {
                this.r = r;
            }

            public override bool Invoke(RevisionKey key)
            {
                RevisionKey item;
                var tupledArg = r.LagRevised1;
                item = tupledArg.Item1;
                return key.Equals(item, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [Serializable]
        internal sealed class lz<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal lz()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg105 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                return ArrayModule.FindIndex(new ly(ss), lagChangedKeys);
            }

            internal static readonly lz<a, b> aye = new lz<a, b>();
        }


        [Serializable]
        internal sealed class ma<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal ma()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg106)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 1, lagChangedKeys[idx]);
            }

            internal static readonly ma<a, b> ayf = new ma<a, b>();
        }

        [Serializable]
        internal sealed class mb<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal mb()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg107 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                RevisionKeyDirection item;
                var tupledArg2 = ss.LagRevised1;
                item = tupledArg2.Item2;
                var second = RevisionKeyDirection.Ascending;
                return item.Equals(second, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly mb<a, b> ayg = new mb<a, b>();
        }

        [Serializable]
        internal sealed class mc<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal mc()
            {
            }

            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg108)
            {
                var item = SyntheticEventKind.LagChangedKind;
                int item2 = 1;
                RevisionKeyDirection item3;
                if (isAsc)
                {
                    item3 = RevisionKeyDirection.Ascending;
                }
                else
                {
                    item3 = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(item, item2, item3);
            }

            internal static readonly mc<a, b> ayh = new mc<a, b>();
        }

        [Serializable]
        internal sealed class md : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys r;

            [DebuggerNonUserCode]
            internal md(TimelineModule.RevisionSortKeys r)
            {
                this.r = r;
            }

            public override bool Invoke(RevisionKey key)
            {
                RevisionKey item;
                var tupledArg = r.LagRevised2;
                item = tupledArg.Item1;
                return key.Equals(item, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [Serializable]
        internal sealed class me<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal me()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg109 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                return ArrayModule.FindIndex(new md(ss), lagChangedKeys);
            }

            internal static readonly me<a, b> ayi = new me<a, b>();
        }

        [Serializable]
        internal sealed class mf<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal mf()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg110)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 2, lagChangedKeys[idx]);
            }

            internal static readonly mf<a, b> ayj = new mf<a, b>();
        }

        [Serializable]
        internal sealed class mg<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal mg()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg111 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                RevisionKeyDirection item;
                var tupledArg2 = ss.LagRevised2;
                item = tupledArg2.Item2;
                var second = RevisionKeyDirection.Ascending;
                return item.Equals(second, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly mg<a, b> ayk = new mg<a, b>();
        }

        [Serializable]
        internal sealed class mh<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal mh()
            {
            }

            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg112)
            {
                var item = SyntheticEventKind.LagChangedKind;
                int item2 = 2;
                RevisionKeyDirection item3;
                if (isAsc)
                {
                    item3 = RevisionKeyDirection.Ascending;
                }
                else
                {
                    item3 = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(item, item2, item3);
            }

            internal static readonly mh<a, b> ayl = new mh<a, b>();
        }

        [Serializable]
        internal sealed class mi : FSharpFunc<RevisionKey, bool>
        {
            public TimelineModule.RevisionSortKeys r;

            [DebuggerNonUserCode]
            internal mi(TimelineModule.RevisionSortKeys r)
            {
                this.r = r;
            }

            public override bool Invoke(RevisionKey key)
            {
                RevisionKey item;
                var tupledArg = r.LagRevised3;
                item = tupledArg.Item1;
                return key.Equals(item, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [Serializable]
        internal sealed class mj<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal mj()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg113 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                return ArrayModule.FindIndex(new mi(ss), lagChangedKeys);
            }

            internal static readonly mj<a, b> aym = new mj<a, b>();
        }

        [Serializable]
        internal sealed class mk<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal mk()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg114)
            {
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 3, lagChangedKeys[idx]);
            }

            internal static readonly mk<a, b> ayn = new mk<a, b>();
        }

        [Serializable]
        internal sealed class ml<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal ml()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> _arg115 = tupledArg.Item1;
                TimelineModule.RevisionSortKeys ss = tupledArg.Item2;
                RevisionKeyDirection item;
                var tupledArg2 = ss.LagRevised3;
                item = tupledArg2.Item2;
                var second = RevisionKeyDirection.Ascending;
                return item.Equals(second, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly ml<a, b> ayo = new ml<a, b>();
        }

        [Serializable]
        internal sealed class mm<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal mm()
            {
            }

            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> _arg116)
            {
                var item = SyntheticEventKind.LagChangedKind;
                int item2 = 3;
                RevisionKeyDirection item3;
                if (isAsc)
                {
                    item3 = RevisionKeyDirection.Ascending;
                }
                else
                {
                    item3 = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(item, item2, item3);
            }

            internal static readonly mm<a, b> ayp = new mm<a, b>();
        }


        [Serializable]
        internal sealed class mn : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, DateTime>
        {
            [DebuggerNonUserCode]
            internal mn()
            {
            }

            public override DateTime Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model _arg117 = tupledArg.Item1;
                Annotations.DatasetModel sf = tupledArg.Item2;
                return timelineStartDate(sf);
            }

            internal static readonly mn ayq = new mn();
        }

        [Serializable]
        internal sealed class mo : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, DateTime>
        {
            [DebuggerNonUserCode]
            internal mo()
            {
            }

            public override DateTime Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model _arg118 = tupledArg.Item1;
                Annotations.DatasetModel sf = tupledArg.Item2;
                return timelineFinishDate(sf);
            }

            internal static readonly mo ayr = new mo();
        }

        [Serializable]
        internal sealed class mp : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, double>
        {
            [DebuggerNonUserCode]
            internal mp()
            {
            }

            public override double Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model _arg119 = tupledArg.Item1;
                Annotations.DatasetModel sf = tupledArg.Item2;
                if (sf.partitioned.timeline.maxPushPullSize == 0)
                {
                    return 1.0;
                }

                return 1.0 / sf.partitioned.timeline.maxPushPullSize;
            }

            internal static readonly mp ays = new mp();
        }

        [Serializable]
        internal sealed class mq : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, TimelinePartitionScheme[]>
        {
            [DebuggerNonUserCode]
            internal mq()
            {
            }

            public override TimelinePartitionScheme[] Invoke(Tuple<Model, Annotations.DatasetModel> _arg1)
            {
                return partitionSchemes;
            }

            internal static readonly mq ayt = new mq();
        }

        [Serializable]
        internal sealed class mr : FSharpFunc<TimelinePartitionScheme, bool>
        {
            public Annotations.DatasetModel d;

            [DebuggerNonUserCode]
            internal mr(Annotations.DatasetModel d)
            {
                this.d = d;
            }

            public override bool Invoke(TimelinePartitionScheme mode)
            {
                var other = d.partitioned.timeline.partitionScheme;
                return mode.Equals(other, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [Serializable]
        internal sealed class ms : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, int>
        {
            [DebuggerNonUserCode]
            internal ms()
            {
            }

            public override int Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel args = tupledArg.Item2;
                var source = partitionSchemes;
                var d = args;
                return ArrayModule.FindIndex(new mr(d), source);
            }

            internal static readonly ms ayu = new ms();
        }

        [Serializable]
        internal sealed class mt : OptimizedClosures.FSharpFunc<int, Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal mt()
            {
            }

            public override Msg Invoke(int idx, Tuple<Model, Annotations.DatasetModel> _arg120)
            {
                if (idx == -1)
                {
                    return Msg.NoOp;
                }

                return Msg.NewSetPartitionScheme(partitionSchemes[idx]);
            }

            internal static readonly mt ayv = new mt();
        }

        [Serializable]
        internal sealed class mu : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal mu()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel args = tupledArg.Item2;
                var matchValue = getTwoPrevNodes(model.timelineListBox, args);
                if (matchValue.Tag == 1)
                {
                    if (matchValue.Item.Length > 0)
                    {
                        if (matchValue.Item.Length == 1)
                        {
                            model.timelineListBox.ScrollToTop();
                        }

                        return Msg.NewSelectTimelineNode(FSharpValueOption<qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(new qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, matchValue.Item[0].id, SuperListBoxSelectionOffsetMode.Center)));
                    }
                }

                model.timelineListBox.ScrollToTop();
                return Msg.NoOp;
            }

            internal static readonly mu ayw = new mu();
        }

        [Serializable]
        internal sealed class mv : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal mv()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel args = tupledArg.Item2;
                var matchValue = getTwoNextNodes(model.timelineListBox, args);
                if (matchValue.Tag == 1)
                {
                    if (matchValue.Item.Length > 0)
                    {
                        if (matchValue.Item.Length == 1)
                        {
                            model.timelineListBox.ScrollToBottom();
                        }

                        return Msg.NewSelectTimelineNode(FSharpValueOption<qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(new qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, matchValue.Item[0].id, SuperListBoxSelectionOffsetMode.Center)));
                    }
                }

                model.timelineListBox.ScrollToBottom();
                return Msg.NoOp;
            }

            internal static readonly mv ayx = new mv();
        }

        [Serializable]
        internal sealed class mw : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, TimelineModule.RevisionSortKeys>
        {
            [DebuggerNonUserCode]
            internal mw()
            {
            }

            public override TimelineModule.RevisionSortKeys Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model _arg121 = tupledArg.Item1;
                Annotations.DatasetModel sf = tupledArg.Item2;
                return sf.timelineState.revisionSortKeys;
            }

            internal static readonly mw ayy = new mw();
        }


        [Serializable]
        internal sealed class mx : FSharpFunc<Unit, FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel>, TimelineModule.RevisionSortKeys>, Msg>>>
        {
            [DebuggerNonUserCode]
            internal mx()
            {
            }

            public override FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel>, TimelineModule.RevisionSortKeys>, Msg>> Invoke(Unit a)
            {
                return revisionSortKeyBindings<Model, Annotations.DatasetModel>();
            }

            internal static readonly mx ayz = new mx();
        }

        [Serializable]
        internal sealed class my : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, GeometryCalloutData>
        {
            [DebuggerNonUserCode]
            internal my()
            {
            }

            public override GeometryCalloutData Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model _arg122 = tupledArg.Item1;
                Annotations.DatasetModel sf = tupledArg.Item2;
                var match = sf.timelineState.nodeDetails.CalloutData;
                if (match.Tag != 0)
                {
                    return match.Item;
                }

                return GeometryCalloutDataModule.empty;
            }

            internal static readonly my aza = new my();
        }

        [Serializable]
        internal sealed class mz : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, ITimelineNodeDetails>
        {
            [DebuggerNonUserCode]
            internal mz()
            {
            }

            public override ITimelineNodeDetails Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model _arg123 = tupledArg.Item1;
                Annotations.DatasetModel sf = tupledArg.Item2;
                return sf.timelineState.nodeDetails;
            }

            internal static readonly mz azb = new mz();
        }

        [Serializable]
        internal sealed partial class na : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal na()
            {
            }
        }

    }
}
