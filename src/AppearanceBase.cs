using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Infragistics.Win
{
	/// <summary>
	/// An appearance with a background image and the margins that stretch it.
	/// </summary>
	public class AppearanceBase
	{
		private ImageBackgroundStretchMargins imageBackgroundStretchMargins = new ImageBackgroundStretchMargins(0, 0, 0, 0);

		public Image ImageBackground { get; set; }

		/// <summary>
		/// Edited in a property grid by ImageBackgroundStretchMarginsTypeEditor.
		/// </summary>
		[Editor(typeof(ImageBackgroundStretchMarginsTypeEditor), typeof(UITypeEditor))]
		public ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get { return this.imageBackgroundStretchMargins; }
			set { this.imageBackgroundStretchMargins = value; }
		}
	}
}
