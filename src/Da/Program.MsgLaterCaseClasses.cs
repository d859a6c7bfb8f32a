/*
 * Defines the payload-carrying cases of the nested Msg type as sealed-in-practice subclasses. Most
 * cases have an internal constructor that stores its arguments in readonly fields and passes a
 * distinct integer to the Msg base constructor; public getters then expose those fields unchanged.
 * Because the fields are readonly and set once, a message's contents never change after
 * construction. No case validates its arguments.
 */
using Da.Shared;
using Microsoft.FSharp.Core;
using System;

namespace Da
{
	public static partial class Program
	{
		public partial class Msg
		{
			/// <summary>
			/// Tells the system to show or hide delayed activities in Annotations.
			/// </summary>
			public partial class SetShowDelayAnnotations : Msg
			{
				/// <summary>
				/// Read-only view of the show/hide flag carried by this message.
				/// </summary>
				public bool Item
				{
					get { return this.item; }
				}
			}
			/// <summary>
			/// Tells the system to show or hide near-critical activities in Annotations.
			/// </summary>
			public class SetShowNearCritical : Msg
			{
				internal readonly bool item;

				/// <summary>
				/// Internal, so only code inside this assembly can create the case; it passes 15 to
				/// the Msg base constructor.
				/// </summary>
				internal SetShowNearCritical(bool item) : base(15)
				{
					this.item = item;
				}

				public bool Item
				{
					get { return this.item; }
				}
			}
			/// <summary>
			/// Tells the system to set the number of days out considered near-critical.
			/// </summary>
			public class SetNearCriticalThreshold : Msg
			{
				internal readonly int item;

				/// <summary>
				/// The day count is stored as given, with no range check, so zero or negative
				/// values pass through unchanged.
				/// </summary>
				internal SetNearCriticalThreshold(int item) : base(16)
				{
					this.item = item;
				}

				public int Item
				{
					get { return this.item; }
				}
			}
			public class SetNodeExpansion : Msg
			{
				internal readonly int item1;
				internal readonly bool item2;

				/// <summary>
				/// The int and bool are kept in argument order and exposed as Item1 and Item2 with
				/// no further meaning given here.
				/// </summary>
				internal SetNodeExpansion(int item1, bool item2) : base(17)
				{
					this.item1 = item1;
					this.item2 = item2;
				}

				public int Item1
				{
					get { return this.item1; }
				}
				public bool Item2
				{
					get { return this.item2; }
				}
			}
			public class SetIsFindActive : Msg
			{
				internal readonly bool _isActive;
				internal readonly bool _openSearchAutomatically;

				/// <summary>
				/// Each parameter shares its field's underscore name, and the public getters drop
				/// the underscore, giving lowercase property names.
				/// </summary>
				internal SetIsFindActive(bool _isActive, bool _openSearchAutomatically) : base(18)
				{
					this._isActive = _isActive;
					this._openSearchAutomatically = _openSearchAutomatically;
				}

				public bool isActive
				{
					get { return this._isActive; }
				}
				public bool openSearchAutomatically
				{
					get { return this._openSearchAutomatically; }
				}
			}
			public class SetActivityToFind : Msg
			{
				/// <summary>
				/// ValueNone means no activity to find. Since FSharpValueOption is a struct, the
				/// field itself can never be null.
				/// </summary>
				internal readonly FSharpValueOption<ElementHandle> item;

				internal SetActivityToFind(FSharpValueOption<ElementHandle> item) : base(19)
				{
					this.item = item;
				}

				public FSharpValueOption<ElementHandle> Item
				{
					get { return this.item; }
				}
			}
			public class SetTargetActivityView : Msg
			{
				internal readonly ElementHandle item;

				/// <summary>
				/// Unlike SetActivityToFind, the handle is required here rather than optional.
				/// </summary>
				internal SetTargetActivityView(ElementHandle item) : base(20)
				{
					this.item = item;
				}

				public ElementHandle Item
				{
					get { return this.item; }
				}
			}
			public class EditNearCritical : Msg
			{
				internal readonly Double item;

				/// <summary>
				/// Takes a Double while SetNearCriticalThreshold takes an int. The value is stored
				/// without rounding, so 2.5 stays 2.5.
				/// </summary>
				internal EditNearCritical(Double item) : base(22)
				{
					this.item = item;
				}

				public Double Item
				{
					get { return this.item; }
				}
			}
			public class ReanalysisCompletedAfterTargetChanged : Msg
			{
				internal readonly DelayCalculation.PartitionedDataset item;

				/// <summary>
				/// Carries the same PartitionedDataset type as
				/// ReanalysisCompletedAfterNearCriticalEdit. The two differ only in their case type
				/// and base number, 26 here and 27 there, so handlers must tell them apart by type.
				/// </summary>
				internal ReanalysisCompletedAfterTargetChanged(
					DelayCalculation.PartitionedDataset item
				) : base(26)
				{
					this.item = item;
				}

				public DelayCalculation.PartitionedDataset Item
				{
					get { return this.item; }
				}
			}

			public class ReanalysisCompletedAfterNearCriticalEdit : Msg
			{
				internal readonly DelayCalculation.PartitionedDataset item;

				internal ReanalysisCompletedAfterNearCriticalEdit(
					DelayCalculation.PartitionedDataset item
				) : base(27)
				{
					this.item = item;
				}

				public DelayCalculation.PartitionedDataset Item
				{
					get { return this.item; }
				}
			}
			/// <summary>
			/// The user has selected a node in the project's WBS.
			/// </summary>
			public class SelectNetworkNode : Msg
			{
				internal readonly Int32 item;

				/// <summary>
				/// The node number is stored as passed, with no bounds check.
				/// </summary>
				internal SelectNetworkNode(Int32 item) : base(28)
				{
					this.item = item;
				}

				public Int32 Item
				{
					get { return this.item; }
				}
			}
			public class SetAnnotationPages : Msg
			{
				internal readonly AnnotationPage[] item;

				/// <summary>
				/// The array is held by reference, so any later change a caller makes to its
				/// elements shows through Item.
				/// </summary>
				internal SetAnnotationPages(AnnotationPage[] item) : base(29)
				{
					this.item = item;
				}

				public AnnotationPage[] Item
				{
					get { return this.item; }
				}
			}
			public class GoToNetworkActivity : Msg
			{
				internal readonly FSharpValueOption<Int32> item;

				/// <summary>
				/// ValueNone carries no activity number. GoToGanttActivity has the same shape but
				/// passes 33 to the base.
				/// </summary>
				internal GoToNetworkActivity(FSharpValueOption<Int32> item) : base(32)
				{
					this.item = item;
				}

				public FSharpValueOption<Int32> Item
				{
					get { return this.item; }
				}
			}
			public class GoToGanttActivity : Msg
			{
				internal readonly FSharpValueOption<Int32> item;

				internal GoToGanttActivity(FSharpValueOption<Int32> item) : base(33)
				{
					this.item = item;
				}

				public FSharpValueOption<Int32> Item
				{
					get { return this.item; }
				}
			}
			public class ChangeRevisionSortKey : Msg
			{
				internal readonly SyntheticEventKind item1;
				internal readonly Int32 _keyNumber;
				internal readonly RevisionKey item3;

				/// <summary>
				/// The three values are stored in argument order, and the middle one is exposed
				/// under the lowercase name keyNumber.
				/// </summary>
				internal ChangeRevisionSortKey(
					SyntheticEventKind item1,
					Int32 _keyNumber,
					RevisionKey item3
				) : base(34)
				{
					this.item1 = item1;
					this._keyNumber = _keyNumber;
					this.item3 = item3;
				}

				public SyntheticEventKind Item1
				{
					get { return this.item1; }
				}
				public Int32 keyNumber
				{
					get { return this._keyNumber; }
				}
				public RevisionKey Item3
				{
					get { return this.item3; }
				}
			}

			public class ChangeRevisionSortKeyDirection : Msg
			{
				internal readonly SyntheticEventKind item1;
				internal readonly Int32 _keyNumber;
				internal readonly RevisionKeyDirection item3;

				/// <summary>
				/// Mirrors ChangeRevisionSortKey in shape, but its third value is a
				/// RevisionKeyDirection and it passes 35 to the base.
				/// </summary>
				internal ChangeRevisionSortKeyDirection(
					SyntheticEventKind item1,
					Int32 _keyNumber,
					RevisionKeyDirection item3
				) : base(35)
				{
					this.item1 = item1;
					this._keyNumber = _keyNumber;
					this.item3 = item3;
				}
				public SyntheticEventKind Item1
				{
					get { return this.item1; }
				}
				public Int32 keyNumber
				{
					get { return this._keyNumber; }
				}
				public RevisionKeyDirection Item3
				{
					get { return this.item3; }
				}
			}

			/// <summary>
			/// Usually, as in this case, an indication that an exception
			/// has occurred.
			/// </summary>
			public class ErrorOccurred : Msg
			{
				internal readonly Exception item;

				/// <summary>
				/// The exception reference is stored as given; a null argument is not rejected.
				/// </summary>
				internal ErrorOccurred(Exception item) : base(40)
				{
					this.item = item;
				}

				public Exception Item
				{
					get { return this.item; }
				}
			}
		}
	}
}
