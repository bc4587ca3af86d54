/*
 * Opens a modal dialog from the property grid to edit a subreport's parameter values, and records
 * the edit as an undo step. If there is no editor service, no model instance and services, or the
 * value is not a SubreportParameterValues, it falls back to the base editor.
 */
namespace FlexReportDesignerApp.TypeEditors
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	using C1.Win.FlexReport;
	using C1.Win.FlexReport.FlexDesigner;

    using FlexReportDesignerApp.Forms;
    using FlexReportDesignerApp.Util;

    class SubreportParameterValuesEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			IWindowsFormsEditorService svc = provider.GetService( typeof( IWindowsFormsEditorService ) ) as IWindowsFormsEditorService;
			if ( svc == null )
			{
				return base.EditValue( context, provider, value );
			}

			object instance;
			FlexDesignerHostServices services;
			if ( !EditableModelHelper.GetInstanceAndServices( context, out instance, out services ) )
			{
				return base.EditValue( context, provider, value );
			}

			SubreportParameterValues parameterValues = value as SubreportParameterValues;
			if ( parameterValues == null )
			{
				return base.EditValue( context, provider, value );
			}

			// The undo state is captured before the dialog opens. On OK it is pushed as one undo
			// step; on cancel it is discarded.
			object savedUndoState = MainForm.TheMainForm.FlexDesigner.Undo_CreateSavedState( true );

			ParameterValuesEditorForm form = new ParameterValuesEditorForm();
			form.Init( services, parameterValues );

			if ( svc.ShowDialog( form ) == DialogResult.OK )
			{
				// Edits are written into the object that was passed in, so that same instance is
				// returned.
				form.ApplyChanges( parameterValues );
				MainForm.TheMainForm.FlexDesigner.Undo_PushSavedState( savedUndoState, true );
			}
			else
			{
				MainForm.TheMainForm.FlexDesigner.Undo_DiscardSavedState( savedUndoState, true );
			}
			form.Dispose();

			return parameterValues;
		}
	}
}
