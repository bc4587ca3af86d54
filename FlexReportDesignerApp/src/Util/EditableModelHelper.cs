namespace FlexReportDesignerApp.Util
{
	using System.ComponentModel;

	using C1.Win.FlexReport.FlexDesigner;

	using FlexReportDesignerApp.Forms;

	/// <summary>Finds what a type editor edits and the designer's services.</summary>
	static class EditableModelHelper
	{
		/// <summary>
		/// Gets the object being edited and the designer's services; false when there is no context,
		/// no instance or no services.
		/// </summary>
		public static bool GetInstanceAndServices( ITypeDescriptorContext context, out object instance, out FlexDesignerHostServices services )
		{
			instance = context == null ? null : context.Instance;
			MainForm mainForm = MainForm.TheMainForm;
			services = mainForm == null ? null : mainForm.FlexDesigner.Services;
			return instance != null && services != null;
		}
	}
}
