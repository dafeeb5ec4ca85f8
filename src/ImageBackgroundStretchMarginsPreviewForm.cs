using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Window that shows the image stretched over its client area by the editor's current margins.
	/// </summary>
	public class ImageBackgroundStretchMarginsPreviewForm : System.Windows.Forms.Form
	{
		private Image image;
		private ImageBackgroundStretchMargins margins;

		public ImageBackgroundStretchMarginsPreviewForm(Image image, ImageBackgroundStretchMargins margins)
		{
			this.image = image;
			this.margins = margins;
			this.Text = Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Preview");
			this.ShowInTaskbar = false;
			this.ResizeRedraw = true;
		}

		public void SetMargins(ImageBackgroundStretchMargins margins)
		{
			this.margins = margins;
			this.Invalidate();
		}

		/// <summary>
		/// Closing from the title bar only hides the window, so the editor's Preview button can
		/// show it again.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		/// <summary>
		/// Draws the image in a 3x3 grid: the corners keep their size, the edge strips stretch along
		/// their length only and the middle fills the rest.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Size client = this.ClientSize;
			int[] srcX = { 0, this.margins.Left, this.image.Width - this.margins.Right, this.image.Width };
			int[] srcY = { 0, this.margins.Top, this.image.Height - this.margins.Bottom, this.image.Height };
			int[] dstX = { 0, this.margins.Left, client.Width - this.margins.Right, client.Width };
			int[] dstY = { 0, this.margins.Top, client.Height - this.margins.Bottom, client.Height };

			for (int row = 0; row < 3; row++)
			{
				for (int column = 0; column < 3; column++)
				{
					Rectangle source = Rectangle.FromLTRB(srcX[column], srcY[row], srcX[column + 1], srcY[row + 1]);
					Rectangle destination = Rectangle.FromLTRB(dstX[column], dstY[row], dstX[column + 1], dstY[row + 1]);
					if (source.Width <= 0 || source.Height <= 0 || destination.Width <= 0 || destination.Height <= 0)
						continue;
					e.Graphics.DrawImage(this.image, destination, source, GraphicsUnit.Pixel);
				}
			}
		}
	}
}
