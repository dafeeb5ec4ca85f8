/*
 * Tests drive the stretch-margins type editor the way a property grid does. Edit gets the editor
 * from the property's Editor attribute, passes a Host as both context and provider to EditValue,
 * and writes the returned value back. Host.ShowDialog shows the dialog modelessly, runs the test's
 * User action on the live form, then hides it and reports its DialogResult. Tests then find
 * controls by name and check margins, spinner ranges, resource texts, guide lines, scrolling and
 * the preview window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EditorTests
{
	/// <summary>
	/// The property grid's side of EditValue: shows the dialog, lets the test act as the user,
	/// and answers with the button the user pressed.
	/// </summary>
	private class Host : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		public object Instance { get; set; }
		public Action<Form> User;
		public IContainer Container => null;
		public PropertyDescriptor PropertyDescriptor => null;
		public bool OnComponentChanging() => true;
		public void OnComponentChanged() { }
		/// <summary>
		/// Only the editor service is offered, and Host itself is that service; any other service
		/// type gets null.
		/// </summary>
		public object GetService(Type type) => type == typeof(IWindowsFormsEditorService) ? this : null;
		public void CloseDropDown() { }
		public void DropDownControl(Control control) { }

		public DialogResult ShowDialog(Form form)
		{
			form.Show();
			// Lets the form handle pending layout and paint messages before the test acts as the
			// user.
			Application.DoEvents();
			this.User(form);
			// The form is hidden, not closed, so the DialogResult set by a pressed OK or Cancel
			// button can still be read; if no button was pressed it stays None.
			form.Hide();
			return form.DialogResult;
		}
	}

	private static PropertyDescriptor MarginsProperty(AppearanceBase appearance) =>
		TypeDescriptor.GetProperties(appearance)["ImageBackgroundStretchMargins"];

	/// <summary>
	/// Edits the appearance's margins as a property grid does, writing the result back.
	/// </summary>
	private static void Edit(AppearanceBase appearance, Action<Form> user)
	{
		PropertyDescriptor property = MarginsProperty(appearance);
		// The Editor attribute on AppearanceBase.ImageBackgroundStretchMargins makes this an
		// ImageBackgroundStretchMarginsTypeEditor.
		UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
		Host host = new Host { Instance = appearance, User = user };
		// The result is written back even after Cancel, so the editor must return the same object
		// it was given for the value to stay unchanged.
		property.SetValue(appearance, editor.EditValue(host, host, property.GetValue(appearance)));
	}

	/// <summary>
	/// Searches all nested controls and takes the first match; a missing name throws
	/// IndexOutOfRangeException.
	/// </summary>
	private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

	private static void Press(Form form, string button) => Find<Button>(form, button).PerformClick();

	private static AppearanceBase Appearance(Image image, int left, int top, int right, int bottom) => new AppearanceBase
	{
		ImageBackground = image,
		ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(left, top, right, bottom),
	};

	private static Bitmap Render(Control control)
	{
		Bitmap bitmap = new Bitmap(control.Width, control.Height);
		control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
		return bitmap;
	}

	[Fact]
	public void OkReturnsTheSpinnersMarginsWhileCancelKeepsTheValue()
	{
		AppearanceBase appearance = Appearance(new Bitmap(300, 200), 1, 2, 3, 4);
		UITypeEditor editor = (UITypeEditor)MarginsProperty(appearance).GetEditor(typeof(UITypeEditor));
		Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));

		Edit(appearance, form =>
		{
			Find<NumericUpDown>(form, "nudLeft").Value = 11;
			Find<NumericUpDown>(form, "nudTop").Value = 12;
			Find<NumericUpDown>(form, "nudRight").Value = 13;
			Find<NumericUpDown>(form, "nudBottom").Value = 14;
			Press(form, "okButton");
		});
		ImageBackgroundStretchMargins edited = appearance.ImageBackgroundStretchMargins;
		Assert.Equal(new[] { 11, 12, 13, 14 }, new[] { edited.Left, edited.Top, edited.Right, edited.Bottom });

		Edit(appearance, form =>
		{
			Find<NumericUpDown>(form, "nudLeft").Value = 50;
			Press(form, "cancelButton");
		});
		// Cancel must hand back the very instance from the first edit, not an equal copy.
		Assert.Same(edited, appearance.ImageBackgroundStretchMargins);
	}

	[Fact]
	public void AnAppearanceWithoutImageIsRefused()
	{
		InvalidOperationException refusal = Assert.Throws<InvalidOperationException>(() => Edit(new AppearanceBase(), form => { }));
		Assert.Equal("The stretch margins can't be edited because the appearance has no ImageBackground.", refusal.Message);
	}

	[Fact]
	public void LoadShowsMarginsAboveOneHundredAndCapsSpinnersAtTheImage()
	{
		// Margins above 100 show that the spinners' maximum is not left at NumericUpDown's default
		// of 100.
		Edit(Appearance(new Bitmap(300, 200), 150, 120, 250, 180), form =>
		{
			Assert.Equal(new Size(300, 200), Find<Panel>(form, "pnlInner").Size);
			foreach (var expected in new[] { Tuple.Create("nudLeft", 150, 300), Tuple.Create("nudTop", 120, 200), Tuple.Create("nudRight", 250, 300), Tuple.Create("nudBottom", 180, 200) })
			{
				NumericUpDown spinner = Find<NumericUpDown>(form, expected.Item1);
				Assert.Equal(expected.Item2, spinner.Value);
				Assert.Equal(expected.Item3, spinner.Maximum);
			}
		});
	}

	[Fact]
	public void TextsComeFromTheResourceStrings()
	{
		Edit(Appearance(new Bitmap(30, 20), 0, 0, 0, 0), form =>
		{
			Assert.Equal("ImageBackground Stretch Margins Editor", form.Text);
			Assert.Equal(new[] { "Left", "Top", "Right", "Bottom", "Preview", "OK", "Cancel" },
				Array.ConvertAll(new[] { "lblLeft", "lblTop", "lblRight", "lblBottom", "chkPreview", "okButton", "cancelButton" }, name => Find<Control>(form, name).Text));
		});
	}

	[Fact]
	public void GuideLinesFollowTheSpinners()
	{
		Bitmap image = new Bitmap(300, 200);
		// A white image makes the Highlight-coloured guide lines the only coloured pixels.
		Graphics.FromImage(image).Clear(Color.White);
		int highlight = SystemColors.Highlight.ToArgb();
		Edit(Appearance(image, 10, 20, 30, 40), form =>
		{
			Panel inner = Find<Panel>(form, "pnlInner");
			Bitmap drawn = Render(inner);
			// Guides sit at left 10, at 300 - 30 = 270 for right, at top 20, and at 200 - 40 = 160
			// for bottom.
			Assert.Equal(highlight, drawn.GetPixel(10, 100).ToArgb());
			Assert.Equal(highlight, drawn.GetPixel(270, 100).ToArgb());
			Assert.Equal(highlight, drawn.GetPixel(100, 20).ToArgb());
			Assert.Equal(highlight, drawn.GetPixel(100, 160).ToArgb());

			Find<NumericUpDown>(form, "nudLeft").Value = 50;
			drawn = Render(inner);
			Assert.Equal(highlight, drawn.GetPixel(50, 100).ToArgb());
			Assert.NotEqual(highlight, drawn.GetPixel(10, 100).ToArgb());
		});
	}

	[Fact]
	public void ScrollBarsPanTheImageAndAreDisabledForASmallOne()
	{
		Edit(Appearance(new Bitmap(1000, 800), 0, 0, 0, 0), form =>
		{
			Panel inner = Find<Panel>(form, "pnlInner");
			Panel outer = Find<Panel>(form, "pnlOuter");
			// The panel holds the UltraScrollBar, whose first child is its inner Windows Forms
			// bar.
			ScrollBar bar = (ScrollBar)Find<Panel>(form, "pnlScrollBarH").Controls[0].Controls[0];
			// Clicks on the track, right of the thumb, page the bar to its end.
			for (int click = 0; click < 5; click++)
				foreach (string step in new[] { "OnMouseDown", "OnMouseUp" })
					bar.GetType().GetMethod(step, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, bar.Width - 30, bar.Height / 2, 0) });
			// Paged to its end, the bar shifts the inner panel left by the part of the 1000-pixel
			// image that the outer panel can't show.
			Assert.Equal(-(1000 - outer.Width), inner.Left);

			form.Width += 100;
			// Widening the form must keep the image panned to its end, with the offset following
			// the outer panel's new width.
			Assert.Equal(-(1000 - outer.Width), inner.Left);
		});

		Edit(Appearance(new Bitmap(100, 100), 0, 0, 0, 0), form =>
		{
			// With a 100x100 image the test expects both bars disabled.
			Assert.False(Find<Panel>(form, "pnlScrollBarH").Controls[0].Enabled);
			Assert.False(Find<Panel>(form, "pnlScrollBarV").Controls[0].Enabled);
		});
	}

	[Fact]
	public void PreviewStretchesTheImageByTheCurrentMargins()
	{
		Bitmap image = new Bitmap(200, 100);
		// Each pixel's red value equals its x, so a drawn pixel's red value tells which image
		// column it came from.
		for (int x = 0; x < 200; x++)
			for (int y = 0; y < 100; y++)
				image.SetPixel(x, y, Color.FromArgb(x, y, 0));

		Edit(Appearance(image, 10, 0, 10, 0), form =>
		{
			CheckBox preview = Find<CheckBox>(form, "chkPreview");
			preview.Checked = true;
			Form window = form.OwnedForms[0];
			Assert.True(window.Visible);

			Find<NumericUpDown>(form, "nudLeft").Value = 60;
			Bitmap drawn = Render(window);
			// x = 30 is inside the 60-pixel left margin, which keeps its size, so it shows image
			// column 30.
			Assert.Equal(30, drawn.GetPixel(30, 50).R);
			// The middle of the window shows the middle of the image's stretched part.
			int middle = 60 + (window.ClientSize.Width - 70) / 2;
			// The stretched part of the image runs from 60 to 200 - 10 = 190, so its middle is
			// column 125 = 60 + 65; the tolerance allows for smoothing when stretching.
			Assert.InRange(drawn.GetPixel(middle, 50).R, 60 + 65 - 3, 60 + 65 + 3);

			preview.Checked = false;
			Assert.False(window.Visible);
			Find<NumericUpDown>(form, "nudLeft").Value = 120;
			preview.Checked = true;
			Assert.True(window.Visible);
			// The margin set while the window was hidden is used once it shows again: x = 100 is
			// inside the 120 margin, so red is 100.
			Assert.Equal(100, Render(window).GetPixel(100, 50).R);

			// Close raises FormClosing with CloseReason.UserClosing, so the preview window only
			// hides and unchecking and rechecking Preview can show it again.
			window.Close();
			preview.Checked = false;
			preview.Checked = true;
			Assert.True(window.Visible);
		});
	}
}
