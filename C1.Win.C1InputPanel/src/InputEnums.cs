using System;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// Specifies the kind of item that <see cref="InputComponentCollection.Add(NewItemType)"/> creates.
    /// </summary>
    public enum NewItemType
    {
        /// <summary>An <see cref="InputCheckBox"/>.</summary>
        InputCheckBox,
        /// <summary>An <see cref="InputDataNavigator"/>.</summary>
        InputDataNavigator
    }

    /// <summary>
    /// Specifies the common properties that an item leaves out when it is saved or loaded.
    /// </summary>
    [Flags]
    public enum ExcludedProperties
    {
        /// <summary>No property is left out.</summary>
        None = 0,
        /// <summary>The Text property is left out.</summary>
        Text = 1,
        /// <summary>The DataField property is left out.</summary>
        Data = 2
    }

    /// <summary>
    /// Specifies where an item is placed within its row.
    /// </summary>
    public enum InputContentAlignment
    {
        /// <summary>At the top.</summary>
        Near,
        /// <summary>In the middle.</summary>
        Center,
        /// <summary>At the bottom.</summary>
        Far
    }

    /// <summary>
    /// Marks an item that the panel clicks when the mnemonic of its text is pressed with Alt.
    /// </summary>
    public interface ISupportAccelerator
    {
    }
}
