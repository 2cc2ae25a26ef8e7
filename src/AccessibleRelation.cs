namespace Gtk {

	using System;

	/// <summary>
	/// The accessible relations, sequential from ActiveDescendant = 0 in the native order.
	/// </summary>
	public enum AccessibleRelation {

		ActiveDescendant,
		ColCount,
		ColIndex,
		ColIndexText,
		ColSpan,
		Controls,
		DescribedBy,
		Details,
		ErrorMessage,
		FlowTo,
		LabelledBy,
		Owns,
		PosInSet,
		RowCount,
		RowIndex,
		RowIndexText,
		RowSpan,
		SetSize,
		/// <summary>Added in GTK 4.18.</summary>
		LabelFor,
		/// <summary>Added in GTK 4.18.</summary>
		DescriptionFor,
		/// <summary>Added in GTK 4.18.</summary>
		ControlledBy,
		/// <summary>Added in GTK 4.18.</summary>
		DetailsFor,
		/// <summary>Added in GTK 4.18.</summary>
		ErrorMessageFor,
		/// <summary>Added in GTK 4.18.</summary>
		FlowFrom,
	}
}
