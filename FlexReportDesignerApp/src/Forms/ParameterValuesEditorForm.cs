/*
 * Shows a subreport's parameter values as editable name and value rows in a modal dialog. Init
 * copies the values into the grid and leaves the collection alone. ApplyChanges later rebuilds
 * that same collection from the rows, so the grid is the only working copy while the dialog is
 * open.
 */
namespace FlexReportDesignerApp.Forms
{
	using System;
	using System.Windows.Forms;

	using C1.Win.FlexReport;
	using C1.Win.FlexReport.FlexDesigner;

	/// <summary>The dialog editing a subreport's parameter values.</summary>
	public class ParameterValuesEditorForm : Form
	{
		readonly DataGridView _grid = new DataGridView();

		/// <summary>Creates the dialog.</summary>
		public ParameterValuesEditorForm()
		{
			Text = "Parameter Values";
			StartPosition = FormStartPosition.CenterParent;
			_grid.Dock = DockStyle.Fill;
			_grid.Columns.Add( "ParameterName", "Parameter" );
			_grid.Columns.Add( "Value", "Value" );
			_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add( cancel );
			buttons.Controls.Add( ok );
			AcceptButton = ok;
			CancelButton = cancel;

			// The grid is added before the button strip, so the strip is docked to the bottom
			// first and the grid fills what is left.
			Controls.Add( _grid );
			Controls.Add( buttons );
		}

		/// <summary>Fills the grid from the values without changing them.</summary>
		public void Init( FlexDesignerHostServices services, SubreportParameterValues parameterValues )
		{
			_grid.Rows.Clear();
			foreach ( SubreportParameterValue v in parameterValues )
			{
				_grid.Rows.Add( v.ParameterName, v.Value );
			}
		}

		/// <summary>Makes the values hold the grid's rows in order, leaving out rows without a parameter name.</summary>
		public void ApplyChanges( SubreportParameterValues parameterValues )
		{
			// Commits a cell that is still being edited, so its text is included in what is read
			// below.
			_grid.EndEdit();
			parameterValues.Clear();
			foreach ( DataGridViewRow row in _grid.Rows )
			{
				// An empty cell converts to an empty string. Such rows are skipped, as is the
				// placeholder new row at the end.
				string name = Convert.ToString( row.Cells[0].Value );
				if ( !row.IsNewRow && name.Length > 0 )
				{
					parameterValues.Add( new SubreportParameterValue( name, Convert.ToString( row.Cells[1].Value ) ) );
				}
			}
		}
	}
}
