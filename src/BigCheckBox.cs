/*
 * Two checkbox controls, differing only in their caption, paint an enlarged 25-pixel box over the
 * standard one and hold themselves at a fixed 200 by 30 size.
 */
using System.Windows.Forms;

namespace quavidex
{
    class BigCheckBox : CheckBox
    {
        public BigCheckBox()
        {
            Text = "NO RECEIPT";
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            // Any assigned value is discarded and false stored, so layout never auto-sizes the
            // control away from the size OnPaint sets.
            set { base.AutoSize = false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first so the enlarged box drawn below lands on top of the
            // standard glyph.
            base.OnPaint(e);
            // Size is reapplied on every paint, so a size assigned elsewhere holds only until the
            // next repaint.
            Height = 30;
            Width = 200;
            int size = 25;
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(new System.Drawing.Point(0, 1), new System.Drawing.Size(size, size));
            ControlPaint.DrawCheckBox(
                e.Graphics,
                rect,
                Checked ? ButtonState.Checked : ButtonState.Normal
            );
        }

    }
    class BigCBExtraCopy : CheckBox
    {
        public BigCBExtraCopy()
        {
            Text = "EXTRA COPY";
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            // Discards the assigned value, as in BigCheckBox.
            set { base.AutoSize = false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Height = 30;
            Width = 200;
            int size = 25;
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(new System.Drawing.Point(0, 1), new System.Drawing.Size(size, size));
            ControlPaint.DrawCheckBox(
                e.Graphics,
                rect,
                Checked ? ButtonState.Checked : ButtonState.Normal
            );
        }

    }

}
