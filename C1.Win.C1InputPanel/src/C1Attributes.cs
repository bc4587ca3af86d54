using System;
using System.ComponentModel;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// A <see cref="DescriptionAttribute"/> that shows the given description; the key names it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class C1DescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1DescriptionAttribute"/> class.
        /// </summary>
        public C1DescriptionAttribute(string key, string description) : base(description)
        {
        }
    }

    /// <summary>
    /// A <see cref="CategoryAttribute"/> for the properties and events of the input components.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class C1CategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1CategoryAttribute"/> class.
        /// </summary>
        public C1CategoryAttribute(string category) : base(category)
        {
        }
    }
}
