using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// The items of a <see cref="C1InputPanel"/>, in the order in which the panel lays them out.
    /// </summary>
    public class InputComponentCollection : Collection<InputComponent>
    {
        private readonly C1InputPanel _panel;

        internal InputComponentCollection(C1InputPanel panel)
        {
            _panel = panel;
        }

        /// <summary>
        /// Creates an item of the given kind, initializes it as a new item and adds it.
        /// </summary>
        /// <param name="itemType">The kind of item to add.</param>
        /// <returns>The new item.</returns>
        public InputComponent Add(NewItemType itemType)
        {
            InputComponent item = CreateItem(itemType);
            item.InitializeNewItem(this);
            Add(item);
            return item;
        }

        internal static InputComponent CreateItem(NewItemType itemType)
        {
            if (itemType == NewItemType.InputCheckBox)
            {
                return new InputCheckBox();
            }
            return new InputDataNavigator();
        }

        /// <summary>
        /// Inserts an item into the panel.
        /// </summary>
        protected override void InsertItem(int index, InputComponent item)
        {
            base.InsertItem(index, item);
            Attach(item);
        }

        /// <summary>
        /// Replaces an item of the panel.
        /// </summary>
        protected override void SetItem(int index, InputComponent item)
        {
            Detach(this[index]);
            base.SetItem(index, item);
            Attach(item);
        }

        /// <summary>
        /// Removes an item from the panel.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            InputComponent item = this[index];
            base.RemoveItem(index);
            Detach(item);
        }

        /// <summary>
        /// Removes all items from the panel.
        /// </summary>
        protected override void ClearItems()
        {
            InputComponent[] items = new InputComponent[Count];
            CopyTo(items, 0);
            base.ClearItems();
            foreach (InputComponent item in items)
            {
                Detach(item);
            }
        }

        private void Attach(InputComponent item)
        {
            item.InputPanel = _panel;
            Control control = item.ContainedControl;
            if (control != null)
            {
                _panel.Controls.Add(control);
            }
            // An item without a source of its own takes the panel's.
            item.UpdateDataSource(_panel.DataSource, null);
            item.OnBindingContextChanged();
            item.UpdateLayout();
        }

        private void Detach(InputComponent item)
        {
            item.InputPanel = null;
            Control control = item.ContainedControl;
            if (control != null)
            {
                _panel.Controls.Remove(control);
            }
            item.UpdateDataSource(null, _panel.DataSource);
            item.OnBindingContextChanged();
            _panel.PerformLayout();
            _panel.Invalidate();
        }
    }
}
