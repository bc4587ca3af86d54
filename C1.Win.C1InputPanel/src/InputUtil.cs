using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// Helpers shared by the input components.
    /// </summary>
    internal static class InputUtil
    {
        /// <summary>
        /// Loads an image embedded in this library under the given name.
        /// </summary>
        internal static Image GetImageFromResource(string name)
        {
            return Image.FromStream(typeof(InputUtil).Assembly.GetManifestResourceStream(name));
        }

        /// <summary>
        /// Cuts the index-th of count equal-width images out of a horizontal strip.
        /// </summary>
        internal static Image ExtractImageH(Image strip, int index, int count)
        {
            int width = strip.Width / count;
            Bitmap image = new Bitmap(width, strip.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.DrawImage(strip, new Rectangle(0, 0, width, strip.Height),
                    new Rectangle(index * width, 0, width, strip.Height), GraphicsUnit.Pixel);
            }
            return image;
        }

        /// <summary>
        /// Tells whether the user can click the item: it is in a panel, both are enabled, and the
        /// panel is not in design mode.
        /// </summary>
        internal static bool CanClick(InputComponent item)
        {
            C1InputPanel panel = item.InputPanel;
            return panel != null && item.IsEnabled && panel.Enabled && !panel.InDesignMode;
        }
    }

    /// <summary>
    /// The constant texts of the input components.
    /// </summary>
    internal static class InputConst
    {
        internal const string DataNavigator_WrongPositionText = "The position must be a number from 1 to {0}.";
    }

    /// <summary>
    /// Mouse capture, through Windows Forms rather than user32, which Mono does not provide.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The panel that took the mouse capture when a button went down on it.
        /// </summary>
        internal static Control CaptureOwner;

        /// <summary>
        /// Releases the mouse capture held by <see cref="CaptureOwner"/>.
        /// </summary>
        internal static void ReleaseCapture()
        {
            Control control = CaptureOwner;
            CaptureOwner = null;
            if (control != null && !control.IsDisposed)
            {
                control.Capture = false;
            }
        }
    }
}
