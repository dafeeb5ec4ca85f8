namespace Infragistics.Win
{
	/// <summary>
	/// How many pixels of a background image's left, top, right and bottom edges keep their size
	/// when the image is stretched.
	/// </summary>
	public class ImageBackgroundStretchMargins
	{
		private readonly int left;
		private readonly int top;
		private readonly int right;
		private readonly int bottom;

		public ImageBackgroundStretchMargins(int left, int top, int right, int bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		public int Left { get { return this.left; } }
		public int Top { get { return this.top; } }
		public int Right { get { return this.right; } }
		public int Bottom { get { return this.bottom; } }
	}
}
