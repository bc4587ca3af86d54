using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;
using System.Globalization;

using C1.Win.C1InputPanel.Localization;
using C1.Framework;


namespace C1.Win.C1InputPanel
{
	/// <summary>
	/// Represents a data navigator that behaves like the <see cref="System.Windows.Forms.BindingNavigator"/> control.
	/// </summary>
	[System.ComponentModel.DefaultEvent("ButtonClick")]
	public class InputDataNavigator : InputComponent
	{
		private string _countLabelFormat;

		private CurrencyManager _currencyManager;

		internal override void CreateElement()
		{
			// The field is assigned directly, not through CountLabelFormat. The setter calls into
			// the element, which is only created on the next line.
			_countLabelFormat = DefaultCountLabelFormat;
			XInputElement = new XInputDataNavigator(this);
		}

		internal override void InitializeNewItem(InputComponentCollection collection)
		{
			// The resource is one strip of 11 images, one for each button. Each call takes the image
			// at the given index, 0 to 10, in the same order as the buttons assigned below. The
			// strip must stay in step with ButtonCount.
			Image image = InputUtil.GetImageFromResource("NavigatorImages.png");
			MoveFirstImage = InputUtil.ExtractImageH(image, 0, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MoveFirst, Strings.Misc.MoveFirst);
			MovePreviousImage = InputUtil.ExtractImageH(image, 1, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MovePrevious, Strings.Misc.MovePrevious);
			MoveNextImage = InputUtil.ExtractImageH(image, 2, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MoveNext, Strings.Misc.MoveNext);
			MoveLastImage = InputUtil.ExtractImageH(image, 3, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MoveLast, Strings.Misc.MoveLast);
			AddNewImage = InputUtil.ExtractImageH(image, 4, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.AddNew, Strings.Misc.AddNew);
			DeleteImage = InputUtil.ExtractImageH(image, 5, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Delete, Strings.Misc.Delete);
			EditImage = InputUtil.ExtractImageH(image, 6, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Edit, Strings.Misc.Edit);
			ApplyImage = InputUtil.ExtractImageH(image, 7, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Apply, Strings.Misc.ApplyChanges);
			CancelImage = InputUtil.ExtractImageH(image, 8, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Cancel, Strings.Misc.CancelChanges);
			SaveImage = InputUtil.ExtractImageH(image, 9, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Save, Strings.Misc.SaveData);
			ReloadImage = InputUtil.ExtractImageH(image, 10, XInputDataNavigator.ButtonCount);
			XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Reload, Strings.Misc.ReloadData);
			// 500 and 150 match the DefaultValue attributes, so a new item does not save these
			// values.
			MoveButtonPressDelay = 500;
			MoveButtonPressInterval = 150;
		}

		internal override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			ValidateCurrencyManager();
		}

		internal override void UpdateDataSource(object dataSource, object prevDataSource)
		{
			// The navigator follows a data source change only when it was bound to the source
			// being replaced; this is a reference comparison. A navigator given its own, different
			// source keeps it. The current DataMember is kept across the switch.
			if (_dataSource == prevDataSource)
				SetDataBinding(dataSource, _dataMember);
			base.UpdateDataSource(dataSource, prevDataSource);
		}

		private void ValidateCurrencyManager()
		{
			C1InputPanel panel = InputPanel;
			CurrencyManager newCurrencyManager = null;
			// A currency manager is only resolved at run time and outside panel initialization. In
			// design mode or while initializing, the navigator stays unbound and shows the unbound
			// state. OnBindingContextChanged calls this again later.
			if (_dataSource != null && panel != null &&
						!panel.InDesignMode && !panel.Initializing)
			{
				BindingContext context = panel.BindingContext;
				if (context != null)
					newCurrencyManager = context[_dataSource, _dataMember]
								as CurrencyManager;
			}

			// Returning when the manager is unchanged keeps the handlers from being attached
			// twice. It also skips a needless refresh.
			if (object.ReferenceEquals(newCurrencyManager, _currencyManager))
				return;

			// The old manager's events are detached before switching, so a list this navigator no
			// longer shows cannot update it.
			if (_currencyManager != null)
			{
				_currencyManager.PositionChanged -= CurrencyManager_PositionChanged;
				_currencyManager.ListChanged -= CurrencyManager_ListChanged;
			}

			_currencyManager = newCurrencyManager;
			if (newCurrencyManager != null)
			{
				_currencyManager.PositionChanged += CurrencyManager_PositionChanged;
				_currencyManager.ListChanged += CurrencyManager_ListChanged;
			}

			// The buttons, position text and count label are refreshed after every switch,
			// including a switch to null. This makes them show the unbound state too.
			XInputDataNavigator.UpdateButtons();
			XInputDataNavigator.UpdatePositionText();
			XInputDataNavigator.UpdateCountLabel();
		}

		void CurrencyManager_PositionChanged(object sender, EventArgs e)
		{
			XInputDataNavigator.UpdateButtons();
			XInputDataNavigator.UpdatePositionText();
			// PositionChanged is raised after the buttons and text are updated, so handlers see
			// the refreshed display.
			RaisePositionChanged();
		}

		void CurrencyManager_ListChanged(object sender, ListChangedEventArgs e)
		{
			// The position text is rebuilt here only on Reset. Other list changes update it only
			// through PositionChanged. The buttons and count label are refreshed for every change
			// because the record count may have changed.
			if (e.ListChangedType == ListChangedType.Reset)
				XInputDataNavigator.UpdatePositionText();

			XInputDataNavigator.UpdateButtons();
			XInputDataNavigator.UpdateCountLabel();
		}


		/// <remarks>
		/// This method performs the loading of InputDataNavigator using the specified XmlNode.
		/// </remarks>
		internal override void Load(XmlNode node)
		{
			// Text and data binding are not saved or loaded, so a loaded navigator keeps whatever
			// binding it already had.
			LoadCommonProperties(node, ExcludedProperties.Text | ExcludedProperties.Data);

			TypeConverter converter;
			// An absent attribute means All, the mirror of Save, which omits All. Each read below
			// uses the same default that Save leaves out, so omitted attributes round-trip.
			string value = XmlUtil.Read(node, "navigatorItems", String.Empty);
			if (value.Length > 0)
			{
				converter = TypeDescriptor.GetConverter(typeof(InputNavigatorItems));
				// The invariant culture makes the saved text independent of the machine's locale.
				NavigatorItems = (InputNavigatorItems)converter.ConvertFromString(
					null, CultureInfo.InvariantCulture, value);
			}
			else
				NavigatorItems = InputNavigatorItems.All;

			ShowEditButton = XmlUtil.Read(node, "showEditButton", false);
			ShowSaveButton = XmlUtil.Read(node, "showSaveButton", false);
			ShowReloadButton = XmlUtil.Read(node, "showReloadButton", false);

			converter = TypeDescriptor.GetConverter(typeof(Size));
			// "-1, -1" is both the property's default and what Save skips. Save converts Size(-1,
			// -1) with the invariant culture to exactly "-1, -1", so it is not written.
			value = XmlUtil.Read(node, "imageSize", "-1, -1");
			ImageSize = (Size)converter.ConvertFromString(
				null, CultureInfo.InvariantCulture, value);

			value = XmlUtil.Read(node, "imageAlign", String.Empty);
			if (value.Length > 0)
				ImageAlign = (InputImageAlignment)Enum.Parse(
					typeof(InputImageAlignment), value);
			else
				ImageAlign = InputImageAlignment.MiddleCenter;

			value = XmlUtil.Read(node, "imageScaling", String.Empty);
			if (value.Length > 0)
				ImageScaling = (InputImageScaling)Enum.Parse(
					typeof(InputImageScaling), value);
			else
				ImageScaling = InputImageScaling.Scale;

			PositionWidth = XmlUtil.Read(node, "positionWidth", 50);

			value = XmlUtil.Read(node, "textAlign", String.Empty);
			if (value.Length > 0)
				TextAlign = (HorizontalAlignment)Enum.Parse(
					typeof(HorizontalAlignment), value);
			else
				TextAlign = HorizontalAlignment.Left;

			// An empty or missing value resets the format. An empty string would be rejected by
			// the setter anyway, since it lacks "{0}".
			value = XmlUtil.Read(node, "countLabelFormat", String.Empty);
			if (value.Length > 0)
				CountLabelFormat = value;
			else
				ResetCountLabelFormat();

			value = XmlUtil.Read(node, "wrongPositionErrorText", String.Empty);
			if (value.Length > 0)
				WrongPositionErrorText = value;
			else
				ResetWrongPositionErrorText();

			// These defaults, 500 and 150, must match the DefaultValue attributes and Save, or
			// missing attributes would load as different values.
			MoveButtonPressDelay = XmlUtil.Read(node, "moveButtonPressDelay", 500);
			MoveButtonPressInterval = XmlUtil.Read(node, "moveButtonPressInterval", 150);

			// A missing tooltip attribute loads as empty. This replaces the localized tooltips set
			// by InitializeNewItem, which Save therefore writes out explicitly.
			MoveFirstToolTip = XmlUtil.Read(node, "moveFirstToolTip", String.Empty);
			MovePreviousToolTip = XmlUtil.Read(node, "movePreviousToolTip", String.Empty);
			MoveNextToolTip = XmlUtil.Read(node, "moveNextToolTip", String.Empty);
			MoveLastToolTip = XmlUtil.Read(node, "moveLastToolTip", String.Empty);
			AddNewToolTip = XmlUtil.Read(node, "addNewToolTip", String.Empty);
			DeleteToolTip = XmlUtil.Read(node, "deleteToolTip", String.Empty);
			EditToolTip = XmlUtil.Read(node, "editToolTip", String.Empty);
			ApplyToolTip = XmlUtil.Read(node, "applyToolTip", String.Empty);
			CancelToolTip = XmlUtil.Read(node, "cancelToolTip", String.Empty);
			SaveToolTip = XmlUtil.Read(node, "saveToolTip", String.Empty);
			ReloadToolTip = XmlUtil.Read(node, "reloadToolTip", String.Empty);

			MoveFirstImage = XmlUtil.ReadImage(node, "moveFirstImage");
			MovePreviousImage = XmlUtil.ReadImage(node, "movePreviousImage");
			MoveNextImage = XmlUtil.ReadImage(node, "moveNextImage");
			MoveLastImage = XmlUtil.ReadImage(node, "moveLastImage");
			AddNewImage = XmlUtil.ReadImage(node, "addNewImage");
			DeleteImage = XmlUtil.ReadImage(node, "deleteImage");
			EditImage = XmlUtil.ReadImage(node, "editImage");
			ApplyImage = XmlUtil.ReadImage(node, "applyImage");
			CancelImage = XmlUtil.ReadImage(node, "cancelImage");
			SaveImage = XmlUtil.ReadImage(node, "saveImage");
			ReloadImage = XmlUtil.ReadImage(node, "reloadImage");
		}

		/// <remarks>
		/// This method performs the saving of InputDataNavigator to the specified XmlTextWriter
		/// </remarks>
		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("dataNavigator");

			SaveCommonProperties(writer, ExcludedProperties.Text | ExcludedProperties.Data);

			TypeConverter converter;
			// All is not written; Load treats a missing attribute as All.
			if (NavigatorItems != InputNavigatorItems.All)
			{
				converter = TypeDescriptor.GetConverter(typeof(InputNavigatorItems));
				writer.WriteAttributeString("navigatorItems", converter.ConvertToString(
											null, CultureInfo.InvariantCulture, NavigatorItems));
			}

			XmlUtil.Write(writer, "showEditButton", ShowEditButton, false);
			XmlUtil.Write(writer, "showSaveButton", ShowSaveButton, false);
			XmlUtil.Write(writer, "showReloadButton", ShowReloadButton, false);

			converter = TypeDescriptor.GetConverter(typeof(Size));
			string value = converter.ConvertToString(
					null, CultureInfo.InvariantCulture, ImageSize);
			// Values equal to the given default are not written; Load supplies the same default
			// back.
			XmlUtil.Write(writer, "imageSize", value, "-1, -1");

			if (ImageAlign != InputImageAlignment.MiddleCenter)
				writer.WriteAttributeString("imageAlign", ImageAlign.ToString());
			if (ImageScaling != InputImageScaling.Scale)
				writer.WriteAttributeString("imageScaling", ImageScaling.ToString());

			XmlUtil.Write(writer, "positionWidth", PositionWidth, 50);
			if (TextAlign != HorizontalAlignment.Left)
				writer.WriteAttributeString("textAlign", TextAlign.ToString());

			// The default format is not written, so a loaded navigator picks up the current
			// DefaultCountLabelFormat.
			if (ShouldSerializeCountLabelFormat())
				writer.WriteAttributeString("countLabelFormat", CountLabelFormat);

			if (ShouldSerializeWrongPositionErrorText())
				writer.WriteAttributeString("wrongPositionErrorText",
					WrongPositionErrorText);

			XmlUtil.Write(writer, "moveButtonPressDelay", MoveButtonPressDelay, 500);
			XmlUtil.Write(writer, "moveButtonPressInterval", MoveButtonPressInterval, 150);

			XmlUtil.Write(writer, "moveFirstToolTip", MoveFirstToolTip, String.Empty);
			XmlUtil.Write(writer, "movePreviousToolTip", MovePreviousToolTip, String.Empty);
			XmlUtil.Write(writer, "moveNextToolTip", MoveNextToolTip, String.Empty);
			XmlUtil.Write(writer, "moveLastToolTip", MoveLastToolTip, String.Empty);
			XmlUtil.Write(writer, "addNewToolTip", AddNewToolTip, String.Empty);
			XmlUtil.Write(writer, "deleteToolTip", DeleteToolTip, String.Empty);
			XmlUtil.Write(writer, "editToolTip", EditToolTip, String.Empty);
			XmlUtil.Write(writer, "applyToolTip", ApplyToolTip, String.Empty);
			XmlUtil.Write(writer, "cancelToolTip", CancelToolTip, String.Empty);
			XmlUtil.Write(writer, "saveToolTip", SaveToolTip, String.Empty);
			XmlUtil.Write(writer, "reloadToolTip", ReloadToolTip, String.Empty);

			XmlUtil.WriteImage(writer, "moveFirstImage", MoveFirstImage);
			XmlUtil.WriteImage(writer, "movePreviousImage", MovePreviousImage);
			XmlUtil.WriteImage(writer, "moveNextImage", MoveNextImage);
			XmlUtil.WriteImage(writer, "moveLastImage", MoveLastImage);
			XmlUtil.WriteImage(writer, "addNewImage", AddNewImage);
			XmlUtil.WriteImage(writer, "deleteImage", DeleteImage);
			XmlUtil.WriteImage(writer, "editImage", EditImage);
			XmlUtil.WriteImage(writer, "applyImage", ApplyImage);
			XmlUtil.WriteImage(writer, "cancelImage", CancelImage);
			XmlUtil.WriteImage(writer, "saveImage", SaveImage);
			XmlUtil.WriteImage(writer, "reloadImage", ReloadImage);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Gets or sets a value indicating whether this component can respond to user interaction.
		/// </summary>
		public override bool Enabled
		{
			// Enabled is held on the element as WasEnabled rather than in the base class.
			get { return XInputDataNavigator.WasEnabled; }
			set
			{
				XInputDataNavigator element = XInputDataNavigator;
				// The theme is reapplied only when the value actually changes.
				if (element.WasEnabled != value)
				{
					element.WasEnabled = value;
					element.ReapplyTheme();
				}
			}
		}


		/// <summary>
		/// The data source object for this InputDataNavigator.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("InputDataNavigator.DataSource", "The data source object for this InputDataNavigator.")]
		public override object DataSource
		{
			get { return _dataSource; }
			set
			{
				if (_dataSource != value)
				{
					if (_dataSource != null)
						_dataMember = String.Empty;
					SetDataBinding(value, _dataMember);
				}
			}
		}

		/// <summary>
		/// The specific list in a <see cref="DataSource"/> object that the <see cref="InputDataNavigator"/> navigates.
		/// </summary>
		[DefaultValue("")]
		[C1Category("Data")]
		[C1Description("InputDataNavigator.DataMember", "The specific list in a DataSource object that the InputDataNavigator navigates.")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		public string DataMember
		{
			get { return _dataMember; }
			set
			{
				// Null is stored as an empty string, so comparisons and BindingContext lookups
				// always use "" for "no member".
				if (value == null)
					value = String.Empty;
				if (_dataMember != value)
				{
					// Without a source, the member is only stored. With a source, the binding is
					// resolved again at once.
					if (_dataSource != null)
						SetDataBinding(_dataSource, value);
					else
						_dataMember = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the index of the currently selected cell or row.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Bindable(true)]
		public int Position
		{
			get
			{
				// When unbound, the position reads as -1 and assignments are ignored.
				if (_currencyManager == null)
					return -1;
				return _currencyManager.Position;
			}
			set
			{
				if (_currencyManager != null)
					_currencyManager.Position = value;
			}
		}

		/// <summary>
		/// The currency manager of the data source that the control is bound to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CurrencyManager CurrencyManager
		{
			get { return _currencyManager; }
		}



		#region Appearance Category

		/// <summary>
		/// Indicates which items should appear on the <see cref="InputDataNavigator"/>.
		/// </summary>
		[DefaultValue(InputNavigatorItems.All)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.NavigatorItems", "Indicates which items should appear on the InputDataNavigator.")]
		[Editor("C1.Win.C1InputPanel.Design.FlagsUITypeEditor, C1.Win.C1InputPanel.4.Design, Version=4.0.20203.457", typeof(UITypeEditor))]
		public InputNavigatorItems NavigatorItems
		{
			get { return XInputDataNavigator.NavigatorItems; }
			set { XInputDataNavigator.NavigatorItems = value; }
		}

		/// <summary>
		/// Indicates whether the 'Edit' button should appear on the <see cref="InputDataNavigator"/>.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ShowEditButton", "Indicates whether the 'Edit' button should appear on the InputDataNavigator.")]
		public bool ShowEditButton
		{
			get { return XInputDataNavigator.ShowEditButton; }
			set { XInputDataNavigator.ShowEditButton = value; }
		}

		/// <summary>
		/// Indicates whether the 'Save Data' button should appear on the <see cref="InputDataNavigator"/>.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ShowSaveButton", "Indicates whether the 'Save Data' button should appear on the InputDataNavigator.")]
		public bool ShowSaveButton
		{
			get { return XInputDataNavigator.ShowSaveButton; }
			set { XInputDataNavigator.ShowSaveButton = value; }
		}

		/// <summary>
		/// Indicates whether the 'Reload Data' button should appear on the <see cref="InputDataNavigator"/>.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ShowReloadButton", "Indicates whether the 'Reload Data' button should appear on the InputDataNavigator.")]
		public bool ShowReloadButton
		{
			get { return XInputDataNavigator.ShowReloadButton; }
			set { XInputDataNavigator.ShowReloadButton = value; }
		}

		/// <summary>
		/// The size of the images that will be displayed on the buttons.
		/// </summary>
		[DefaultValue(typeof(Size), "-1, -1")]
		[Localizable(true)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ImageSize", "The size of the images that will be displayed on the buttons.")]
		public Size ImageSize
		{
			get { return XInputDataNavigator.ImageSize; }
			set { XInputDataNavigator.ImageSize = value; }
		}

		/// <summary>
		/// The alignment of the image within the bounds specified by the <see cref="ImageSize"/> property.
		/// </summary>
		[Localizable(true)]
		[DefaultValue(InputImageAlignment.MiddleCenter)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ImageAlign", "The alignment of the image within the bounds specified by the ImageSize property.")]
		public InputImageAlignment ImageAlign
		{
			get { return XInputDataNavigator.ImageAlign; }
			set { XInputDataNavigator.ImageAlign = value; }
		}

		/// <summary>
		/// Specifies how the image will be scaled to fit within <see cref="ImageSize"/>.
		/// </summary>
		[Localizable(true)]
		[C1Category("Appearance")]
		[DefaultValue(InputImageScaling.Scale)]
		[C1Description("InputDataNavigator.ImageScaling", "Specifies how the image will be scaled to fit within 'ImageSize'.")]
		public InputImageScaling ImageScaling
		{
			get { return XInputDataNavigator.ImageScaling; }
			set { XInputDataNavigator.ImageScaling = value; }
		}

		/// <summary>
		/// The width of the text box that displays the current position.
		/// </summary>
		[DefaultValue(50)]
		[Localizable(true)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.PositionWidth", "The width of the text box that displays the current position.")]
		public int PositionWidth
		{
			get { return XInputDataNavigator.PositionWidth; }
			set { XInputDataNavigator.PositionWidth = value; }
		}

		/// <summary>
		/// Gets or sets how text is aligned in the text box that displays the current position.
		/// </summary>
		[DefaultValue(HorizontalAlignment.Left)]
		[Localizable(true)]
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.TextAlign", "Gets or sets how text is aligned in the text box that displays the current position.")]
		public HorizontalAlignment TextAlign
		{
			get { return XInputDataNavigator.TextAlign; }
			set { XInputDataNavigator.TextAlign = value; }
		}

		/// <summary>
		/// A string displayed as the count label.
		/// </summary>
		[C1Category("Appearance")]
		[Localizable(true)]
		[C1Description("InputDataNavigator.CountLabelFormat", "A string displayed as the count label.")]
		public string CountLabelFormat
		{
			get { return _countLabelFormat; }
			set
			{
				if (_countLabelFormat != value)
				{
					// The value must contain the literal text "{0}"; otherwise
					// ApplicationException is thrown, and null also throws. A format such as
					// "{0:N0}" is rejected because it does not contain that exact text. Setting
					// the current value again returns early and never throws.
					if (value == null || value.IndexOf(@"{0}") < 0)
						throw new ApplicationException(Strings.Misc.NoArgumentInCountLabel);
					_countLabelFormat = value;
					XInputDataNavigator.UpdateCountLabel();
				}
			}
		}

		protected bool ShouldSerializeCountLabelFormat()
		{
			// CountLabelFormat is never null here: CreateElement sets it, and the setter rejects
			// null.
			return !CountLabelFormat.Equals(DefaultCountLabelFormat);
		}

		protected void ResetCountLabelFormat()
		{
			CountLabelFormat = DefaultCountLabelFormat;
		}

		/// <summary>
		/// Both ShouldSerializeCountLabelFormat and ResetCountLabelFormat use this value. An
		/// override changes both the reset value and what counts as non-default when saving.
		/// </summary>
		protected virtual string DefaultCountLabelFormat
		{
			get { return Strings.Misc.OfX; }
		}

		#endregion

		#region Localization Category

		/// <summary>
		/// Error message that appears if the specified position number is incorrect.
		/// </summary>
		[Localizable(true)]
		[C1Category("Localization")]
		[C1Description("InputDataNavigator.WrongPositionErrorText", "Error message that appears if the specified position number is incorrect.")]
		public string WrongPositionErrorText
		{
			get { return XInputDataNavigator.WrongPositionErrorText; }
			set
			{
				// Unlike CountLabelFormat, a null value or one without "{0}" is silently ignored
				// here and the previous text is kept. This includes values read by Load.
				if (value != null &&
							value.IndexOf(@"{0}") >= 0)
				{
					XInputDataNavigator.WrongPositionErrorText = value;
				}
			}
		}

		protected bool ShouldSerializeWrongPositionErrorText()
		{
			// This constant is also the value ResetWrongPositionErrorText restores, so after a
			// reset nothing is written.
			return WrongPositionErrorText != InputConst.DataNavigator_WrongPositionText;
		}

		protected void ResetWrongPositionErrorText()
		{
			WrongPositionErrorText = InputConst.DataNavigator_WrongPositionText;
		}

		/// <inheritdoc/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ContextMenu ContextMenu
		{
			// The context menu belongs to the position text box, not to the whole navigator.
			get { return XInputDataNavigator.TextBoxControl.ContextMenu; }
			set { XInputDataNavigator.TextBoxControl.ContextMenu = value; }
		}

		/// <summary>
		/// Gets a System.Windows.Forms.TextBox that EditorControl contains.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public TextBox TextBox
		{
			get { return XInputDataNavigator.TextBoxControl; }
		}

		#endregion

		#region ToolTips Category

		/// <summary>
		/// The ToolTip associated with the 'Move First' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MoveFirstToolTip", "The ToolTip associated with the 'Move First' button.")]
		public string MoveFirstToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.MoveFirst); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MoveFirst, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Move Previous' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MovePreviousToolTip", "The ToolTip associated with the 'Move Previous' button.")]
		public string MovePreviousToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.MovePrevious); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MovePrevious, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Move Next' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MoveNextToolTip", "The ToolTip associated with the 'Move Next' button.")]
		public string MoveNextToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.MoveNext); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MoveNext, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Move Last' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MoveLastToolTip", "The ToolTip associated with the 'Move Last' button.")]
		public string MoveLastToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.MoveLast); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.MoveLast, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Add New' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.AddNewToolTip", "The ToolTip associated with the 'Add New' button.")]
		public string AddNewToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.AddNew); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.AddNew, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Delete' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.DeleteToolTip", "The ToolTip associated with the 'Delete' button.")]
		public string DeleteToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.Delete); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Delete, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Edit' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.EditToolTip", "The ToolTip associated with the 'Edit' button.")]
		public string EditToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.Edit); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Edit, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Apply' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.ApplyToolTip", "The ToolTip associated with the 'Apply' button.")]
		public string ApplyToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.Apply); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Apply, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Cancel' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.CancelToolTip", "The ToolTip associated with the 'Cancel' button.")]
		public string CancelToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.Cancel); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Cancel, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Save Data' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.SaveToolTip", "The ToolTip associated with the 'Save Data' button.")]
		public string SaveToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.Save); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Save, value); }
		}

		/// <summary>
		/// The ToolTip associated with the 'Reload Data' button.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.ReloadToolTip", "The ToolTip associated with the 'Reload Data' button.")]
		public string ReloadToolTip
		{
			get { return XInputDataNavigator.GetButtonToolTip(InputNavigatorButton.Reload); }
			set { XInputDataNavigator.SetButtonToolTip(InputNavigatorButton.Reload, value); }
		}

		#endregion

		#region Images Category

		/// <summary>
		/// The image associated with the 'Move First' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MoveFirstImage", "The image associated with the 'Move First' button.")]
		public Image MoveFirstImage
		{
			get { return XInputDataNavigator.MoveFirstImage; }
			set { XInputDataNavigator.MoveFirstImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Move Previous' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MovePreviousImage", "The image associated with the 'Move Previous' button.")]
		public Image MovePreviousImage
		{
			get { return XInputDataNavigator.MovePreviousImage; }
			set { XInputDataNavigator.MovePreviousImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Move Next' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MoveNextImage", "The image associated with the 'Move Next' button.")]
		public Image MoveNextImage
		{
			get { return XInputDataNavigator.MoveNextImage; }
			set { XInputDataNavigator.MoveNextImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Move Last' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MoveLastImage", "The image associated with the 'Move Last' button.")]
		public Image MoveLastImage
		{
			get { return XInputDataNavigator.MoveLastImage; }
			set { XInputDataNavigator.MoveLastImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Add New' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.AddNewImage", "The image associated with the 'Add New' button.")]
		public Image AddNewImage
		{
			get { return XInputDataNavigator.AddNewImage; }
			set { XInputDataNavigator.AddNewImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Delete' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.DeleteImage", "The image associated with the 'Delete' button.")]
		public Image DeleteImage
		{
			get { return XInputDataNavigator.DeleteImage; }
			set { XInputDataNavigator.DeleteImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Edit' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.EditImage", "The image associated with the 'Edit' button.")]
		public Image EditImage
		{
			get { return XInputDataNavigator.EditImage; }
			set { XInputDataNavigator.EditImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Apply' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.ApplyImage", "The image associated with the 'Apply' button.")]
		public Image ApplyImage
		{
			get { return XInputDataNavigator.ApplyImage; }
			set { XInputDataNavigator.ApplyImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Cancel' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.CancelImage", "The image associated with the 'Cancel' button.")]
		public Image CancelImage
		{
			get { return XInputDataNavigator.CancelImage; }
			set { XInputDataNavigator.CancelImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Save Data' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.SaveImage", "The image associated with the 'Save Data' button.")]
		public Image SaveImage
		{
			get { return XInputDataNavigator.SaveImage; }
			set { XInputDataNavigator.SaveImage = value; }
		}

		/// <summary>
		/// The image associated with the 'Reload Data' button.
		/// </summary>
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		[C1Category("Images")]
		[C1Description("InputDataNavigator.ReloadImage", "The image associated with the 'Reload Data' button.")]
		public Image ReloadImage
		{
			get { return XInputDataNavigator.ReloadImage; }
			set { XInputDataNavigator.ReloadImage = value; }
		}

		#endregion

		#region Behavior Category

		/// <summary>
		/// The interval before the 'Move Previous' and 'Move Next' buttons
		/// start firing click events, in milliseconds.
		/// </summary>
		[DefaultValue(500)]
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.MoveButtonPressDelay", "The interval before the 'Move Previous' and 'Move Next' buttons start firing click events, in milliseconds.")]
		public int MoveButtonPressDelay
		{
			get { return XInputDataNavigator.MoveButtonPressDelay; }
			set { XInputDataNavigator.MoveButtonPressDelay = value; }
		}

		/// <summary>
		/// The interval between clicks when the 'Move Previous' and 'Move Next' buttons are kept pressed, in milliseconds.
		/// </summary>
		[DefaultValue(150)]
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.MoveButtonPressInterval", "The interval between clicks when the 'Move Previous' and 'Move Next' buttons are kept pressed, in milliseconds.")]
		public int MoveButtonPressInterval
		{
			get { return XInputDataNavigator.MoveButtonPressInterval; }
			set { XInputDataNavigator.MoveButtonPressInterval = value; }
		}

		/// <summary>
		/// Not used by the <see cref="InputDataNavigator"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Bindable(false)]
		[Localizable(false)]
		public override string Text
		{
			get { return base.Text; }
			// Assignments are ignored; the navigator shows no text of its own.
			set { }
		}

		/// <summary>
		/// Not used by the <see cref="InputDataNavigator"/>.
		/// </summary>
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object BoundValue
		{
			get { return base.BoundValue; }
			// Assignments are ignored; the navigator has no bound value.
			set { }
		}

		/// <summary>
		/// Not used by the <see cref="InputDataNavigator"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string DataField
		{
			get { return base.DataField; }
			// Assignments are ignored; the navigator binds through DataSource and DataMember
			// instead.
			set { }
		}

		/// <summary>
		/// Not used by the <see cref="InputDataNavigator"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool DisableOnNoData
		{
			get { return base.DisableOnNoData; }
			// Assignments are ignored.
			set { }
		}

		/// <summary>
		/// Occurs before deleting a row. Allows to ask the user and cancel deleting
		/// if necessary.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.ConfirmDelete", "Occurs before deleting a row. Allows to ask the user and cancel deleting if necessary.")]
		public event CancelEventHandler ConfirmDelete;

		/// <summary>
		/// The OnConfirmDelete method is called in response to the C1InputPanel component
		/// requesting confirmation of deleting a row.
		/// </summary>
		/// <param name="e">A CancelEventArgs that contains the event data.</param>
		protected virtual void OnConfirmDelete(CancelEventArgs e)
		{
			if (ConfirmDelete != null)
				ConfirmDelete(this, e);
		}

		internal void RaiseConfirmDelete(CancelEventArgs e)
		{
			// Nothing is raised once the component is disposed; the other Raise methods follow the
			// same rule.
			if (IsDisposed)
				return;
			OnConfirmDelete(e);
		}

		#endregion

		#region Action Category

		/// <summary>
		/// Occurs when the 'Edit' button has been clicked.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputDataNavigator.Editing", "Occurs when the 'Edit' button has been clicked.")]
		public event InputNavigatorEditingEventHandler Editing;

		/// <summary>
		/// Raises the Editing event.
		/// </summary>
		/// <param name="e">A InputNavigatorEditingEventArgs that contains the event data.</param>
		protected virtual void OnEditing(InputNavigatorEditingEventArgs e)
		{
			if (Editing != null)
				Editing(this, e);
		}

		internal void RaiseEditing(int rowIndex)
		{
			if (IsDisposed)
				return;
			OnEditing(new InputNavigatorEditingEventArgs(rowIndex));
		}

		/// <summary>
		/// Occurs when the 'Save Data' button has been clicked.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputDataNavigator.SaveData", "Occurs when the 'Save Data' button has been clicked.")]
		public event EventHandler SaveData;

		/// <summary>
		/// Raises the SaveData event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnSaveData(EventArgs e)
		{
			if (SaveData != null)
				SaveData(this, e);
		}

		internal void RaiseSaveData()
		{
			if (IsDisposed)
				return;
			OnSaveData(EventArgs.Empty);
		}

		/// <summary>
		/// Occurs when the 'Reload Data' button has been clicked.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputDataNavigator.ReloadData", "Occurs when the 'Reload Data' button has been clicked.")]
		public event EventHandler ReloadData;

		/// <summary>
		/// Raises the ReloadData event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnReloadData(EventArgs e)
		{
			if (ReloadData != null)
				ReloadData(this, e);
		}

		internal void RaiseReloadData()
		{
			if (IsDisposed)
				return;
			OnReloadData(EventArgs.Empty);
		}

		#endregion

		#region Behavior Category

		/// <summary>
		/// Occurs when the current position has been changed.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.PositionChanged", "Occurs when the current position has been changed.")]
		public event EventHandler PositionChanged;

		/// <summary>
		/// Raises the PositionChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnPositionChanged(EventArgs e)
		{
			if (PositionChanged != null)
				PositionChanged(this, e);
		}

		internal void RaisePositionChanged()
		{
			if (IsDisposed)
				return;
			OnPositionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Occurs when an exception is thrown performing an action on button click.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.Error", "Occurs when an exception is thrown performing an action on button click.")]
		public event InputNavigatorErrorEventHandler Error;

		/// <summary>
		/// Raises the Error event.
		/// </summary>
		/// <param name="e">A <see cref="InputNavigatorErrorEventArgs"/> that contains the event data.</param>
		protected virtual void OnError(InputNavigatorErrorEventArgs e)
		{
			if (Error != null)
				Error(this, e);
		}

		internal void RaiseError(InputNavigatorErrorEventArgs e)
		{
			if (IsDisposed)
				return;
			OnError(e);
		}

		/// <summary>
		/// Occurs when a navigator button is clicked, before its built-in processing.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.BeforeButtonClick", "Occurs when a navigator button is clicked, before its built-in processing.")]
		public event InputNavigatorClickEventHandler BeforeButtonClick;

		/// <summary>
		/// Raises the BeforeButtonClick event.
		/// </summary>
		/// <param name="e">A InputNavigatorButtonEventArgs that contains the event data.</param>
		protected virtual void OnBeforeButtonClick(InputNavigatorClickEventArgs e)
		{
			if (BeforeButtonClick != null)
				BeforeButtonClick(this, e);
		}

		/// <summary>
		/// Occurs when a navigator button is clicked.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.ButtonClick", "Occurs when a navigator button is clicked.")]
		public event InputNavigatorClickEventHandler ButtonClick;

		/// <summary>
		/// Raises the ButtonClick event.
		/// </summary>
		/// <param name="e">A InputNavigatorButtonEventArgs that contains the event data.</param>
		protected virtual void OnButtonClick(InputNavigatorClickEventArgs e)
		{
			// The order is fixed: BeforeButtonClick first, then the built-in action, then
			// ButtonClick. IsDisposed is checked again before each step because a handler may
			// dispose the component partway through.
			if (!IsDisposed)
				OnBeforeButtonClick(e);
			// A BeforeButtonClick handler that sets Handled suppresses only the built-in action.
			// ButtonClick is still raised afterwards with the same event args.
			if (!IsDisposed && !e.Handled)
			{
				switch (e.Button)
				{
					case InputNavigatorButton.MoveFirst:
						XInputDataNavigator.OnMoveFirst();
						break;
					case InputNavigatorButton.MovePrevious:
						XInputDataNavigator.OnMovePrevious(false);
						break;
					case InputNavigatorButton.MoveNext:
						XInputDataNavigator.OnMoveNext(false);
						break;
					case InputNavigatorButton.MoveLast:
						XInputDataNavigator.OnMoveLast();
						break;
					case InputNavigatorButton.AddNew:
						XInputDataNavigator.OnAddNew();
						break;
					case InputNavigatorButton.Delete:
						XInputDataNavigator.OnDelete();
						break;
					case InputNavigatorButton.Edit:
						XInputDataNavigator.OnEdit();
						break;
					case InputNavigatorButton.Apply:
						XInputDataNavigator.OnApply();
						break;
					case InputNavigatorButton.Cancel:
						XInputDataNavigator.OnCancel();
						break;
					case InputNavigatorButton.Save:
						XInputDataNavigator.OnSave();
						break;
					case InputNavigatorButton.Reload:
						XInputDataNavigator.OnReload();
						break;
				}
			}

			// ButtonClick is raised even when the built-in action was skipped, so handlers must
			// check e.Handled if that matters to them.
			if (!IsDisposed && ButtonClick != null)
				ButtonClick(this, e);
		}

		internal void RaiseButtonClick(InputNavigatorButton button)
		{
			if (IsDisposed)
				return;
			// Every button except Move Previous and Move Next gives up mouse capture before its
			// action runs. Those two keep it because they are the only buttons that repeat while
			// held, using MoveButtonPressDelay and MoveButtonPressInterval.
			if (button != InputNavigatorButton.MovePrevious &&
						button != InputNavigatorButton.MoveNext)
			{
				NativeMethods.ReleaseCapture();
			}
			// Validation of the whole form runs before any button action. If it fails, for example
			// because a Validating handler cancels, the click is dropped: no BeforeButtonClick, no
			// action and no ButtonClick is raised.
			if (!ValidatePanel())
				return;
			OnButtonClick(new InputNavigatorClickEventArgs(button));
		}

		bool ValidatePanel()
		{
			// This walks up from the panel to the topmost parent and validates there. The panel
			// must be non-null at this point. If the top control is not a ContainerControl,
			// validation is skipped and the click goes ahead.
			Control c = InputPanel;
			while (c.Parent != null)
				c = c.Parent;
			ContainerControl requiredControl = c as ContainerControl;
			if (requiredControl == null || requiredControl.Validate())
				return true;
			return false;
		}

		#endregion

		#region Hided events

		/// <summary>See <see cref="Control.Validating"/>.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event System.ComponentModel.CancelEventHandler Validating;

		/// <summary>See <see cref="Control.Validated"/>.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event System.EventHandler Validated;

		/// <summary>See <see cref="Control.Click"/>.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new event System.EventHandler Click;

		/// <summary>See <see cref="Control.DoubleClick"/>.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event System.EventHandler DoubleClick;

		/// <summary>See <see cref="Control.TextChanged"/>.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new event System.EventHandler TextChanged;

		/// <summary>See <see cref="InputComponent.BoundValueChanged"/>.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event System.EventHandler BoundValueChanged;

		#endregion

		#region Public methods

		/// <summary>
		/// Sets the specified object data binding to the C1InputPanel control. When
		/// this control is bound to an object, the value of the specified member property
		/// and any properties that are bound to it are updated when the 'Add New',
		/// 'Move Previous', and 'Move Next' buttons are clicked.
		/// </summary>
		public void SetDataBinding(object dataSource, string dataMember)
		{
			// A null member is treated as empty, the same as in the DataMember setter.
			if (dataMember == null)
				dataMember = String.Empty;
			// Passing the current source and member again is a no-op and does not resolve the
			// currency manager again.
			if (dataSource != _dataSource || dataMember != _dataMember)
			{
				_dataSource = dataSource;
				_dataMember = dataMember;
				ValidateCurrencyManager();
			}
		}

		/// <summary>
		/// Simulates clicking the specified navigator button with regard to its
		/// 'Enabled' state. Unlike RaiseButtonClick() method, does nothing if the
		/// button is disabled.
		/// </summary>
		public void ClickButton(InputNavigatorButton button)
		{
			// Unlike RaiseButtonClick, this checks both whether the navigator can be clicked and
			// whether this button is enabled. RaiseButtonClick checks neither.
			if (!InputUtil.CanClick(this))
				return;
			if (!XInputDataNavigator.IsButtonEnabled(button))
				return;

			RaiseButtonClick(button);
		}

		#endregion

		internal override NewItemType GetItemType()
		{
			return NewItemType.InputDataNavigator;
		}

		protected override InputContentAlignment NotSetVerticalAlign
		{
			get { return InputContentAlignment.Near; }
		}

		internal override Control ContainedControl
		{
			get { return TextBox; }
		}

		/// <summary>
		/// The navigator does not use the common binding events. It follows the currency manager's
		/// PositionChanged and ListChanged events itself.
		/// </summary>
		internal override bool ShouldAttachBindingEvents
		{
			get { return false; }
		}

		internal override bool SupportDoubleClick
		{
			get { return false; }
		}

		/// <summary>
		/// A change in read-only state shows only through the enabled state of the buttons.
		/// </summary>
		internal override void UpdateReadOnly()
		{
			XInputDataNavigator.UpdateButtons();
		}

		private XInputDataNavigator XInputDataNavigator
		{
			// CreateElement always assigns an XInputDataNavigator, so this cast cannot fail once
			// the element exists.
			get { return (XInputDataNavigator)XInputElement; }
		}

	}
}
