// Stands in for the report engine's designer types that the designer app uses; this is no report engine.
namespace C1.Win.FlexReport.FlexDesigner
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>The designer's services that are handed to editors.</summary>
	public class FlexDesignerHostServices
	{
	}

	/// <summary>The report designer: its services and its undo steps.</summary>
	public class ReportDesigner
	{
		readonly List<object> _undoStates = new List<object>();

		/// <summary>Creates a designer of the given field.</summary>
		public ReportDesigner( SubreportField field )
		{
			Field = field;
			Services = new FlexDesignerHostServices();
		}

		/// <summary>The field being designed.</summary>
		public SubreportField Field { get; private set; }

		/// <summary>The services handed to editors.</summary>
		public FlexDesignerHostServices Services { get; private set; }

		/// <summary>The number of undo steps held.</summary>
		public int UndoCount
		{
			get { return _undoStates.Count; }
		}

		/// <summary>Returns a snapshot of the field's parameter values.</summary>
		public object Undo_CreateSavedState( bool withSelection )
		{
			return Field.ParameterValues.Select( v => new SubreportParameterValue( v.ParameterName, v.Value ) ).ToList();
		}

		/// <summary>Makes the saved state one undo step.</summary>
		public void Undo_PushSavedState( object state, bool withSelection )
		{
			_undoStates.Add( state );
		}

		/// <summary>Drops the saved state.</summary>
		public void Undo_DiscardSavedState( object state, bool withSelection )
		{
		}
	}
}
