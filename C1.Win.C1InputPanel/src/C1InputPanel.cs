using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// A panel that lays out input components in rows, paints them, hands them the mouse and binds
    /// them to its data source.
    /// </summary>
    [DefaultProperty("Items")]
    public class C1InputPanel : Control, ISupportInitialize
    {
        private readonly InputComponentCollection _items;
        private readonly ToolTip _toolTip = new ToolTip();
        private object _dataSource;
        private bool _initializing;
        private XInputElement _mouseElement;
        private string _toolTipText;

        /// <summary>
        /// Initializes a new instance of the <see cref="C1InputPanel"/> class.
        /// </summary>
        public C1InputPanel()
        {
            _items = new InputComponentCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Gets the items of the panel.
        /// </summary>
        [C1Description("C1InputPanel.Items", "The items of the panel."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1Category("Behavior")]
        public InputComponentCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets the data source of the items that have none of their own.
        /// </summary>
        [C1Description("C1InputPanel.DataSource", "The data source of the items."), DefaultValue(null), AttributeProvider(typeof(IListSource)), C1Category("Data")]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != value)
                {
                    object prevDataSource = _dataSource;
                    _dataSource = value;
                    foreach (InputComponent item in _items)
                    {
                        item.UpdateDataSource(value, prevDataSource);
                    }
                }
            }
        }

        internal bool InDesignMode
        {
            get { return DesignMode; }
        }

        internal bool Initializing
        {
            get { return _initializing; }
        }

        /// <summary>
        /// Signals that the initialization of the panel starts.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>
        /// Signals that the initialization of the panel is complete; the items bind to their data.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;
            foreach (InputComponent item in _items)
            {
                item.OnBindingContextChanged();
            }
            PerformLayout();
        }

        /// <summary>
        /// Raises the BindingContextChanged event and binds the items again.
        /// </summary>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            foreach (InputComponent item in _items)
            {
                item.OnBindingContextChanged();
            }
        }

        #region Save and load

        /// <summary>
        /// Saves the items to an XML file.
        /// </summary>
        /// <param name="fileName">The file to write.</param>
        public void Save(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("inputPanel");
                foreach (InputComponent item in _items)
                {
                    item.Save(writer);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Replaces the items with those of an XML file written by <see cref="Save"/>.
        /// </summary>
        /// <param name="fileName">The file to read.</param>
        public void Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            _items.Clear();
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                InputComponent item;
                switch (node.Name)
                {
                    case "checkBox":
                        item = InputComponentCollection.CreateItem(NewItemType.InputCheckBox);
                        break;
                    case "dataNavigator":
                        item = InputComponentCollection.CreateItem(NewItemType.InputDataNavigator);
                        break;
                    default:
                        throw new XmlException("Unknown item: " + node.Name);
                }
                item.Load(node);
                _items.Add(item);
            }
        }

        #endregion

        #region Layout and painting

        /// <summary>
        /// Lays the items out in rows, left to right, wrapping at the width of the panel.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Rectangle area = ClientRectangle;
            int left = area.Left + Padding.Left;
            int right = area.Right - Padding.Right;
            int x = left;
            int y = area.Top + Padding.Top;
            int rowHeight = 0;
            List<InputComponent> row = new List<InputComponent>();
            List<Rectangle> slots = new List<Rectangle>();
            foreach (InputComponent item in _items)
            {
                Size size = item.XInputElement.GetPreferredSize();
                Padding padding = item.Padding;
                if (row.Count > 0 && x + size.Width + padding.Horizontal > right)
                {
                    ArrangeRow(row, slots, y, rowHeight);
                    y += rowHeight;
                    x = left;
                    rowHeight = 0;
                }
                // An item wider than the panel is cut to the width left in its row.
                size.Width = Math.Max(0, Math.Min(size.Width, right - x - padding.Horizontal));
                row.Add(item);
                slots.Add(new Rectangle(x + padding.Left, 0, size.Width, size.Height));
                x += size.Width + padding.Horizontal;
                rowHeight = Math.Max(rowHeight, size.Height + padding.Vertical);
            }
            ArrangeRow(row, slots, y, rowHeight);
        }

        private static void ArrangeRow(List<InputComponent> row, List<Rectangle> slots, int y, int rowHeight)
        {
            for (int i = 0; i < row.Count; i++)
            {
                Rectangle slot = slots[i];
                Padding padding = row[i].Padding;
                int free = rowHeight - padding.Vertical - slot.Height;
                slot.Y = y + padding.Top;
                if (row[i].VerticalAlign == InputContentAlignment.Center)
                {
                    slot.Y += free / 2;
                }
                else if (row[i].VerticalAlign == InputContentAlignment.Far)
                {
                    slot.Y += free;
                }
                row[i].XInputElement.Arrange(slot);
            }
            row.Clear();
            slots.Clear();
        }

        /// <summary>
        /// Paints the items.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (InputComponent item in _items)
            {
                if (item.XInputElement.Bounds.IntersectsWith(e.ClipRectangle))
                {
                    item.XInputElement.Paint(e.Graphics);
                }
            }
        }

        #endregion

        #region Mouse and keyboard

        private XInputElement ElementAt(Point point)
        {
            foreach (InputComponent item in _items)
            {
                if (item.XInputElement.Bounds.Contains(point))
                {
                    return item.XInputElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Hands the press to the element under the mouse.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            NativeMethods.CaptureOwner = this;
            _mouseElement = ElementAt(e.Location);
            // The second press of a double click is a click as well, unless the item takes double clicks.
            if (_mouseElement != null && !(e.Clicks > 1 && _mouseElement.Owner.SupportDoubleClick))
            {
                _mouseElement.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Hands the release to the element that was pressed.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_mouseElement != null)
            {
                _mouseElement.OnMouseUp(e);
            }
        }

        /// <summary>
        /// Hands the move to the element under the mouse, or to the pressed one, and shows its tooltip.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            XInputElement element = e.Button != MouseButtons.None ? _mouseElement : ElementAt(e.Location);
            if (element != _mouseElement && _mouseElement != null)
            {
                _mouseElement.OnMouseLeave();
            }
            _mouseElement = element;
            string toolTipText = null;
            if (element != null)
            {
                element.OnMouseMove(e);
                toolTipText = element.GetToolTip(e.Location);
            }
            if (toolTipText != _toolTipText)
            {
                _toolTipText = toolTipText;
                _toolTip.SetToolTip(this, toolTipText);
            }
        }

        /// <summary>
        /// Tells the element under the mouse that the mouse has left.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_mouseElement != null)
            {
                _mouseElement.OnMouseLeave();
                _mouseElement = null;
            }
        }

        /// <summary>
        /// Clicks the item whose text holds the mnemonic, where the item supports accelerators.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            foreach (InputComponent item in _items)
            {
                if (item is ISupportAccelerator && InputUtil.CanClick(item) && IsMnemonic(charCode, item.Text))
                {
                    item.XInputElement.PerformClick();
                    return true;
                }
            }
            return base.ProcessMnemonic(charCode);
        }

        #endregion
    }
}
