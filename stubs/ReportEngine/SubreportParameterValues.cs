// Stands in for the report engine's types that the designer app uses; this is no report engine.
namespace C1.Win.FlexReport
{
	using System.Collections.ObjectModel;

	/// <summary>A value passed to one parameter of a subreport.</summary>
	public class SubreportParameterValue
	{
		/// <summary>Creates a parameter value.</summary>
		public SubreportParameterValue( string parameterName, string value )
		{
			ParameterName = parameterName;
			Value = value;
		}

		/// <summary>The name of the subreport's parameter.</summary>
		public string ParameterName { get; set; }

		/// <summary>The value text passed to the parameter.</summary>
		public string Value { get; set; }
	}

	/// <summary>The values passed to a subreport's parameters.</summary>
	public class SubreportParameterValues : Collection<SubreportParameterValue>
	{
	}

	/// <summary>A field showing a subreport.</summary>
	public class SubreportField
	{
		readonly SubreportParameterValues _parameterValues = new SubreportParameterValues();

		/// <summary>The field's name.</summary>
		public string Name { get; set; }

		/// <summary>The values passed to the subreport's parameters.</summary>
		public SubreportParameterValues ParameterValues
		{
			get { return _parameterValues; }
		}
	}
}
