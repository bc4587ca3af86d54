/*
 * Draws a check box glyph beside a single line of text and moves the check state through its cycle
 * when clicked. The mouse handlers keep hot and pressed flags, and these pick the glyph state. A
 * left press followed by a release inside the bounds calls PerformClick, which changes CheckState
 * only when the item can be clicked and is not read-only. Every real change of CheckState repaints
 * the element and raises the owner's CheckedChanged event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace C1.Win.C1InputPanel
{
    /// <summary>
    /// The drawn part of an <see cref="InputCheckBox"/>: its box and its text.
    /// </summary>
    internal class XInputCheckBox : XInputElement
    {
        /// <summary>
        /// Pixels between the glyph and the text, counted the same way when measuring and when
        /// painting.
        /// </summary>
        private const int TextGap = 3;

        private CheckState _checkState = CheckState.Unchecked;
        private HorizontalAlignment _checkAlign = HorizontalAlignment.Left;
        /// <summary>
        /// Hot is set by the first mouse move over the element and cleared on leave; pressed is set
        /// only by the left button.
        /// </summary>
        private bool _hot;
        private bool _pressed;

        internal XInputCheckBox(InputCheckBox owner) : base(owner)
        {
            Text = string.Empty;
            AutoEllipsis = true;
        }

        internal bool ThreeState { get; set; }

        internal string Text { get; set; }

        internal bool AutoEllipsis { get; set; }

        internal bool Checked
        {
            // Indeterminate counts as checked here.
            get { return _checkState != CheckState.Unchecked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        internal CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                // Setting the same state again neither repaints nor raises CheckedChanged.
                if (_checkState != value)
                {
                    _checkState = value;
                    Invalidate();
                    ((InputCheckBox)Owner).RaiseCheckedChanged(EventArgs.Empty);
                }
            }
        }

        internal HorizontalAlignment CheckAlign
        {
            get { return _checkAlign; }
            set
            {
                _checkAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Advances the state: Unchecked, Checked, then Indeterminate where ThreeState is set, and
        /// Unchecked again. A disabled or read-only check box keeps its state.
        /// </summary>
        internal override void PerformClick()
        {
            if (!InputUtil.CanClick(Owner) || Owner.ReadOnly)
            {
                return;
            }
            switch (_checkState)
            {
                case CheckState.Unchecked:
                    CheckState = CheckState.Checked;
                    break;
                case CheckState.Checked:
                    CheckState = ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                    break;
                // Indeterminate goes back to Unchecked; it can also be reached without ThreeState
                // by setting CheckState directly.
                default:
                    CheckState = CheckState.Unchecked;
                    break;
            }
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _pressed = true;
                Invalidate();
            }
        }

        internal override void OnMouseUp(MouseEventArgs e)
        {
            if (_pressed)
            {
                _pressed = false;
                Invalidate();
                // A release outside the bounds ends the press without a click.
                if (Bounds.Contains(e.Location))
                {
                    PerformClick();
                }
            }
        }

        internal override void OnMouseMove(MouseEventArgs e)
        {
            // Only the first move over the element repaints.
            if (!_hot)
            {
                _hot = true;
                Invalidate();
            }
        }

        internal override void OnMouseLeave()
        {
            _hot = false;
            // Leaving while pressed cancels the press, so a later release does not click.
            _pressed = false;
            Invalidate();
        }

        internal override Size GetPreferredSize()
        {
            Size glyph;
            // No control Graphics is used when measuring, so a screen Graphics gives the glyph
            // size.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                glyph = CheckBoxRenderer.GetGlyphSize(g, CheckBoxState.UncheckedNormal);
            }
            Size text = TextRenderer.MeasureText(Text, Font);
            // E.g. a 13 pixel glyph and 60 pixel text need 13 + 3 + 60 = 76 pixels across, and the
            // taller of the two heights.
            return new Size(glyph.Width + TextGap + text.Width, Math.Max(glyph.Height, text.Height));
        }

        internal override void Paint(Graphics g)
        {
            Size glyph = CheckBoxRenderer.GetGlyphSize(g, CheckBoxState.UncheckedNormal);
            Rectangle bounds = Bounds;
            // Only Right puts the glyph at the right edge; Left and Center put it at the left. The
            // glyph is centered vertically in the bounds.
            int glyphX = _checkAlign == HorizontalAlignment.Right ? bounds.Right - glyph.Width : bounds.X;
            CheckBoxRenderer.DrawCheckBox(g, new Point(glyphX, bounds.Y + (bounds.Height - glyph.Height) / 2), GetGlyphState());

            // The text gets the width left over after the glyph and the gap, and it starts after
            // them unless the glyph is on the right.
            Rectangle text = new Rectangle(bounds.X, bounds.Y, bounds.Width - glyph.Width - TextGap, bounds.Height);
            if (_checkAlign != HorizontalAlignment.Right)
            {
                text.X += glyph.Width + TextGap;
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            if (AutoEllipsis)
            {
                flags |= TextFormatFlags.EndEllipsis;
            }
            // The text is grayed when the item or its panel is disabled.
            TextRenderer.DrawText(g, Text, Font, text, Active ? Panel.ForeColor : SystemColors.GrayText, flags);
        }

        private CheckBoxState GetGlyphState()
        {
            // The states come in groups of four: normal, hot, pressed and disabled.
            int state = Active ? (_pressed ? 2 : _hot ? 1 : 0) : 3;
            // E.g. a checked box held down gives CheckedNormal + 2, the pressed checked glyph; a
            // disabled box uses + 3 whatever the mouse does.
            switch (_checkState)
            {
                case CheckState.Checked:
                    return CheckBoxState.CheckedNormal + state;
                case CheckState.Indeterminate:
                    return CheckBoxState.MixedNormal + state;
                default:
                    return CheckBoxState.UncheckedNormal + state;
            }
        }
    }
}
