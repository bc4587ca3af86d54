/*
 * Runs the designer's main window, with visual styles, on a single-threaded apartment.
 */
namespace FlexReportDesignerApp
{
	using System;
	using System.Windows.Forms;

	using FlexReportDesignerApp.Forms;

	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run( new MainForm() );
		}
	}
}
