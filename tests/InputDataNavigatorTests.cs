/*
 * Tests the data navigator on a panel bound to the three-row table. They cover moving by buttons,
 * by the position box and by holding a button, and adding, deleting and the data events. They also
 * check the order of click events, how errors reach the Error event, disabled drawing, tooltips,
 * following the panel's source, and format rules and load defaults. Private fields are read by
 * reflection to find button bounds, the count text and the panel's tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1InputPanel;
using Xunit;

namespace Tests
{
    public class InputDataNavigatorTests
    {
        static InputDataNavigator AddNavigator(PanelOnForm f)
        {
            // The source is set before the navigator is added, so the navigator takes the panel's
            // source. The Error handler rethrows, so any error during a click fails the test.
            f.Panel.DataSource = f.Table;
            InputDataNavigator navigator = (InputDataNavigator)f.Panel.Items.Add(NewItemType.InputDataNavigator);
            navigator.Error += (s, e) => { throw e.Exception; };
            return navigator;
        }

        static object Private(object target, string name)
        {
            // Looks up a non-public instance field on the object's own type. A wrong name makes
            // GetField return null and the call throw.
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        static Point ButtonCenter(InputDataNavigator navigator, InputNavigatorButton button)
        {
            // Button bounds are kept in an array indexed by the button's enum value.
            Rectangle bounds = ((Rectangle[])Private(navigator.XInputElement, "_buttonBounds"))[(int)button];
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        static void TypePosition(InputDataNavigator navigator, string text)
        {
            // Sets the box text and then sends Enter, which is what commits a typed position.
            navigator.TextBox.Text = text;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(navigator.TextBox, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void ButtonsAndPositionBoxMoveThroughTheRows()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputDataNavigator navigator = AddNavigator(f);
                int moves = 0;
                navigator.PositionChanged += delegate { moves++; };

                // At row 0, Move Previous does nothing; Move Next goes to row 1, shown one-based
                // as 2 of 3.
                navigator.ClickButton(InputNavigatorButton.MovePrevious);
                navigator.ClickButton(InputNavigatorButton.MoveNext);
                Assert.Equal("2", navigator.TextBox.Text);
                Assert.Equal("of 3", Private(navigator.XInputElement, "_countText"));
                navigator.ClickButton(InputNavigatorButton.MoveLast);
                navigator.ClickButton(InputNavigatorButton.MoveNext);
                Assert.Equal(2, navigator.Position);
                navigator.ClickButton(InputNavigatorButton.MoveFirst);
                TypePosition(navigator, "2");
                Assert.Equal(1, f.Rows.Position);
                // There are four moves: Move Next, Move Last, Move First and the typed 2. The two
                // clicks that could not move raise nothing.
                Assert.Equal(4, moves);

                // Holding Move Next repeats it after the delay, up to the last row.
                navigator.MoveButtonPressDelay = 30;
                navigator.MoveButtonPressInterval = 10;
                navigator.ClickButton(InputNavigatorButton.MoveFirst);
                // Mouse down moves one row right away. With the delay and interval shortened, the
                // repeat timer keeps moving while messages are pumped.
                f.Mouse("OnMouseDown", ButtonCenter(navigator, InputNavigatorButton.MoveNext));
                Assert.Equal(1, navigator.Position);
                for (int i = 0; i < 30; i++)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                f.Mouse("OnMouseUp", ButtonCenter(navigator, InputNavigatorButton.MoveNext));
                // About 300 ms of pumping allows many repeats, but they stop at the last row,
                // index 2.
                Assert.Equal(2, navigator.Position);
            }
        }

        [Fact]
        public void ButtonsChangeTheRows()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputDataNavigator navigator = AddNavigator(f);
                List<string> events = new List<string>();
                navigator.ConfirmDelete += delegate { events.Add("confirm"); };
                navigator.Editing += (s, e) => events.Add("edit " + e.RowIndex);
                navigator.SaveData += delegate { events.Add("save"); };
                navigator.ReloadData += delegate { events.Add("reload"); };

                navigator.ClickButton(InputNavigatorButton.AddNew);
                // The new row sits at index 3. Apply keeps it, and a second Add New followed by
                // Cancel is dropped, leaving four rows.
                Assert.Equal(3, navigator.Position);
                navigator.ClickButton(InputNavigatorButton.Apply);
                navigator.ClickButton(InputNavigatorButton.AddNew);
                navigator.ClickButton(InputNavigatorButton.Cancel);
                Assert.Equal(4, f.Table.Rows.Count);
                navigator.ClickButton(InputNavigatorButton.MoveFirst);
                navigator.ClickButton(InputNavigatorButton.Delete);
                // Delete raises ConfirmDelete first and then removes Alice, so Bob becomes row 0.
                Assert.Equal("Bob", f.Table.Rows[0]["Name"]);
                navigator.ClickButton(InputNavigatorButton.Edit);
                navigator.ClickButton(InputNavigatorButton.Save);
                navigator.ClickButton(InputNavigatorButton.Reload);
                // Edit raises Editing for the current row, 0, and Save and Reload raise their own
                // events.
                Assert.Equal(new[] { "confirm", "edit 0", "save", "reload" }, events.ToArray());

                navigator.ReadOnly = true;
                navigator.ClickButton(InputNavigatorButton.AddNew);
                navigator.ClickButton(InputNavigatorButton.Delete);
                // Read-only blocks adding and deleting, so the three rows left after the delete
                // remain.
                Assert.Equal(3, f.Rows.Count);
            }
        }

        [Fact]
        public void ClicksRunInOrderAndErrorsGoToTheErrorEvent()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                // The navigator is set up without AddNavigator, so the Error handler below marks
                // errors handled instead of rethrowing them.
                f.Panel.DataSource = f.Table;
                InputDataNavigator navigator = (InputDataNavigator)f.Panel.Items.Add(NewItemType.InputDataNavigator);
                List<string> events = new List<string>();
                navigator.BeforeButtonClick += delegate { events.Add("before"); };
                navigator.PositionChanged += delegate { events.Add("action"); };
                navigator.ButtonClick += delegate { events.Add("click"); };
                navigator.Error += (s, e) => { events.Add(e.Exception.Message); e.Handled = true; };
                navigator.ClickButton(InputNavigatorButton.MoveNext);
                // A click raises BeforeButtonClick, then the action (here the position change),
                // then ButtonClick.
                Assert.Equal(new[] { "before", "action", "click" }, events.ToArray());

                events.Clear();
                navigator.ConfirmDelete += delegate { throw new InvalidOperationException("locked"); };
                navigator.ClickButton(InputNavigatorButton.Delete);
                TypePosition(navigator, "9");
                // 9 is outside 1 to 3, so the error is raised and the box shows the current
                // position again, 2.
                Assert.Equal("2", navigator.TextBox.Text);
                TypePosition(navigator, "x");
                // The failed delete still ends with ButtonClick. Typed positions raise no click
                // events, only the error, whose message fills in the row count.
                Assert.Equal(new[] { "before", "locked", "click", "The position must be a number from 1 to 3.",
                    "The position must be a number from 1 to 3." }, events.ToArray());
                // No row was deleted, because the confirmation threw.
                Assert.Equal(3, f.Table.Rows.Count);
            }
        }

        [Fact]
        public void DisabledNavigatorIsGrayedAndButtonsShowTheirToolTips()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputDataNavigator navigator = AddNavigator(f);
                Bitmap red = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(red))
                {
                    g.Clear(Color.Red);
                }
                navigator.MoveNextImage = red;
                Func<bool> showsRed = () =>
                {
                    using (Bitmap shot = new Bitmap(f.Panel.Width, f.Panel.Height))
                    {
                        f.Panel.DrawToBitmap(shot, f.Panel.ClientRectangle);
                        Point center = ButtonCenter(navigator, InputNavigatorButton.MoveNext);
                        // Compares the pixel at the Move Next button's centre, where the red image
                        // is drawn.
                        return shot.GetPixel(center.X, center.Y).ToArgb() == Color.Red.ToArgb();
                    }
                };
                Assert.True(showsRed());
                navigator.Enabled = false;
                // Once disabled, that centre pixel is no longer red, and the position box is
                // disabled too.
                Assert.False(showsRed());
                Assert.False(navigator.TextBox.Enabled);

                f.Mouse("OnMouseMove", ButtonCenter(navigator, InputNavigatorButton.MoveNext), MouseButtons.None);
                // Hovering with no button pressed sets the panel's tooltip to the button's tooltip
                // text.
                Assert.Equal("Move next", ((ToolTip)Private(f.Panel, "_toolTip")).GetToolTip(f.Panel));
            }
        }

        [Fact]
        public void ClicksFollowTheRulesOfTheirEvents()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputDataNavigator navigator = AddNavigator(f);
                int clicks = 0;
                navigator.ButtonClick += delegate { clicks++; };
                // Setting Handled in BeforeButtonClick skips Move Next's action, yet ButtonClick
                // is still raised.
                navigator.BeforeButtonClick += (s, e) => e.Handled = e.Button == InputNavigatorButton.MoveNext;
                navigator.ClickButton(InputNavigatorButton.MoveNext);
                Assert.Equal(0, navigator.Position);
                Assert.Equal(1, clicks);

                navigator.ConfirmDelete += (s, e) => e.Cancel = true;
                navigator.ClickButton(InputNavigatorButton.Delete);
                // Setting Cancel in ConfirmDelete keeps all three rows.
                Assert.Equal(3, f.Table.Rows.Count);
            }
        }

        [Fact]
        public void NavigatorFollowsThePanelsSourceOnlyWhereItHadTheOldOne()
        {
            using (PanelOnForm f = new PanelOnForm())
            {
                InputDataNavigator follower = AddNavigator(f);
                InputDataNavigator own = new InputDataNavigator();
                DataTable ownTable = f.Table.Copy();
                own.DataSource = ownTable;
                f.Panel.Items.Add(own);
                DataTable next = f.Table.Copy();
                f.Panel.DataSource = next;
                // A navigator that took its source from the panel follows the new one. One with
                // its own source keeps it, along with the currency manager the form's binding
                // context gives for that source.
                Assert.Same(next, follower.DataSource);
                Assert.Same(ownTable, own.DataSource);
                Assert.Same(f.Form.BindingContext[ownTable], own.CurrencyManager);
            }
        }

        [Fact]
        public void FormatRulesAndLoadDefaults()
        {
            InputDataNavigator navigator = new InputDataNavigator();
            // The format rows, which lacks {0}, is rejected.
            Assert.Throws<ApplicationException>(() => navigator.CountLabelFormat = "rows");
            navigator.WrongPositionErrorText = "wrong";
            // Setting wrong leaves the default text, whose {0} takes the row count.
            Assert.Equal("The position must be a number from 1 to {0}.", navigator.WrongPositionErrorText);

            navigator.NavigatorItems = InputNavigatorItems.Position;
            navigator.ImageSize = new Size(8, 8);
            navigator.ImageAlign = InputImageAlignment.TopLeft;
            navigator.ImageScaling = InputImageScaling.Clip;
            navigator.PositionWidth = 80;
            navigator.TextAlign = HorizontalAlignment.Right;
            navigator.CountLabelFormat = "/ {0}";
            navigator.MoveButtonPressDelay = 1;
            navigator.MoveFirstToolTip = "first";
            XmlDocument document = new XmlDocument();
            document.LoadXml("<dataNavigator/>");
            // Loading an empty element returns each property set from NavigatorItems on to its
            // default.
            navigator.Load(document.DocumentElement);
            Assert.Equal(InputNavigatorItems.All, navigator.NavigatorItems);
            Assert.Equal(new Size(-1, -1), navigator.ImageSize);
            Assert.Equal(InputImageAlignment.MiddleCenter, navigator.ImageAlign);
            Assert.Equal(InputImageScaling.Scale, navigator.ImageScaling);
            Assert.Equal(50, navigator.PositionWidth);
            Assert.Equal(HorizontalAlignment.Left, navigator.TextAlign);
            Assert.Equal("of {0}", navigator.CountLabelFormat);
            Assert.Equal(500, navigator.MoveButtonPressDelay);
            // A missing tooltip attribute loads as an empty string.
            Assert.Equal("", navigator.MoveFirstToolTip);
        }
    }
}
