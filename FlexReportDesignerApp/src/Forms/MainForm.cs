namespace FlexReportDesignerApp.Forms
{
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;

	using C1.Win.FlexReport;
	using C1.Win.FlexReport.FlexDesigner;

	using FlexReportDesignerApp.TypeEditors;

	/// <summary>The app's main window: a property grid showing a subreport field.</summary>
	public class MainForm : Form
	{
		static MainForm()
		{
			TypeDescriptor.AddAttributes( typeof( SubreportParameterValues ),
				new EditorAttribute( typeof( SubreportParameterValuesEditor ), typeof( UITypeEditor ) ) );
		}

		/// <summary>The last main window created.</summary>
		public static MainForm TheMainForm { get; private set; }

		/// <summary>Creates the main window with a sample subreport field.</summary>
		public MainForm()
		{
			TheMainForm = this;
			SubreportField field = new SubreportField { Name = "Subreport1" };
			field.ParameterValues.Add( new SubreportParameterValue( "CustomerID", "ALFKI" ) );
			field.ParameterValues.Add( new SubreportParameterValue( "Year", "2024" ) );
			FlexDesigner = new ReportDesigner( field );

			Text = "Report Designer";
			Controls.Add( new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = field } );
		}

		/// <summary>The report designer.</summary>
		public ReportDesigner FlexDesigner { get; private set; }
	}
}
