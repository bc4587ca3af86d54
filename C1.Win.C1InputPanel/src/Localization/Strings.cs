/*
 * Groups the fixed English texts of the input components under Misc. It holds names for the check
 * box and for each navigator action, a message for a count label format that lacks {0}, and a
 * count format with one placeholder. All are constants, so their values are set when the code is
 * built.
 */
namespace C1.Win.C1InputPanel.Localization
{
    /// <summary>
    /// The strings that the input components show.
    /// </summary>
    internal static class Strings
    {
        internal static class Misc
        {
            internal const string CheckBox = "check box";
            internal const string MoveFirst = "Move first";
            internal const string MovePrevious = "Move previous";
            internal const string MoveNext = "Move next";
            internal const string MoveLast = "Move last";
            internal const string AddNew = "Add new";
            internal const string Delete = "Delete";
            internal const string Edit = "Edit";
            internal const string ApplyChanges = "Apply changes";
            internal const string CancelChanges = "Cancel changes";
            internal const string SaveData = "Save data";
            internal const string ReloadData = "Reload data";
            internal const string NoArgumentInCountLabel = "The count label format must contain {0}.";
            internal const string OfX = "of {0}";
        }
    }
}
