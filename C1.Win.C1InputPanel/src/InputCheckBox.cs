using System;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1InputPanel.Localization;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// Represents an input component that enables triple-state selection and visual updates
    /// for the <see cref="InputCheckBox"/> class similar to that found in <b>System.Windows.Forms.CheckBox</b>.
    /// </summary>
    [DefaultEvent("CheckedChanged")]
    public class InputCheckBox : InputComponent, ISupportAccelerator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputCheckBox"/> class.
        /// </summary>
        public InputCheckBox() : base()
        {
        }

        internal override void CreateElement()
        {
            XInputElement = new XInputCheckBox(this);
        }

        internal override void InitializeNewItem(InputComponentCollection collection)
        {
            // A newly added item starts with the localized default check box caption.
            this.Text = Strings.Misc.CheckBox;
        }

        internal override void Load(XmlNode node)
        {
            LoadCommonProperties(node, ExcludedProperties.None);

            // ThreeState is read before CheckState, so that a saved Indeterminate state is loaded
            // while three states are already allowed.
            ThreeState = C1.Framework.XmlUtil.Read(node, "threeState", false);

            string s = C1.Framework.XmlUtil.Read(node, "checkState", string.Empty);
            // A missing or empty checkState attribute means Unchecked, which matches Save leaving
            // the attribute out for that value. Enum.Parse throws if the attribute holds a name
            // that is not a CheckState value.
            if (s.Length > 0)
            {
                CheckState = (CheckState)Enum.Parse(typeof(CheckState), s);
            }
            else
            {
                CheckState = CheckState.Unchecked;
            }

            AutoEllipsis = C1.Framework.XmlUtil.Read(node, "autoEllipsis", true);

            s = C1.Framework.XmlUtil.Read(node, "checkAlign", string.Empty);
            // A missing checkAlign attribute means Left, the value Save leaves out.
            if (s.Length > 0)
            {
                CheckAlign = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), s);
            }
            else
            {
                CheckAlign = HorizontalAlignment.Left;
            }
        }

        internal override void Save(XmlWriter writer)
        {
            // The element name and attribute names here must match the names Load reads.
            writer.WriteStartElement("checkBox");
            SaveCommonProperties(writer, ExcludedProperties.None);
            C1.Framework.XmlUtil.Write(writer, "threeState", ThreeState, false);
            // Unchecked is the default and is not written; Load restores it when the attribute is
            // absent.
            if (CheckState != CheckState.Unchecked)
            {
                writer.WriteAttributeString("checkState", CheckState.ToString());
            }
            C1.Framework.XmlUtil.Write(writer, "autoEllipsis", AutoEllipsis, true);
            // Left is the default alignment and is not written, in the same way as the check
            // state.
            if (CheckAlign != HorizontalAlignment.Left)
            {
                writer.WriteAttributeString("checkAlign", CheckAlign.ToString());
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="Checked"/> property should
        /// cycle through two or three states.
        /// </summary>
        [
        C1Description("InputCheckBox.ThreeState", "Indicates whether the InputCheckBox allows three check states rather than two."),
        DefaultValue(false),
        C1Category("Behavior")
        ]
        public bool ThreeState
        {
            get
            {
                return XInputCheckBox.ThreeState;
            }
            set
            {
                XInputCheckBox.ThreeState = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the component is checked.
        /// </summary>
        [
        C1Description("InputCheckBox.Checked", "Indicates whether the component is in the checked state."),
        DefaultValue(false),
        Bindable(true), 
        RefreshProperties(RefreshProperties.Repaint),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Category("Appearance")
        ]
        public bool Checked
        {
            get
            {
                return XInputCheckBox.Checked;
            }
            set
            {
                XInputCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the check state of the component.
        /// </summary>
        [
        C1Description("InputCheckBox.CheckState", "Specifies the state of the component."),
        DefaultValue(CheckState.Unchecked),
        Bindable(true), 
        RefreshProperties(RefreshProperties.Repaint),
        C1Category("Appearance")
        ]
        public CheckState CheckState
        {
            get
            {
                return XInputCheckBox.CheckState;
            }
            set
            {
                XInputCheckBox.CheckState = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the check box within the component.
        /// </summary>
        [
        C1Description("InputCheckBox.CheckAlign", "Specifies where the checkbox should be placed within the component."),
        Localizable(true),
        DefaultValue(HorizontalAlignment.Left),
        C1Category("Appearance")
        ]
        public HorizontalAlignment CheckAlign
        {
            get
            {
                return XInputCheckBox.CheckAlign;
            }
            set
            {
                XInputCheckBox.CheckAlign = value;
            }
        }

        /// <summary>
        /// Gets or sets the text associated with the component.
        /// </summary>
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public override string Text
        {
            get
            {
                return XInputCheckBox.Text;
            }
            set
            {
                // Null is stored as an empty string, so Text never returns null once set.
                if (value == null)
                {
                    value = string.Empty;
                }
                // TextChanged is raised only when the text actually changes.
                if (Text != value)
                {
                    XInputCheckBox.Text = value;
                    RaiseTextChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable automatic handling of text longer
        /// than the width of the component.
        /// </summary>
        [
        C1Description("InputCheckBox.AutoEllipsis", "Enables the automatic handling of text that extends beyond the width of the component."),
        DefaultValue(true), 
        C1Category("Behavior")
        ]
        public bool AutoEllipsis
        {
            get
            {
                return XInputCheckBox.AutoEllipsis;
            }
            set
            {
                // The panel is repainted when the setting changes, because the ellipsis changes
                // how the text is drawn. A component not yet placed in a panel has no panel to
                // repaint.
                if (AutoEllipsis != value)
                {
                    XInputCheckBox.AutoEllipsis = value;
                    C1InputPanel inputPanel = this.InputPanel;
                    if (inputPanel != null)
                    {
                        inputPanel.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating the current bound value as a bool, or <b>DBNull</b> when indeterminate.
        /// For InputCheckbox, this will map to the <see cref="CheckState"/> property.
        /// </summary>
        public override object BoundValue
        {
            get
            {
                switch (CheckState)
                {
                    case CheckState.Checked:
                        return true;
                    case CheckState.Unchecked:
                        return false;
                    case CheckState.Indeterminate:
                    // Any state other than Checked or Unchecked is reported as DBNull, the same as
                    // Indeterminate.
                    default:
                        return DBNull.Value;
                }
            }
            set
            {
                if (value == null)
                {
                    value = DBNull.Value;
                }
                // The value is only written when it differs from the current bound value, so
                // rebinding the same value does not set Checked or CheckState again.
                if (!object.Equals(this.BoundValue, value))
                {
                    if (value is bool)
                    {
                        this.Checked = (bool)value;
                    }
                    else if (value is DBNull)
                    {
                        this.CheckState = CheckState.Indeterminate;
                    }
                    else if (value is IConvertible)
                    {
                        // Any other convertible value, such as a number or a string, goes through
                        // IConvertible with the current culture; for example 1 becomes true and 0
                        // becomes false. A value that cannot convert throws from ToBoolean.
                        this.Checked = ((IConvertible)value).ToBoolean(CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        // A value that is neither bool, DBNull nor IConvertible is shown as
                        // indeterminate rather than rejected.
                        this.CheckState = CheckState.Indeterminate;
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="Checked"/> value of the component changes.
        /// </summary>
        [
        C1Description("InputCheckBox.CheckedChanged", "Fires when the value of the Checked property changes."),
        C1Category("Action")
        ]
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Raises the <see cref="CheckedChanged"/> event.
        /// </summary>
        /// <param name="e">An <b>EventArgs</b> that contains the event data.</param>
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if(CheckedChanged != null)
            {
                CheckedChanged(this, e);
            }
        }

        internal void RaiseCheckedChanged(EventArgs e)
        {
            // Nothing is raised once the component is disposed, because the handlers and bindings
            // may no longer be valid then.
            if (!this.IsDisposed)
            {
                // Mouse capture is released before the handlers run, so that a handler that opens
                // a dialog or moves focus does not leave the mouse captured by the panel.
                NativeMethods.ReleaseCapture();
                // CheckedChanged is raised before the bound value change, so user handlers see the
                // new state before the data binding pushes it to the source.
                OnCheckedChanged(e);
                RaiseBoundValueChanged(e);
            }
        }

        /// <summary>
        /// Occurs when the input component is double-clicked.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)
        ]
        public event EventHandler DoubleClick;

        /// <summary>
        /// Occurs when the editor used to change the bound object has successfully transferred the
        /// edited value to the data source. This event may only be perceived when using supported data binding.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)
        ]
        public event EventHandler ChangeCommitted;

        /// <summary>
        /// Occurs when the editor used to change the bound object has canceled the change and reverted back
        /// to the original value in the data source. This event may only be perceived when using supported data binding.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)
        ]
        public event EventHandler ChangeCanceled;


        internal override NewItemType GetItemType()
        {
            return NewItemType.InputCheckBox;
        }

        /// <summary>
        /// Returns default value for <see cref="InputComponent.Padding"/> property which is different for different components.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                return new Padding(2);
            }
        }

        internal override bool SupportDoubleClick
        {
            get
            {
                // Double-click is not supported, so each click toggles the check state instead.
                return false;
            }
        }

        internal XInputCheckBox XInputCheckBox
        {
            get
            {
                // The element created in CreateElement is always an XInputCheckBox, so this cast
                // holds for the lifetime of the component.
                return (XInputCheckBox)XInputElement;
            }
        }
    }
}
