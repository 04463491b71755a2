// Replacement of the third-party CButtonLib button control, which no registry serves. Written for
// this project from what src/dlgPaymentSP30.Designer.cs sets: a Button painted as a rectangle with
// rounded corners, filled with a colour blend, that raises ClickButtonArea when clicked.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CButtonLib
{
	public class cBlendItems
	{
		public Color[] iColor { get; set; } = { Color.White, Color.Gray };
		public float[] iPoint { get; set; } = { 0F, 1F };
	}

	public class CornerRadii
	{
		public int LowerLeft { get; set; }
		public int LowerRight { get; set; }
		public int UpperLeft { get; set; }
		public int UpperRight { get; set; }

		public int All
		{
			get { return UpperLeft == UpperRight && UpperLeft == LowerLeft && UpperLeft == LowerRight ? UpperLeft : -1; }
			set { LowerLeft = LowerRight = UpperLeft = UpperRight = value; }
		}
	}

	public class CButton : Button
	{
		public delegate void ClickButtonAreaEventHandler(object sender, MouseEventArgs e);
		public event ClickButtonAreaEventHandler ClickButtonArea;

		public cBlendItems ColorFillBlend { get; set; } = new cBlendItems();
		public CornerRadii Corners { get; } = new CornerRadii();
		public bool DesignerSelected { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			r.Width--;
			r.Height--;
			using (GraphicsPath path = new GraphicsPath())
			using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color.White, Color.White, LinearGradientMode.Vertical))
			{
				AddCorner(path, r.X, r.Y, Corners.UpperLeft, 180);
				AddCorner(path, r.Right - Corners.UpperRight * 2, r.Y, Corners.UpperRight, 270);
				AddCorner(path, r.Right - Corners.LowerRight * 2, r.Bottom - Corners.LowerRight * 2, Corners.LowerRight, 0);
				AddCorner(path, r.X, r.Bottom - Corners.LowerLeft * 2, Corners.LowerLeft, 90);
				path.CloseFigure();
				brush.InterpolationColors = new ColorBlend { Colors = ColorFillBlend.iColor, Positions = ColorFillBlend.iPoint };
				e.Graphics.Clear(BackColor);
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.FillPath(brush, path);
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		private static void AddCorner(GraphicsPath path, int x, int y, int radius, float startAngle)
		{
			if (radius > 0)
				path.AddArc(x, y, radius * 2, radius * 2, startAngle, 90);
			else
				path.AddLine(x, y, x, y);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (ClientRectangle.Contains(e.Location))
				ClickButtonArea?.Invoke(this, e);
		}
	}
}
