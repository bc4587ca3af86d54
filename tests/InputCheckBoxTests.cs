/*
 * Drives input panel check boxes, and saving and loading a panel, on a real, shown form.
 * PanelOnForm builds that form with a three-row table. It turns clicks into protected mouse calls
 * at an item's centre, so they reach items through the panel's own mouse handling. Further tests
 * cover bound value mapping, three-state cycling, the saved XML and the defaults taken on load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1InputPanel;
using Xunit;

// The panels are shown on forms; one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A panel on a shown form, as a program joins them, with a table of three rows.
    /// </summary>
    sealed class PanelOnForm : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly C1InputPanel Panel = new C1InputPanel();
        public readonly DataTable Table = new DataTable("Customers");

        public PanelOnForm()
        {
            Table.Columns.Add("Name", typeof(string));
            Table.Columns.Add("Active", typeof(bool));
            Table.Rows.Add("Alice", true);
            Table.Rows.Add("Bob", false);
            Table.Rows.Add("Carol", true);
            Panel.Dock = DockStyle.Fill;
            Form.Controls.Add(Panel);
            // Showing the form and pumping pending messages creates the panel and lays it out, so
            // item bounds are set before any click.
            Form.Show();
            Application.DoEvents();
        }

        public CurrencyManager Rows
        {
            // The form's binding context gives one currency manager per source, so moving its
            // Position changes the row the panel's bound items show.
            get { return (CurrencyManager)Form.BindingContext[Table]; }
        }

        public void Mouse(string name, Point point, MouseButtons buttons = MouseButtons.Left)
        {
            // Calls Control's protected handler by name, such as OnMouseDown, since no real mouse
            // input is sent.
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Panel, new object[] { new MouseEventArgs(buttons, 1, point.X, point.Y, 0) });
        }

        public void Click(InputComponent item)
        {
            Rectangle bounds = item.XInputElement.Bounds;
            // This is the integer centre of the item: bounds at (10, 20) sized 40 by 15 give (30,
            // 27).
            Point center = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            // A down and an up at the same point make one click.
            Mouse("OnMouseDown", center);
            Mouse("OnMouseUp", center);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    public class InputCheckBoxTests
    {
        [Fact]
        public void ClickTogglesAndRaisesCheckedChangedThenBoundValueChanged()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputCheckBox box = new InputCheckBox();
                box.Text = "&Active";
                f.Panel.Items.Add(box);
                List<string> events = new List<string>();
                box.CheckedChanged += delegate { events.Add("Checked " + box.Checked); };
                box.BoundValueChanged += delegate { events.Add("Bound " + box.BoundValue); };

                f.Click(box);
                // On an unbound box, CheckedChanged comes before BoundValueChanged, and both
                // already see the new state.
                Assert.Equal(new[] { "Checked True", "Bound True" }, events);
                f.Click(box);
                Assert.Equal(CheckState.Unchecked, box.CheckState);

                // Mnemonic processing on the form with 'a' matches the &Active text and toggles
                // the box back on.
                typeof(Control).GetMethod("ProcessMnemonic", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f.Form, new object[] { 'a' });
                Assert.True(box.Checked);

                box.ReadOnly = true;
                f.Click(box);
                box.ReadOnly = false;
                box.Enabled = false;
                f.Click(box);
                Assert.True(box.Checked);
                // Clicks on a read-only or disabled box change nothing. The six events are two for
                // each of the three toggles.
                Assert.Equal(6, events.Count);
            }
        }

        [Fact]
        public void ThreeStateCyclesThroughIndeterminate()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputCheckBox box = new InputCheckBox();
                box.ThreeState = true;
                f.Panel.Items.Add(box);
                List<CheckState> states = new List<CheckState>();
                for (int i = 0; i < 3; i++)
                {
                    f.Click(box);
                    states.Add(box.CheckState);
                }
                // With ThreeState, clicks go from Unchecked to Checked, then Indeterminate, then
                // back to Unchecked.
                Assert.Equal(new[] { CheckState.Checked, CheckState.Indeterminate, CheckState.Unchecked }, states.ToArray());
            }
        }

        [Fact]
        public void BoundCheckBoxFollowsTheRowAndWritesTheToggle()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputCheckBox box = new InputCheckBox();
                box.DataField = "Active";
                f.Panel.Items.Add(box);
                // DataField is set before the source exists, yet the box picks up Alice's true
                // Active value once the source is set.
                f.Panel.DataSource = f.Table;
                Assert.True(box.Checked);

                f.Rows.Position = 1;
                Assert.False(box.Checked);
                f.Click(box);
                // Row 1 is Bob, whose false value is shown, and the click writes true back into
                // the table.
                Assert.Equal(true, f.Table.Rows[1]["Active"]);

                // Without a current row the box is disabled and keeps its state.
                f.Table.Rows.Clear();
                f.Click(box);
                Assert.True(box.Checked);
            }
        }

        [Fact]
        public void BoundValueMapsBoolDBNullNumbersAndOtherValues()
        {
            InputCheckBox box = new InputCheckBox();
            box.BoundValue = true;
            Assert.Equal(CheckState.Checked, box.CheckState);
            box.BoundValue = DBNull.Value;
            Assert.Equal(CheckState.Indeterminate, box.CheckState);
            box.BoundValue = 0;
            Assert.Equal(CheckState.Unchecked, box.CheckState);
            box.BoundValue = 1;
            Assert.Equal(CheckState.Checked, box.CheckState);
            // An object that is not a bool, DBNull or number shows as Indeterminate. Indeterminate
            // then reads back as DBNull rather than the object that was set.
            box.BoundValue = new object();
            Assert.Equal(CheckState.Indeterminate, box.CheckState);
            Assert.Equal(DBNull.Value, box.BoundValue);
        }

        [Fact]
        public void PanelSavesAndLoadsItsItems()
        {
            string file = Path.GetTempFileName();
            using (PanelOnForm f = new PanelOnForm())
            {
                InputDataNavigator navigator = (InputDataNavigator)f.Panel.Items.Add(NewItemType.InputDataNavigator);
                navigator.ShowEditButton = true;
                navigator.NavigatorItems = InputNavigatorItems.MoveFirst | InputNavigatorItems.Position;
                navigator.CountLabelFormat = "/ {0}";
                InputCheckBox box = (InputCheckBox)f.Panel.Items.Add(NewItemType.InputCheckBox);
                box.DataField = "Active";
                box.ThreeState = true;
                box.CheckState = CheckState.Indeterminate;
                box.CheckAlign = HorizontalAlignment.Right;
                box.Enabled = false;
                f.Panel.Save(file);

                // Loading the file back into the same panel replaces its items, so they are
                // fetched again below.
                f.Panel.Load(file);
                navigator = (InputDataNavigator)f.Panel.Items[0];
                box = (InputCheckBox)f.Panel.Items[1];
                Assert.Equal(2, f.Panel.Items.Count);
                Assert.True(navigator.ShowEditButton);
                Assert.Equal(InputNavigatorItems.MoveFirst | InputNavigatorItems.Position, navigator.NavigatorItems);
                Assert.Equal("/ {0}", navigator.CountLabelFormat);
                // Properties left unset come back at their defaults, such as the tooltip text, the
                // reload image and the new box's text.
                Assert.Equal("Move first", navigator.MoveFirstToolTip);
                Assert.NotNull(navigator.ReloadImage);
                Assert.Equal("check box", box.Text);
                Assert.Equal("Active", box.DataField);
                Assert.Equal(CheckState.Indeterminate, box.CheckState);
                Assert.Equal(HorizontalAlignment.Right, box.CheckAlign);
                Assert.False(box.Enabled);
            }
            XmlDocument document = new XmlDocument();
            document.Load(file);
            File.Delete(file);
            Assert.Equal("inputPanel", document.DocumentElement.Name);
            // The file is read after the form is disposed. AutoEllipsis, left at its default, has
            // no attribute in it.
            Assert.Null(document.DocumentElement["checkBox"].Attributes["autoEllipsis"]);
        }

        [Fact]
        public void LoadTakesDefaultsForMissingAttributesAndRejectsUnknownStates()
        {
            InputCheckBox box = new InputCheckBox();
            box.CheckAlign = HorizontalAlignment.Right;
            box.AutoEllipsis = false;
            box.Checked = true;
            XmlDocument document = new XmlDocument();
            document.LoadXml("<checkBox/>");
            // Loading an empty element resets each property to its default, even ones changed just
            // before.
            box.Load(document.DocumentElement);
            Assert.Equal(CheckState.Unchecked, box.CheckState);
            Assert.Equal(HorizontalAlignment.Left, box.CheckAlign);
            Assert.True(box.AutoEllipsis);

            document.LoadXml("<checkBox checkState='Maybe'/>");
            // An unknown check state name is not ignored: Load throws.
            Assert.Throws<ArgumentException>(() => box.Load(document.DocumentElement));
        }
    }
}
