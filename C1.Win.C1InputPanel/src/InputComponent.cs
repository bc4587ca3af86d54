using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using C1.Framework;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// The base class of the items that a <see cref="C1InputPanel"/> lays out, paints and binds to data.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public abstract class InputComponent : Component
    {
        internal object _dataSource;
        internal string _dataMember = string.Empty;

        private string _text = string.Empty;
        private string _dataField = string.Empty;
        private bool _enabled = true;
        private bool _disableOnNoData = true;
        private bool _readOnly;
        private bool _isDisposed;
        private Padding? _padding;
        private CurrencyManager _bindingManager;
        private bool _readingValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputComponent"/> class.
        /// </summary>
        protected InputComponent()
        {
            CreateElement();
        }

        internal abstract void CreateElement();

        internal XInputElement XInputElement { get; set; }

        /// <summary>
        /// Gets the panel that holds the component.
        /// </summary>
        [Browsable(false)]
        public C1InputPanel InputPanel { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the component has been disposed.
        /// </summary>
        [Browsable(false)]
        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _isDisposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets or sets the text associated with the component.
        /// </summary>
        [
        C1Description("InputComponent.Text", "The text associated with the component."),
        DefaultValue(""),
        Localizable(true),
        C1Category("Appearance")
        ]
        public virtual string Text
        {
            get { return _text; }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_text != value)
                {
                    _text = value;
                    RaiseTextChanged();
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="Text"/> of the component changes.
        /// </summary>
        [C1Description("InputComponent.TextChanged", "Fires when the value of the Text property changes."), C1Category("Action")]
        public event EventHandler TextChanged;

        /// <summary>
        /// Raises the <see cref="TextChanged"/> event.
        /// </summary>
        protected virtual void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }

        internal void RaiseTextChanged()
        {
            // The size of the item may change with its text.
            UpdateLayout();
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the component can respond to user interaction.
        /// </summary>
        [C1Description("InputComponent.Enabled", "Indicates whether the component is enabled."), DefaultValue(true), C1Category("Behavior")]
        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Enabled, and not disabled by <see cref="DisableOnNoData"/> for want of a current row.
        /// </summary>
        internal bool IsEnabled
        {
            get { return Enabled && !(DisableOnNoData && _bindingManager != null && _bindingManager.Position < 0); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can change the value of the component.
        /// </summary>
        [C1Description("InputComponent.ReadOnly", "Indicates whether the value of the component can be changed."), DefaultValue(false), C1Category("Behavior")]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                if (_readOnly != value)
                {
                    _readOnly = value;
                    UpdateReadOnly();
                }
            }
        }

        internal virtual void UpdateReadOnly()
        {
        }

        /// <summary>
        /// Gets or sets the space around the component within its row.
        /// </summary>
        [C1Description("InputComponent.Padding", "The space around the component."), C1Category("Layout")]
        public Padding Padding
        {
            get { return _padding ?? DefaultPadding; }
            set
            {
                _padding = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Returns default value for <see cref="Padding"/> property which is different for different components.
        /// </summary>
        protected virtual Padding DefaultPadding
        {
            get { return new Padding(4); }
        }

        /// <summary>
        /// Gets where the component is placed within its row.
        /// </summary>
        protected virtual InputContentAlignment NotSetVerticalAlign
        {
            get { return InputContentAlignment.Center; }
        }

        internal InputContentAlignment VerticalAlign
        {
            get { return NotSetVerticalAlign; }
        }

        internal virtual Control ContainedControl
        {
            get { return null; }
        }

        internal virtual bool SupportDoubleClick
        {
            get { return true; }
        }

        #region Data binding

        /// <summary>
        /// Gets or sets the value of the component that is bound to <see cref="DataField"/>.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object BoundValue
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Occurs when the <see cref="BoundValue"/> of the component changes.
        /// </summary>
        [C1Description("InputComponent.BoundValueChanged", "Fires when the value of the BoundValue property changes."), C1Category("Action")]
        public event EventHandler BoundValueChanged;

        /// <summary>
        /// Raises the <see cref="BoundValueChanged"/> event.
        /// </summary>
        protected virtual void OnBoundValueChanged(EventArgs e)
        {
            if (BoundValueChanged != null)
            {
                BoundValueChanged(this, e);
            }
        }

        internal void RaiseBoundValueChanged(EventArgs e)
        {
            // A value that was not just read from the current row is written into it.
            PropertyDescriptor property = _readingValue ? null : BoundProperty;
            if (property != null)
            {
                property.SetValue(_bindingManager.Current, BoundValue);
            }
            OnBoundValueChanged(e);
        }

        /// <summary>
        /// Gets or sets the data source of the component; by default the panel's.
        /// </summary>
        [C1Description("InputComponent.DataSource", "The data source of the component."), DefaultValue(null), AttributeProvider(typeof(IListSource)), C1Category("Data")]
        public virtual object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != value)
                {
                    _dataSource = value;
                    UpdateBinding();
                }
            }
        }

        /// <summary>
        /// Gets or sets the field of the data source that the component shows.
        /// </summary>
        [C1Description("InputComponent.DataField", "The field of the data source that the component shows."), DefaultValue(""), C1Category("Data")]
        public virtual string DataField
        {
            get { return _dataField; }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_dataField != value)
                {
                    _dataField = value;
                    UpdateBinding();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the component is disabled while there is no current row.
        /// </summary>
        [C1Description("InputComponent.DisableOnNoData", "Indicates whether the component is disabled while there is no current row."), DefaultValue(true), C1Category("Data")]
        public virtual bool DisableOnNoData
        {
            get { return _disableOnNoData; }
            set
            {
                _disableOnNoData = value;
                Invalidate();
            }
        }

        internal virtual bool ShouldAttachBindingEvents
        {
            get { return true; }
        }

        internal virtual void OnBindingContextChanged()
        {
            UpdateBinding();
        }

        /// <summary>
        /// Follows the panel's new data source where the component's source was the previous one.
        /// </summary>
        internal virtual void UpdateDataSource(object dataSource, object prevDataSource)
        {
            if (_dataSource == prevDataSource)
            {
                _dataSource = dataSource;
                UpdateBinding();
            }
        }

        private void UpdateBinding()
        {
            // Binding is resolved through the panel's BindingContext at run time, once the panel
            // has finished initializing.
            C1InputPanel panel = InputPanel;
            CurrencyManager manager = null;
            if (ShouldAttachBindingEvents && _dataSource != null && panel != null &&
                !panel.InDesignMode && !panel.Initializing && panel.BindingContext != null)
            {
                manager = panel.BindingContext[_dataSource, _dataMember] as CurrencyManager;
            }
            if (manager != _bindingManager)
            {
                if (_bindingManager != null)
                {
                    _bindingManager.CurrentChanged -= BindingManager_CurrentChanged;
                    _bindingManager.CurrentItemChanged -= BindingManager_CurrentChanged;
                }
                _bindingManager = manager;
                if (manager != null)
                {
                    manager.CurrentChanged += BindingManager_CurrentChanged;
                    manager.CurrentItemChanged += BindingManager_CurrentChanged;
                }
            }
            ReadBoundValue();
        }

        private void BindingManager_CurrentChanged(object sender, EventArgs e)
        {
            ReadBoundValue();
        }

        private void ReadBoundValue()
        {
            PropertyDescriptor property = BoundProperty;
            if (property != null)
            {
                _readingValue = true;
                try
                {
                    BoundValue = property.GetValue(_bindingManager.Current);
                }
                finally
                {
                    _readingValue = false;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// The DataField's property of the current row; null while there is no current row or no such field.
        /// </summary>
        private PropertyDescriptor BoundProperty
        {
            get
            {
                if (_bindingManager == null || _bindingManager.Position < 0)
                {
                    return null;
                }
                return _bindingManager.GetItemProperties().Find(DataField, true);
            }
        }

        #endregion

        #region Items of the panel

        internal abstract NewItemType GetItemType();

        internal virtual void InitializeNewItem(InputComponentCollection collection)
        {
        }

        internal abstract void Load(XmlNode node);

        internal abstract void Save(XmlWriter writer);

        /// <summary>
        /// Reads Text, DataField and Enabled, where not excluded; a missing attribute is the default.
        /// </summary>
        internal void LoadCommonProperties(XmlNode node, ExcludedProperties excluded)
        {
            if ((excluded & ExcludedProperties.Text) == 0)
            {
                Text = XmlUtil.Read(node, "text", string.Empty);
            }
            if ((excluded & ExcludedProperties.Data) == 0)
            {
                DataField = XmlUtil.Read(node, "dataField", string.Empty);
            }
            Enabled = XmlUtil.Read(node, "enabled", true);
        }

        /// <summary>
        /// Writes Text, DataField and Enabled, where not excluded; a default value is not written.
        /// </summary>
        internal void SaveCommonProperties(XmlWriter writer, ExcludedProperties excluded)
        {
            if ((excluded & ExcludedProperties.Text) == 0)
            {
                XmlUtil.Write(writer, "text", Text, string.Empty);
            }
            if ((excluded & ExcludedProperties.Data) == 0)
            {
                XmlUtil.Write(writer, "dataField", DataField, string.Empty);
            }
            XmlUtil.Write(writer, "enabled", Enabled, true);
        }

        internal void Invalidate()
        {
            if (InputPanel != null)
            {
                InputPanel.Invalidate();
            }
        }

        internal void UpdateLayout()
        {
            if (InputPanel != null)
            {
                InputPanel.PerformLayout();
                InputPanel.Invalidate();
            }
        }

        #endregion
    }
}
