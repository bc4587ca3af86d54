/*
 * Builds a three-row customer table and shows it in an input panel. A data navigator moves through
 * the rows, and a check box shows and edits the current row's Active column.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1InputPanel;

namespace InputPanelExample
{
    /// <summary>
    /// The input panel's example: a navigator and a check box bound to a small table.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            DataTable table = new DataTable("Customers");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Active", typeof(bool));
            table.Rows.Add("Alice", true);
            table.Rows.Add("Bob", false);
            table.Rows.Add("Carol", true);

            C1InputPanel panel = new C1InputPanel();
            panel.Dock = DockStyle.Fill;
            panel.DataSource = table;
            panel.Items.Add(NewItemType.InputDataNavigator);
            InputCheckBox active = new InputCheckBox();
            // The ampersand makes A the mnemonic, and pressing it toggles the box like a click.
            active.Text = "&Active";
            active.DataField = "Active";
            panel.Items.Add(active);

            Form form = new Form();
            form.Text = "Input panel";
            form.Controls.Add(panel);
            Application.Run(form);
        }
    }
}
