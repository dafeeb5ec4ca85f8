/*
 * Replacement for the scroll bar control that the editor's dialog uses, whose library can't be had
 * here. It holds only the members the dialog calls and hands the work to Windows Forms' own
 * HScrollBar or VScrollBar, docked to fill this control.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A horizontal or vertical scroll bar whose Value runs from a minimum to a maximum inclusive.
	/// </summary>
	public class UltraScrollBar : Control
	{
		private ScrollBar bar;
		private bool autoDisable;

		/// <summary>
		/// Raised when the user scrolls; NewValue is the new Value.
		/// </summary>
		public event ScrollEventHandler Scroll;

		public UltraScrollBar()
		{
			this.SetBar(new HScrollBar());
		}

		/// <summary>
		/// Replaces the inner bar with one of the new orientation, keeping its range and value.
		/// </summary>
		public Orientation Orientation
		{
			get { return this.bar is VScrollBar ? Orientation.Vertical : Orientation.Horizontal; }
			set
			{
				if (value == this.Orientation)
					return;

				ScrollBar old = this.bar;
				this.SetBar(value == Orientation.Vertical ? (ScrollBar)new VScrollBar() : new HScrollBar());
				this.bar.Minimum = old.Minimum;
				this.bar.Maximum = old.Maximum;
				this.bar.SmallChange = old.SmallChange;
				this.bar.LargeChange = old.LargeChange;
				this.bar.Value = old.Value;
				this.Controls.Remove(old);
				old.Dispose();
				this.UpdateEnabled();
			}
		}

		/// <summary>
		/// When true the bar is disabled while there is nothing to scroll.
		/// </summary>
		public bool AutoDisable
		{
			get { return this.autoDisable; }
			set
			{
				this.autoDisable = value;
				this.UpdateEnabled();
			}
		}

		public int Value
		{
			get { return this.bar.Value; }
		}

		/// <summary>
		/// Sets the range that Value runs through, the arrows' step and the page's step, which is
		/// also the thumb's share; Value is clamped into the new range.
		/// </summary>
		public void Initialize(int minimum, int maximum, int smallChange, int largeChange)
		{
			int value = Math.Min(Math.Max(this.bar.Value, minimum), maximum);
			largeChange = Math.Max(largeChange, 1);

			// A Windows Forms scroll bar stops at Maximum - LargeChange + 1, so the page is added
			// to let Value reach the maximum itself.
			this.bar.Minimum = minimum;
			this.bar.Maximum = Math.Max(maximum + largeChange - 1, minimum);
			this.bar.SmallChange = Math.Max(smallChange, 0);
			this.bar.LargeChange = largeChange;
			this.bar.Value = Math.Max(value, minimum);
			this.UpdateEnabled();
		}

		private void SetBar(ScrollBar newBar)
		{
			this.bar = newBar;
			this.bar.Dock = DockStyle.Fill;
			this.bar.Scroll += new ScrollEventHandler(this.bar_Scroll);
			this.Controls.Add(this.bar);
		}

		private void UpdateEnabled()
		{
			this.Enabled = !this.autoDisable || this.bar.Maximum - this.bar.LargeChange + 1 > this.bar.Minimum;
		}

		private void bar_Scroll(object sender, ScrollEventArgs e)
		{
			if (null != this.Scroll)
				this.Scroll(this, e);
		}
	}
}
