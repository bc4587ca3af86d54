/*
 * Draws a row of record buttons and a position text box with a count label. It turns clicks and
 * typed positions into moves and edits on the navigator's CurrencyManager. Arrange walks Parts to
 * give each visible button a rectangle and to place the text box and label, and Paint, ButtonAt
 * and GetToolTip then read those rectangles, so Arrange must run again after any layout change.
 * Button presses go to the navigator as ButtonClick events, while the On... action methods go
 * through Run, which skips an unbound navigator and passes any exception to ReportError. Move
 * Previous and Move Next repeat on a timer while they are held.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace C1.Win.C1InputPanel
{
	/// <summary>
	/// The drawn part of an <see cref="InputDataNavigator"/>: its buttons and the position box with
	/// its count label. The actions of the buttons work on the navigator's CurrencyManager.
	/// </summary>
	internal class XInputDataNavigator : XInputElement
	{
		/// <summary>
		/// Buttons are indexed by their InputNavigatorButton value, and every per-button array
		/// below uses that index.
		/// </summary>
		internal const int ButtonCount = 11;
		/// <summary>
		/// Padding on each side between a button's edge and its image box; with the default 16 by
		/// 16 image box a button is 24 by 24.
		/// </summary>
		private const int ButtonMargin = 4;
		/// <summary>
		/// Space left after the position box and after the count label.
		/// </summary>
		private const int Gap = 3;

		// The order of the parts, as InputNavigatorButton values; -1 is the position box with its
		// count label.
		private static readonly int[] Parts = { 0, 1, -1, 2, 3, 4, 5, 7, 8, 6, 9, 10 };

		private readonly InputDataNavigator _navigator;
		private readonly TextBox _textBox = new TextBox();
		/// <summary>
		/// Fires Move Previous or Move Next again while it is held; it is started in OnMouseDown
		/// and stopped by StopPress.
		/// </summary>
		private readonly Timer _repeatTimer = new Timer();
		private readonly Image[] _images = new Image[ButtonCount];
		private readonly string[] _toolTips = new string[ButtonCount];
		private readonly Rectangle[] _buttonBounds = new Rectangle[ButtonCount];
		private InputNavigatorItems _navigatorItems = InputNavigatorItems.All;
		private bool _showEditButton;
		private bool _showSaveButton;
		private bool _showReloadButton;
		/// <summary>
		/// -1, -1 means the images' own size; see ImageBoxSize.
		/// </summary>
		private Size _imageSize = new Size(-1, -1);
		private InputImageAlignment _imageAlign = InputImageAlignment.MiddleCenter;
		private InputImageScaling _imageScaling = InputImageScaling.Scale;
		private int _positionWidth = 50;
		private string _countText = string.Empty;
		/// <summary>
		/// Set by Arrange and read by Paint.
		/// </summary>
		private Rectangle _countBounds;
		/// <summary>
		/// Each of these is -1 when no button is under the mouse or pressed.
		/// </summary>
		private int _hotButton = -1;
		private int _pressedButton = -1;

		internal XInputDataNavigator(InputDataNavigator owner) : base(owner)
		{
			_navigator = owner;
			// The buttons and box start usable; IsButtonEnabled and UpdateButtons read this flag.
			WasEnabled = true;
			WrongPositionErrorText = InputConst.DataNavigator_WrongPositionText;
			// Milliseconds before a held move button first repeats, then between repeats.
			MoveButtonPressDelay = 500;
			MoveButtonPressInterval = 150;
			// No button has a tooltip at first; empty rather than null so GetToolTip can read
			// Length.
			for (int i = 0; i < ButtonCount; i++)
				_toolTips[i] = String.Empty;
			_textBox.Width = _positionWidth;
			_textBox.KeyDown += TextBox_KeyDown;
			_textBox.Leave += TextBox_Leave;
			_repeatTimer.Tick += RepeatTimer_Tick;
			// These set the box's enabled state and the count text, which uses a count of 0 while
			// there is no CurrencyManager.
			UpdateButtons();
			UpdateCountLabel();
		}

		#region Properties

		internal bool WasEnabled { get; set; }

		internal string WrongPositionErrorText { get; set; }

		internal int MoveButtonPressDelay { get; set; }

		internal int MoveButtonPressInterval { get; set; }

		internal TextBox TextBoxControl
		{
			get { return _textBox; }
		}

		internal InputNavigatorItems NavigatorItems
		{
			get { return _navigatorItems; }
			// Changes which buttons take space, so the layout is redone.
			set { _navigatorItems = value; Owner.UpdateLayout(); }
		}

		internal bool ShowEditButton
		{
			get { return _showEditButton; }
			set { _showEditButton = value; Owner.UpdateLayout(); }
		}

		internal bool ShowSaveButton
		{
			get { return _showSaveButton; }
			set { _showSaveButton = value; Owner.UpdateLayout(); }
		}

		internal bool ShowReloadButton
		{
			get { return _showReloadButton; }
			set { _showReloadButton = value; Owner.UpdateLayout(); }
		}

		internal Size ImageSize
		{
			get { return _imageSize; }
			set { _imageSize = value; Owner.UpdateLayout(); }
		}

		internal InputImageAlignment ImageAlign
		{
			get { return _imageAlign; }
			// Alignment and scaling only change drawing inside the existing button boxes, so a
			// repaint is enough.
			set { _imageAlign = value; Owner.Invalidate(); }
		}

		internal InputImageScaling ImageScaling
		{
			get { return _imageScaling; }
			set { _imageScaling = value; Owner.Invalidate(); }
		}

		internal int PositionWidth
		{
			get { return _positionWidth; }
			set { _positionWidth = value; Owner.UpdateLayout(); }
		}

		internal HorizontalAlignment TextAlign
		{
			get { return _textBox.TextAlign; }
			set { _textBox.TextAlign = value; }
		}

		/// <summary>
		/// Each image property maps a button to its slot in _images, and Paint draws slot i on
		/// button i.
		/// </summary>
		internal Image MoveFirstImage { get { return _images[0]; } set { SetImage(0, value); } }
		internal Image MovePreviousImage { get { return _images[1]; } set { SetImage(1, value); } }
		internal Image MoveNextImage { get { return _images[2]; } set { SetImage(2, value); } }
		internal Image MoveLastImage { get { return _images[3]; } set { SetImage(3, value); } }
		internal Image AddNewImage { get { return _images[4]; } set { SetImage(4, value); } }
		internal Image DeleteImage { get { return _images[5]; } set { SetImage(5, value); } }
		internal Image EditImage { get { return _images[6]; } set { SetImage(6, value); } }
		internal Image ApplyImage { get { return _images[7]; } set { SetImage(7, value); } }
		internal Image CancelImage { get { return _images[8]; } set { SetImage(8, value); } }
		internal Image SaveImage { get { return _images[9]; } set { SetImage(9, value); } }
		internal Image ReloadImage { get { return _images[10]; } set { SetImage(10, value); } }

		/// <summary>
		/// A new image can change ImageBoxSize, so the layout is redone.
		/// </summary>
		private void SetImage(int button, Image image)
		{
			_images[button] = image;
			Owner.UpdateLayout();
		}

		internal string GetButtonToolTip(InputNavigatorButton button)
		{
			return _toolTips[(int)button];
		}

		internal void SetButtonToolTip(InputNavigatorButton button, string text)
		{
			// Null is stored as an empty string, which GetToolTip treats as no tooltip.
			_toolTips[(int)button] = text ?? String.Empty;
		}

		#endregion

		#region State

		/// <summary>
		/// Tells whether a button can act: none can while the navigator is disabled or unbound.
		/// </summary>
		internal bool IsButtonEnabled(InputNavigatorButton button)
		{
			CurrencyManager manager = _navigator.CurrencyManager;
			if (manager == null || !WasEnabled)
				return false;
			// Position is -1 for an empty list, so Delete and both move groups are off there: with
			// Count 0 the test -1 < -1 fails.
			int position = manager.Position;
			bool editable = !Owner.ReadOnly;
			IBindingList bindingList = manager.List as IBindingList;
			switch (button)
			{
				case InputNavigatorButton.MoveFirst:
				case InputNavigatorButton.MovePrevious:
					// E.g. at position 0 of 5 rows, First and Previous are off; at position 4,
					// Next and Last are off since 4 < 4 fails.
					return position > 0;
				case InputNavigatorButton.MoveNext:
				case InputNavigatorButton.MoveLast:
					return position < manager.Count - 1;
				case InputNavigatorButton.AddNew:
					return editable && bindingList != null && bindingList.AllowNew;
				case InputNavigatorButton.Delete:
					// Without IBindingList, rows can be removed only when the list is neither
					// read-only nor fixed-size.
					return editable && position >= 0 && (bindingList != null ? bindingList.AllowRemove
						: !manager.List.IsReadOnly && !manager.List.IsFixedSize);
				case InputNavigatorButton.Edit:
				case InputNavigatorButton.Apply:
				case InputNavigatorButton.Cancel:
					return editable;
				// Save, Reload and any other value can act whenever the navigator is bound and
				// enabled, even when read-only.
				default:
					return true;
			}
		}

		internal void UpdateButtons()
		{
			// Only the text box keeps an enabled flag; the buttons ask IsButtonEnabled each time
			// they are painted, so a repaint updates them.
			_textBox.Enabled = WasEnabled && _navigator.CurrencyManager != null;
			Owner.Invalidate();
		}

		internal void ReapplyTheme()
		{
			UpdateButtons();
		}

		internal void UpdatePositionText()
		{
			_textBox.Text = PositionText;
		}

		private string PositionText
		{
			get
			{
				CurrencyManager manager = _navigator.CurrencyManager;
				// Shown one-based: position 0 reads "1", and an empty list at -1 reads "0".
				return manager == null ? String.Empty : (manager.Position + 1).ToString(CultureInfo.CurrentCulture);
			}
		}

		internal void UpdateCountLabel()
		{
			CurrencyManager manager = _navigator.CurrencyManager;
			// E.g. a format of "of {0}" with 12 rows gives "of 12".
			_countText = String.Format(CultureInfo.CurrentCulture, _navigator.CountLabelFormat,
				manager == null ? 0 : manager.Count);
			// The label's width decides where the following parts go, so the layout is redone.
			Owner.UpdateLayout();
		}

		#endregion

		#region Actions

		internal void OnMoveFirst()
		{
			Run(manager => manager.Position = 0);
		}

		/// <param name="repeated">Not used.</param>
		internal void OnMovePrevious(bool repeated)
		{
			Run(manager => manager.Position -= 1);
		}

		/// <param name="repeated">Not used.</param>
		internal void OnMoveNext(bool repeated)
		{
			Run(manager => manager.Position += 1);
		}

		internal void OnMoveLast()
		{
			Run(manager => manager.Position = manager.Count - 1);
		}

		internal void OnAddNew()
		{
			Run(manager => manager.AddNew());
		}

		internal void OnDelete()
		{
			Run(manager =>
			{
				// A ConfirmDelete handler can set Cancel to keep the row.
				CancelEventArgs e = new CancelEventArgs();
				_navigator.RaiseConfirmDelete(e);
				if (!e.Cancel)
					manager.RemoveAt(manager.Position);
			});
		}

		internal void OnEdit()
		{
			Run(manager => _navigator.RaiseEditing(manager.Position));
		}

		internal void OnApply()
		{
			// Any exception from committing or cancelling the current row's edit reaches
			// ReportError through Run.
			Run(manager => manager.EndCurrentEdit());
		}

		internal void OnCancel()
		{
			Run(manager => manager.CancelCurrentEdit());
		}

		internal void OnSave()
		{
			// Saving and reloading are left to the SaveData and ReloadData handlers; the manager
			// is only checked for being bound.
			Run(manager => _navigator.RaiseSaveData());
		}

		internal void OnReload()
		{
			Run(manager => _navigator.RaiseReloadData());
		}

		private void Run(Action<CurrencyManager> action)
		{
			CurrencyManager manager = _navigator.CurrencyManager;
			// While the navigator is unbound, every action does nothing.
			if (manager == null)
				return;
			try
			{
				// Any exception, from the manager or from an event handler, is reported instead of
				// leaving the method.
				action(manager);
			}
			catch (Exception exception)
			{
				ReportError(exception);
			}
		}

		/// <summary>
		/// Hands the exception to the Error event; unless a handler handles it, its message is
		/// shown. The box then shows the current position again.
		/// </summary>
		private void ReportError(Exception exception)
		{
			InputNavigatorErrorEventArgs e = new InputNavigatorErrorEventArgs(exception);
			_navigator.RaiseError(e);
			if (!e.Handled)
				MessageBox.Show(exception.Message);
			// The box may still hold a rejected number, so it is reset to the current row.
			UpdatePositionText();
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Enter applies the number and is kept from reaching the box.
				e.SuppressKeyPress = true;
				ApplyPositionText();
			}
		}

		private void TextBox_Leave(object sender, EventArgs e)
		{
			// Leaving the box also applies what was typed.
			ApplyPositionText();
		}

		/// <summary>
		/// Moves to the position typed into the box, from 1 to the row count.
		/// </summary>
		private void ApplyPositionText()
		{
			CurrencyManager manager = _navigator.CurrencyManager;
			// Unchanged text means nothing new was typed, so leaving after Enter does not apply
			// the number twice.
			if (manager == null || _textBox.Text == PositionText)
				return;
			int position;
			// Example with 10 rows: "3" moves to position 2; "0", "11" or "abc" reports the
			// wrong-position text formatted with 10 through the Error event, and the box is reset.
			if (Int32.TryParse(_textBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out position) &&
				position >= 1 && position <= manager.Count)
			{
				manager.Position = position - 1;
				UpdatePositionText();
			}
			else
				ReportError(new ApplicationException(String.Format(CultureInfo.CurrentCulture,
					WrongPositionErrorText, manager.Count)));
		}

		#endregion

		#region Layout and painting

		private bool IsPositionVisible
		{
			get { return (_navigatorItems & InputNavigatorItems.Position) != 0; }
		}

		private bool IsButtonVisible(int button)
		{
			switch ((InputNavigatorButton)button)
			{
				case InputNavigatorButton.Edit:
					return _showEditButton;
				case InputNavigatorButton.Save:
					return _showSaveButton;
				case InputNavigatorButton.Reload:
					return _showReloadButton;
				default:
					// Other buttons test the flag 1 << button, so button 2 tests the flag of value
					// 4; Edit, Save and Reload follow their own Show properties instead.
					return (_navigatorItems & (InputNavigatorItems)(1 << button)) != 0;
			}
		}

		/// <summary>
		/// The size of the images on the buttons; -1, -1 is the images' own size.
		/// </summary>
		private Size ImageBoxSize
		{
			get
			{
				// Either coordinate negative means no fixed size: the first image that is set
				// gives the size, and without any image it is 16 by 16.
				if (_imageSize.Width >= 0 && _imageSize.Height >= 0)
					return _imageSize;
				foreach (Image image in _images)
				{
					if (image != null)
						return image.Size;
				}
				return new Size(16, 16);
			}
		}

		private Size ButtonSize
		{
			// E.g. a 16 by 16 box plus 4 on each side gives 24 by 24.
			get { return ImageBoxSize + new Size(2 * ButtonMargin, 2 * ButtonMargin); }
		}

		internal override Size GetPreferredSize()
		{
			Size button = ButtonSize;
			Size size = new Size(0, button.Height);
			foreach (int part in Parts)
			{
				if (part < 0 && IsPositionVisible)
				{
					// The position part takes the box, the count text and a gap after each; with
					// 50, 30 and 3 it adds 86. Its height counts too, since the text box may be
					// taller than a button.
					size.Width += _positionWidth + TextRenderer.MeasureText(_countText, Font).Width + 2 * Gap;
					size.Height = Math.Max(size.Height, _textBox.Height);
				}
				else if (part >= 0 && IsButtonVisible(part))
					size.Width += button.Width;
			}
			return size;
		}

		internal override void Arrange(Rectangle bounds)
		{
			// Stored first so Invalidate uses the new bounds.
			base.Arrange(bounds);
			Size button = ButtonSize;
			int x = bounds.X;
			_textBox.Visible = IsPositionVisible;
			foreach (int part in Parts)
			{
				if (part < 0 && IsPositionVisible)
				{
					// The box keeps its own height and is centered vertically; its width is
					// PositionWidth.
					_textBox.SetBounds(x, bounds.Y + (bounds.Height - _textBox.Height) / 2, _positionWidth, _textBox.Height);
					x += _positionWidth + Gap;
					int width = TextRenderer.MeasureText(_countText, Font).Width;
					// The label spans the full height; Paint centers its text vertically.
					_countBounds = new Rectangle(x, bounds.Y, width, bounds.Height);
					x += width + Gap;
				}
				else if (part >= 0)
				{
					// Hidden buttons get an empty rectangle: they take no width, ButtonAt never
					// finds them and Paint skips them.
					_buttonBounds[part] = IsButtonVisible(part) ? new Rectangle(x, bounds.Y + (bounds.Height - button.Height) / 2, button.Width, button.Height) : Rectangle.Empty;
					x += _buttonBounds[part].Width;
				}
			}
		}

		internal override void Paint(Graphics g)
		{
			for (int i = 0; i < ButtonCount; i++)
			{
				Rectangle bounds = _buttonBounds[i];
				if (bounds.IsEmpty)
					continue;
				// A button is drawn disabled when the element is inactive or the button cannot
				// act; pressed wins over hot.
				bool enabled = Active && IsButtonEnabled((InputNavigatorButton)i);
				PushButtonState state = !enabled ? PushButtonState.Disabled
					: i == _pressedButton ? PushButtonState.Pressed
					: i == _hotButton ? PushButtonState.Hot : PushButtonState.Normal;
				ButtonRenderer.DrawButton(g, bounds, state);
				// The image is drawn inside the margin, within the button's frame.
				if (_images[i] != null)
					DrawImage(g, _images[i], Rectangle.Inflate(bounds, -ButtonMargin, -ButtonMargin), enabled);
			}
			// The count label is drawn only with the position box; the text box paints itself.
			if (IsPositionVisible)
				TextRenderer.DrawText(g, _countText, Font, _countBounds, Active ? Panel.ForeColor : SystemColors.GrayText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		/// <summary>
		/// Draws the image in its box, clipped, scaled or stretched, at its alignment; grayed when disabled.
		/// </summary>
		private void DrawImage(Graphics g, Image image, Rectangle box, bool enabled)
		{
			// Scalings other than Stretch and Scale keep the image's own size, which may be larger
			// than the box; the clip below cuts it.
			Size size = image.Size;
			if (_imageScaling == InputImageScaling.Stretch)
				size = box.Size;
			else if (_imageScaling == InputImageScaling.Scale)
			{
				// Scale uses the smaller ratio to keep the aspect ratio, up or down: a 32 by 16
				// image in a 16 by 16 box becomes 16 by 8, and an 8 by 8 image becomes 16 by 16.
				float scale = Math.Min((float)box.Width / size.Width, (float)box.Height / size.Height);
				size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
			}
			// The nine alignments go row by row: the column is the value modulo 3, the row the value
			// divided by 3.
			int column = (int)_imageAlign % 3;
			int row = (int)_imageAlign / 3;
			// Column and row take 0, half or all of the free space: value 5 gives column 2 and row
			// 1, so the image sits at the right edge, centered vertically. An image larger than
			// the box leaves negative free space and shifts up and left.
			Rectangle destination = new Rectangle(box.X + (box.Width - size.Width) * column / 2,
				box.Y + (box.Height - size.Height) * row / 2, size.Width, size.Height);
			ImageAttributes attributes = new ImageAttributes();
			if (!enabled)
			{
				// The rows are the source red, green, blue and alpha: each output color becomes
				// 0.3 R + 0.59 G + 0.11 B, a gray, and alpha is halved.
				attributes.SetColorMatrix(new ColorMatrix(new float[][] {
					new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
					new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
					new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
					new float[] { 0, 0, 0, 0.5f, 0 },
					new float[] { 0, 0, 0, 0, 1 } }));
			}
			// The clip is saved and restored so it does not affect what is painted afterwards.
			GraphicsState saved = g.Save();
			g.IntersectClip(box);
			g.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			g.Restore(saved);
			attributes.Dispose();
		}

		#endregion

		#region Mouse

		private int ButtonAt(Point point)
		{
			// Returns the first button whose rectangle holds the point, or -1 when none does.
			for (int i = 0; i < ButtonCount; i++)
			{
				if (_buttonBounds[i].Contains(point))
					return i;
			}
			return -1;
		}

		private static bool IsRepeating(int button)
		{
			// Only Move Previous and Move Next repeat while held.
			return button == (int)InputNavigatorButton.MovePrevious || button == (int)InputNavigatorButton.MoveNext;
		}

		internal override void OnMouseDown(MouseEventArgs e)
		{
			int button = ButtonAt(e.Location);
			// Only a left press on an enabled button of a clickable panel starts a press.
			if (e.Button != MouseButtons.Left || button < 0 || !InputUtil.CanClick(Owner) ||
				!IsButtonEnabled((InputNavigatorButton)button))
				return;
			_pressedButton = button;
			Owner.Invalidate();
			if (IsRepeating(button))
			{
				// Move Previous and Move Next act at once, then repeat while they are held.
				_navigator.RaiseButtonClick((InputNavigatorButton)button);
				// Timer intervals must be at least 1, so zero or negative settings become 1 ms;
				// the first repeat waits for the longer delay.
				_repeatTimer.Interval = Math.Max(1, MoveButtonPressDelay);
				_repeatTimer.Start();
			}
		}

		internal override void OnMouseUp(MouseEventArgs e)
		{
			// Saved before StopPress clears it.
			int button = _pressedButton;
			StopPress();
			// Repeating buttons already acted on the press, so their release does nothing more;
			// other buttons act only when released over the same button while it can still act.
			if (button >= 0 && !IsRepeating(button) && _buttonBounds[button].Contains(e.Location) &&
				IsButtonEnabled((InputNavigatorButton)button))
				_navigator.RaiseButtonClick((InputNavigatorButton)button);
		}

		internal override void OnMouseMove(MouseEventArgs e)
		{
			int button = ButtonAt(e.Location);
			// Repaints only when the hot button changes.
			if (button != _hotButton)
			{
				_hotButton = button;
				Owner.Invalidate();
			}
		}

		internal override void OnMouseLeave()
		{
			_hotButton = -1;
			// Leaving ends any press without a click and stops repeating.
			StopPress();
		}

		private void StopPress()
		{
			_repeatTimer.Stop();
			_pressedButton = -1;
			Owner.Invalidate();
		}

		private void RepeatTimer_Tick(object sender, EventArgs e)
		{
			// After the first tick the timer switches from the delay to the interval: with 500 and
			// 150, moves come at 0, 500, 650 and 800 ms.
			_repeatTimer.Interval = Math.Max(1, MoveButtonPressInterval);
			// Repeating stops once the button can no longer act, such as Move Next at the last
			// row.
			if (_pressedButton < 0 || !IsButtonEnabled((InputNavigatorButton)_pressedButton))
				StopPress();
			else
				_navigator.RaiseButtonClick((InputNavigatorButton)_pressedButton);
		}

		internal override string GetToolTip(Point point)
		{
			int button = ButtonAt(point);
			// Null when no button is under the point or its tooltip is empty.
			return button >= 0 && _toolTips[button].Length > 0 ? _toolTips[button] : null;
		}

		#endregion
	}
}
