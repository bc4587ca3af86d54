/*
 * Runs the parameter-values type editor against a main window's field. Context plays three roles:
 * descriptor context, service provider and editor service. Its ShowDialog edits the dialog's grid
 * the way a user would and then returns a chosen answer. This lets the tests check what reaches
 * the field's values and the designer's undo list on OK, on cancel and on each fallback.
 */
namespace Tests
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	using C1.Win.FlexReport;

	using FlexReportDesignerApp.Forms;
	using FlexReportDesignerApp.TypeEditors;

	using Xunit;

	public class DesignerTests
	{
		class Context : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
		{
			public bool HasEditorService = true;
			public DialogResult Answer = DialogResult.OK;
			public Form Shown;
			public object Instance { get; set; }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
			/// <summary>
			/// Answers only for the editor service, and not at all when HasEditorService is false,
			/// which is how a missing service is simulated.
			/// </summary>
			public object GetService( Type t ) { return HasEditorService && t == typeof( IWindowsFormsEditorService ) ? this : null; }
			public void CloseDropDown() { }
			public void DropDownControl( Control control ) { }

			public DialogResult ShowDialog( Form form )
			{
				Shown = form;
				// Starting from CustomerID=ALFKI and Year, this changes the first value, drops
				// Year, adds Country and adds a nameless row that applying leaves out.
				DataGridView grid = form.Controls.OfType<DataGridView>().Single();
				grid.Rows[0].Cells[1].Value = "BLAUS";
				grid.Rows.RemoveAt( 1 );
				grid.Rows.Add( "Country", "Mexico" );
				grid.Rows.Add( "", "left out" );
				return Answer;
			}
		}

		static string Describe( SubreportParameterValues values )
		{
			return string.Join( ";", values.Select( v => v.ParameterName + "=" + v.Value ) );
		}

		[Fact]
		public void OkAppliesTheEditedValuesAsOneUndoStep()
		{
			using ( MainForm main = new MainForm() )
			{
				SubreportParameterValues values = main.FlexDesigner.Field.ParameterValues;
				Context provider = new Context();
				// One Context is the descriptor context holding the field; a second one is the
				// provider and records the shown dialog.
				object result = new SubreportParameterValuesEditor().EditValue( new Context { Instance = main.FlexDesigner.Field }, provider, values );

				Assert.Same( values, result );
				Assert.Equal( "CustomerID=BLAUS;Country=Mexico", Describe( values ) );
				Assert.Equal( 1, main.FlexDesigner.UndoCount );
				Assert.True( provider.Shown.IsDisposed );
			}
		}

		[Fact]
		public void CancelAndFallbacksLeaveTheValueUnchanged()
		{
			using ( MainForm main = new MainForm() )
			{
				SubreportParameterValues values = main.FlexDesigner.Field.ParameterValues;
				string before = Describe( values );
				Context context = new Context { Instance = main.FlexDesigner.Field };
				SubreportParameterValuesEditor editor = new SubreportParameterValuesEditor();

				// Each fallback returns the value unchanged: a Cancel answer, a missing editor
				// service, a null context, and a value that is not a parameter collection.
				Assert.Same( values, editor.EditValue( context, new Context { Answer = DialogResult.Cancel }, values ) );
				Assert.Same( values, editor.EditValue( context, new Context { HasEditorService = false }, values ) );
				Assert.Same( values, editor.EditValue( null, new Context(), values ) );
				Assert.Equal( "text", editor.EditValue( context, new Context(), "text" ) );
				Assert.Equal( before, Describe( values ) );
				Assert.Equal( 0, main.FlexDesigner.UndoCount );
			}
		}
	}
}
