using System;

namespace C1.Win.C1InputPanel
{
	/// <summary>
	/// Specifies a button of the <see cref="InputDataNavigator"/>.
	/// </summary>
	public enum InputNavigatorButton
	{
		/// <summary>Moves to the first row.</summary>
		MoveFirst,
		/// <summary>Moves to the previous row.</summary>
		MovePrevious,
		/// <summary>Moves to the next row.</summary>
		MoveNext,
		/// <summary>Moves to the last row.</summary>
		MoveLast,
		/// <summary>Adds a new row.</summary>
		AddNew,
		/// <summary>Deletes the current row.</summary>
		Delete,
		/// <summary>Raises the Editing event.</summary>
		Edit,
		/// <summary>Ends the current edit.</summary>
		Apply,
		/// <summary>Cancels the current edit.</summary>
		Cancel,
		/// <summary>Raises the SaveData event.</summary>
		Save,
		/// <summary>Raises the ReloadData event.</summary>
		Reload
	}

	/// <summary>
	/// Specifies the items shown by the <see cref="InputDataNavigator"/>. The flag of a button is
	/// 1 shifted left by its <see cref="InputNavigatorButton"/> value.
	/// </summary>
	[Flags]
	public enum InputNavigatorItems
	{
		/// <summary>No item.</summary>
		None = 0,
		/// <summary>The 'Move First' button.</summary>
		MoveFirst = 1 << (int)InputNavigatorButton.MoveFirst,
		/// <summary>The 'Move Previous' button.</summary>
		MovePrevious = 1 << (int)InputNavigatorButton.MovePrevious,
		/// <summary>The 'Move Next' button.</summary>
		MoveNext = 1 << (int)InputNavigatorButton.MoveNext,
		/// <summary>The 'Move Last' button.</summary>
		MoveLast = 1 << (int)InputNavigatorButton.MoveLast,
		/// <summary>The 'Add New' button.</summary>
		AddNew = 1 << (int)InputNavigatorButton.AddNew,
		/// <summary>The 'Delete' button.</summary>
		Delete = 1 << (int)InputNavigatorButton.Delete,
		/// <summary>The 'Apply' button.</summary>
		Apply = 1 << (int)InputNavigatorButton.Apply,
		/// <summary>The 'Cancel' button.</summary>
		Cancel = 1 << (int)InputNavigatorButton.Cancel,
		/// <summary>The position box with its count label.</summary>
		Position = 1 << 11,
		/// <summary>All items.</summary>
		All = MoveFirst | MovePrevious | MoveNext | MoveLast | AddNew | Delete | Apply | Cancel | Position
	}

	/// <summary>
	/// Specifies where an image is placed within its bounds.
	/// </summary>
	public enum InputImageAlignment
	{
		/// <summary>Top left.</summary>
		TopLeft,
		/// <summary>Top center.</summary>
		TopCenter,
		/// <summary>Top right.</summary>
		TopRight,
		/// <summary>Middle left.</summary>
		MiddleLeft,
		/// <summary>Middle center.</summary>
		MiddleCenter,
		/// <summary>Middle right.</summary>
		MiddleRight,
		/// <summary>Bottom left.</summary>
		BottomLeft,
		/// <summary>Bottom center.</summary>
		BottomCenter,
		/// <summary>Bottom right.</summary>
		BottomRight
	}

	/// <summary>
	/// Specifies how an image is fitted into its bounds.
	/// </summary>
	public enum InputImageScaling
	{
		/// <summary>The image keeps its size and is clipped.</summary>
		Clip,
		/// <summary>The image is scaled keeping its proportions.</summary>
		Scale,
		/// <summary>The image is stretched to fill the bounds.</summary>
		Stretch
	}

	/// <summary>
	/// Provides data for the button click events of the <see cref="InputDataNavigator"/>.
	/// </summary>
	public class InputNavigatorClickEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputNavigatorClickEventArgs"/> class.
		/// </summary>
		public InputNavigatorClickEventArgs(InputNavigatorButton button)
		{
			Button = button;
		}

		/// <summary>Gets the clicked button.</summary>
		public InputNavigatorButton Button { get; private set; }

		/// <summary>Gets or sets a value indicating whether the built-in action is skipped.</summary>
		public bool Handled { get; set; }
	}

	/// <summary>
	/// Represents the method that handles a button click of the <see cref="InputDataNavigator"/>.
	/// </summary>
	public delegate void InputNavigatorClickEventHandler(object sender, InputNavigatorClickEventArgs e);

	/// <summary>
	/// Provides data for the <see cref="InputDataNavigator.Editing"/> event.
	/// </summary>
	public class InputNavigatorEditingEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputNavigatorEditingEventArgs"/> class.
		/// </summary>
		public InputNavigatorEditingEventArgs(int rowIndex)
		{
			RowIndex = rowIndex;
		}

		/// <summary>Gets the index of the row to edit.</summary>
		public int RowIndex { get; private set; }
	}

	/// <summary>
	/// Represents the method that handles the <see cref="InputDataNavigator.Editing"/> event.
	/// </summary>
	public delegate void InputNavigatorEditingEventHandler(object sender, InputNavigatorEditingEventArgs e);

	/// <summary>
	/// Provides data for the <see cref="InputDataNavigator.Error"/> event.
	/// </summary>
	public class InputNavigatorErrorEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputNavigatorErrorEventArgs"/> class.
		/// </summary>
		public InputNavigatorErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}

		/// <summary>Gets the exception.</summary>
		public Exception Exception { get; private set; }

		/// <summary>Gets or sets a value indicating whether the error is handled, so that no message is shown.</summary>
		public bool Handled { get; set; }
	}

	/// <summary>
	/// Represents the method that handles the <see cref="InputDataNavigator.Error"/> event.
	/// </summary>
	public delegate void InputNavigatorErrorEventHandler(object sender, InputNavigatorErrorEventArgs e);
}
