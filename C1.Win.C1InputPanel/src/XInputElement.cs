using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// The drawn part of an input component: its bounds in the panel, its painting, its mouse
    /// handling and its tooltip.
    /// </summary>
    internal abstract class XInputElement
    {
        protected XInputElement(InputComponent owner)
        {
            Owner = owner;
        }

        internal InputComponent Owner { get; private set; }

        internal Rectangle Bounds { get; private set; }

        internal C1InputPanel Panel
        {
            get { return Owner.InputPanel; }
        }

        /// <summary>
        /// Places the element, and the parts and control it holds, in the panel.
        /// </summary>
        internal virtual void Arrange(Rectangle bounds)
        {
            Bounds = bounds;
        }

        internal abstract Size GetPreferredSize();

        internal abstract void Paint(Graphics g);

        internal virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseLeave()
        {
        }

        /// <summary>
        /// Clicks the element, as its accelerator does.
        /// </summary>
        internal virtual void PerformClick()
        {
        }

        internal virtual string GetToolTip(Point point)
        {
            return null;
        }

        internal Font Font
        {
            get { return Panel != null ? Panel.Font : Control.DefaultFont; }
        }

        /// <summary>
        /// Enabled with the item and its panel; a disabled element is drawn grayed.
        /// </summary>
        internal bool Active
        {
            get { return Owner.IsEnabled && (Panel == null || Panel.Enabled); }
        }

        internal void Invalidate()
        {
            if (Panel != null)
            {
                Panel.Invalidate(Bounds);
            }
        }
    }
}
