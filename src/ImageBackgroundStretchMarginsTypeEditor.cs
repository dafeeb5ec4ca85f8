/*
 * Edits an appearance's background-image stretch margins at design time. EditValue takes the
 * AppearanceBase from the context instance, refuses it when it has no background image, and shows
 * the form through the Windows Forms editor service. On OK it returns margins built from the four
 * spinners; otherwise it returns the incoming value unchanged. On Load the form sizes an inner
 * panel to the image, limits each spinner to the image's width or height, copies the current
 * margins into the spinners, and then creates two scroll bars that pan the inner panel inside the
 * outer panel. Every spinner change repaints the four guide lines and, once the preview window
 * exists, sends it the new margins, so a hidden preview shows them when it is shown again.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design; 

using Infragistics.Shared;
#endregion

namespace Infragistics.Win
{
	/// <summary>
	/// Dialog used to edit the ImageBackgroundStretchMargins of an appearance.
	/// </summary>
	public class ImageBackgroundStretchMarginsTypeEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown nudLeft;
		private System.Windows.Forms.Label lblLeft;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.NumericUpDown nudTop;
		private System.Windows.Forms.Label lblBottom;
		private System.Windows.Forms.NumericUpDown nudBottom;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Panel pnlOKCancel;
		private System.Windows.Forms.Label lblRight;
		private System.Windows.Forms.NumericUpDown nudRight;
		private System.Windows.Forms.Panel pnlContainer;
		private System.Windows.Forms.Panel pnlOuter;
		private System.Windows.Forms.Panel pnlInner;
		private System.Windows.Forms.Panel pnlScrollBarV;
		private System.Windows.Forms.Panel pnlScrollBarH;
		private System.Windows.Forms.CheckBox chkPreview;
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The appearance being edited; this form only reads its margins and image, and the edited
		/// result leaves only through Margins.
		/// </summary>
		private Infragistics.Win.AppearanceBase appearance = null;
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar usbHorizontal = null;
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar usbVertical = null;
		/// <summary>
		/// Null until the PreviewForm getter first runs; nud_ValueChanged and
		/// chkPreview_CheckedChanged use this field directly rather than the getter.
		/// </summary>
		private ImageBackgroundStretchMarginsPreviewForm previewForm = null;

		/// <summary>
		/// InitDialogStrings must follow InitializeComponent because it overwrites the designer's
		/// literal texts; the appearance is only stored here and is first read in the Load handler.
		/// </summary>
		public ImageBackgroundStretchMarginsTypeEditorForm(ref Infragistics.Win.AppearanceBase appearance)
		{
			InitializeComponent();
			this.InitDialogStrings( );

			this.appearance = appearance;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
        if (this.components != null)
        {
          this.components.Dispose();
        }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.nudLeft = new System.Windows.Forms.NumericUpDown();
      this.lblLeft = new System.Windows.Forms.Label();
      this.lblTop = new System.Windows.Forms.Label();
      this.nudTop = new System.Windows.Forms.NumericUpDown();
      this.lblBottom = new System.Windows.Forms.Label();
      this.nudBottom = new System.Windows.Forms.NumericUpDown();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.pnlOKCancel = new System.Windows.Forms.Panel();
      this.lblRight = new System.Windows.Forms.Label();
      this.nudRight = new System.Windows.Forms.NumericUpDown();
      this.pnlContainer = new System.Windows.Forms.Panel();
      this.pnlOuter = new System.Windows.Forms.Panel();
      this.pnlInner = new System.Windows.Forms.Panel();
      this.pnlScrollBarV = new System.Windows.Forms.Panel();
      this.pnlScrollBarH = new System.Windows.Forms.Panel();
      this.chkPreview = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.nudLeft)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudTop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudBottom)).BeginInit();
      this.pnlOKCancel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudRight)).BeginInit();
      this.pnlContainer.SuspendLayout();
      this.pnlOuter.SuspendLayout();
      this.SuspendLayout();
      // 
      // nudLeft
      // 
      this.nudLeft.Location = new System.Drawing.Point(8, 24);
      this.nudLeft.Name = "nudLeft";
      this.nudLeft.Size = new System.Drawing.Size(72, 20);
      this.nudLeft.TabIndex = 1;
      this.nudLeft.TextChanged += new System.EventHandler(this.nud_ValueChanged);
      this.nudLeft.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
      // 
      // lblLeft
      // 
      this.lblLeft.Location = new System.Drawing.Point(8, 8);
      this.lblLeft.Name = "lblLeft";
      this.lblLeft.Size = new System.Drawing.Size(72, 16);
      this.lblLeft.TabIndex = 2;
      this.lblLeft.Text = "Left";
      // 
      // lblTop
      // 
      this.lblTop.Location = new System.Drawing.Point(8, 56);
      this.lblTop.Name = "lblTop";
      this.lblTop.Size = new System.Drawing.Size(72, 16);
      this.lblTop.TabIndex = 4;
      this.lblTop.Text = "Top";
      // 
      // nudTop
      // 
      this.nudTop.Location = new System.Drawing.Point(8, 72);
      this.nudTop.Name = "nudTop";
      this.nudTop.Size = new System.Drawing.Size(72, 20);
      this.nudTop.TabIndex = 3;
      this.nudTop.TextChanged += new System.EventHandler(this.nud_ValueChanged);
      this.nudTop.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
      // 
      // lblBottom
      // 
      this.lblBottom.Location = new System.Drawing.Point(8, 152);
      this.lblBottom.Name = "lblBottom";
      this.lblBottom.Size = new System.Drawing.Size(72, 16);
      this.lblBottom.TabIndex = 8;
      this.lblBottom.Text = "Bottom";
      // 
      // nudBottom
      // 
      this.nudBottom.Location = new System.Drawing.Point(8, 168);
      this.nudBottom.Name = "nudBottom";
      this.nudBottom.Size = new System.Drawing.Size(72, 20);
      this.nudBottom.TabIndex = 7;
      this.nudBottom.TextChanged += new System.EventHandler(this.nud_ValueChanged);
      this.nudBottom.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(464, 4);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.TabIndex = 10;
      this.cancelButton.Text = "Cancel";
      // 
      // okButton
      // 
      this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Location = new System.Drawing.Point(384, 4);
      this.okButton.Name = "okButton";
      this.okButton.TabIndex = 9;
      this.okButton.Text = "OK";
      // 
      // pnlOKCancel
      // 
      this.pnlOKCancel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.cancelButton,
                                                                              this.okButton});
      this.pnlOKCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlOKCancel.Location = new System.Drawing.Point(0, 295);
      this.pnlOKCancel.Name = "pnlOKCancel";
      this.pnlOKCancel.Size = new System.Drawing.Size(544, 31);
      this.pnlOKCancel.TabIndex = 11;
      // 
      // lblRight
      // 
      this.lblRight.Location = new System.Drawing.Point(8, 104);
      this.lblRight.Name = "lblRight";
      this.lblRight.Size = new System.Drawing.Size(72, 16);
      this.lblRight.TabIndex = 2;
      this.lblRight.Text = "Right";
      // 
      // nudRight
      // 
      this.nudRight.Location = new System.Drawing.Point(8, 120);
      this.nudRight.Name = "nudRight";
      this.nudRight.Size = new System.Drawing.Size(72, 20);
      this.nudRight.TabIndex = 1;
      this.nudRight.TextChanged += new System.EventHandler(this.nud_ValueChanged);
      this.nudRight.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
      // 
      // pnlContainer
      // 
      this.pnlContainer.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      this.pnlContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                               this.pnlOuter,
                                                                               this.pnlScrollBarH,
                                                                               this.pnlScrollBarV});
      this.pnlContainer.Location = new System.Drawing.Point(88, 8);
      this.pnlContainer.Name = "pnlContainer";
      this.pnlContainer.Size = new System.Drawing.Size(448, 280);
      this.pnlContainer.TabIndex = 12;
      // 
      // pnlOuter
      // 
      this.pnlOuter.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.pnlInner});
      this.pnlOuter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlOuter.Name = "pnlOuter";
      this.pnlOuter.Size = new System.Drawing.Size(431, 264);
      this.pnlOuter.TabIndex = 5;
      this.pnlOuter.Resize += new System.EventHandler(this.pnlOuter_Resize);
      // 
      // pnlInner
      // 
      this.pnlInner.Name = "pnlInner";
      this.pnlInner.Size = new System.Drawing.Size(1024, 768);
      this.pnlInner.TabIndex = 4;
      this.pnlInner.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlInner_Paint);
      // 
      // pnlScrollBarV
      // 
      this.pnlScrollBarV.Dock = System.Windows.Forms.DockStyle.Right;
      this.pnlScrollBarV.Location = new System.Drawing.Point(431, 0);
      this.pnlScrollBarV.Name = "pnlScrollBarV";
      this.pnlScrollBarV.Size = new System.Drawing.Size(17, 280);
      this.pnlScrollBarV.TabIndex = 4;
      // 
      // pnlScrollBarH
      // 
      this.pnlScrollBarH.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlScrollBarH.Location = new System.Drawing.Point(0, 264);
      this.pnlScrollBarH.Name = "pnlScrollBarH";
      this.pnlScrollBarH.Size = new System.Drawing.Size(431, 16);
      this.pnlScrollBarH.TabIndex = 7;
      // 
      // chkPreview
      // 
      this.chkPreview.Appearance = System.Windows.Forms.Appearance.Button;
      this.chkPreview.Location = new System.Drawing.Point(8, 208);
      this.chkPreview.Name = "chkPreview";
      this.chkPreview.Size = new System.Drawing.Size(72, 24);
      this.chkPreview.TabIndex = 16;
      this.chkPreview.Text = "Preview";
      this.chkPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkPreview.CheckedChanged += new System.EventHandler(this.chkPreview_CheckedChanged);
      // 
      // ImageBackgroundStretchMarginsTypeEditorForm
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(544, 326);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.chkPreview,
                                                                  this.pnlContainer,
                                                                  this.pnlOKCancel,
                                                                  this.nudLeft,
                                                                  this.lblLeft,
                                                                  this.lblTop,
                                                                  this.nudTop,
                                                                  this.lblRight,
                                                                  this.nudRight,
                                                                  this.lblBottom,
                                                                  this.nudBottom});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "ImageBackgroundStretchMarginsTypeEditorForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "ImageBackground Stretch Margins Editor";
      this.Load += new System.EventHandler(this.ImageBackgroundStretchMarginsTypeEditor_Load);
      ((System.ComponentModel.ISupportInitialize)(this.nudLeft)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudTop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudBottom)).EndInit();
      this.pnlOKCancel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.nudRight)).EndInit();
      this.pnlContainer.ResumeLayout(false);
      this.pnlOuter.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

		/// <summary>
		/// InitializeImage runs before InitializeMargins so that the spinners' limits already
		/// allow the current margins. CreateScrollBars runs last because its ranges depend on
		/// pnlInner already having the image's size.
		/// </summary>
		private void ImageBackgroundStretchMarginsTypeEditor_Load(object sender, System.EventArgs e)
		{
			InitializeImage();
			InitializeMargins();
			
			CreateScrollBars();
		}

		/// <summary>
		/// Creates the scrollbars.
		/// </summary>
		private void CreateScrollBars()
		{
			usbHorizontal = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
			usbHorizontal.Scroll += new ScrollEventHandler(usbHorizontal_Scroll);
			usbHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
			usbHorizontal.AutoDisable = true;

			usbVertical = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
			usbVertical.Scroll += new ScrollEventHandler(usbVertical_Scroll);
			usbVertical.Orientation = System.Windows.Forms.Orientation.Vertical;
			usbVertical.AutoDisable = true;

			// position the the scrollbars
			// -----------------------------------------------------------------------
			this.pnlScrollBarH.Height = System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
			// The horizontal bar fills its docked strip, so it resizes with the container without
			// further code.
			usbHorizontal.Dock = DockStyle.Fill;
			this.pnlScrollBarH.Controls.Add(usbHorizontal);

			this.pnlScrollBarV.Width = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;    
			// The vertical bar is shortened by the horizontal strip's height so the two bars do
			// not overlap in the corner, and its four-way anchor keeps that gap as the panel
			// resizes.
			usbVertical.SetBounds(0, 0, 
				this.pnlScrollBarV.Size.Width, 
				this.pnlScrollBarV.Height - this.pnlScrollBarH.Height);
			usbVertical.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			this.pnlScrollBarV.Controls.Add(usbVertical);

			// -----------------------------------------------------------------------

			this.InitializeHorizontalScrollBar();
			this.InitializeVerticalScrollBar();
		}

		/// <summary>
		/// Initializes the horizontal scroll bar.
		/// </summary>
		private void InitializeHorizontalScrollBar()
		{
			if (null == usbHorizontal)
				return;

			int minValue = 0;
			// The range is how far the inner panel can slide past the visible outer panel: a
			// 1024-wide image in a 431-wide view gives max 593 and small change 5; a narrower
			// image clamps to 0 with small change 1.
			int maxValue = this.pnlInner.Width - this.pnlOuter.Width;
			maxValue = Math.Max(maxValue, 0);
			int smallChange = Math.Max(maxValue / 100, 1);
			int pageSize = this.pnlOuter.Width;

			usbHorizontal.Initialize(minValue, maxValue, smallChange, pageSize);
			// Re-applying the offset after each re-initialization keeps the panel in line with the
			// bar's current value.
			pnlInner.Left = -usbHorizontal.Value;    
		}

		/// <summary>
		/// Initializes the vertical scroll bar.
		/// </summary>
		private void InitializeVerticalScrollBar()
		{
			if (null == usbVertical)
				return;

			int minValue = 0;
			// Same rule vertically: a 768-high image in a 264-high view gives max 504, small
			// change 5, page 264.
			int maxValue = this.pnlInner.Height - this.pnlOuter.Height;
			maxValue = Math.Max(maxValue, 0);
			int smallChange = Math.Max(maxValue / 100, 1);
			int pageSize = this.pnlOuter.Height;

			usbVertical.Initialize(minValue, maxValue, smallChange, pageSize);
			pnlInner.Top = -usbVertical.Value;        
		}

		/// <summary>
		/// Handles Scroll for ScrollBar. Moves the inner panel horizontaly when scrolling.
		/// </summary>
		private void usbHorizontal_Scroll(object sender, ScrollEventArgs e)
		{
			// A negative Left shifts the image so the column at NewValue lands at the outer
			// panel's left edge; the panel is invalidated so the guide lines are redrawn.
			pnlInner.Left = -e.NewValue;
			pnlInner.Invalidate();
		}

		/// <summary>
		/// Handles Scroll for VScrollBar. Moves the inner panel verticaly when scrolling.
		/// </summary>
		private void usbVertical_Scroll(object sender, ScrollEventArgs e)
		{
			pnlInner.Top = -e.NewValue;
			pnlInner.Invalidate();
		}

		/// <summary>
		/// Initializes the dialog strings.
		/// </summary>
		private void InitDialogStrings( )
		{
			// Labels, buttons and title come from resource strings, replacing the designer's
			// literal texts.
			this.lblLeft.Text	= Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Left");
			this.lblTop.Text	= Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Top");
			this.lblRight.Text	= Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Right");
			this.lblBottom.Text	= Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Bottom");
			this.chkPreview.Text = Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Preview");			
			this.okButton.Text  = Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_OK");
			this.cancelButton.Text	= Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_Cancel");
			this.Text = Shared.SR.GetString("ImageBackgroundStretchMarginsEditor_DialogTitle");
		}

		/// <summary>
		/// Initializes the Margin controls.
		/// </summary>
		private void InitializeMargins()
		{
			// margin initializations
			this.nudLeft.Value	= appearance.ImageBackgroundStretchMargins.Left;
			this.nudTop.Value	= appearance.ImageBackgroundStretchMargins.Top;
			this.nudRight.Value	= appearance.ImageBackgroundStretchMargins.Right;
			this.nudBottom.Value= appearance.ImageBackgroundStretchMargins.Bottom;
		}

		/// <summary>
		/// Initializes the image control.
		/// </summary>
		private void InitializeImage()
		{
			// The inner panel is resized to the image so that the scroll ranges and guide-line
			// coordinates cover the whole image.
			if (null != appearance.ImageBackground)
			{
				pnlInner.BackgroundImage = appearance.ImageBackground;
			}
			pnlInner.Size = pnlInner.BackgroundImage.Size;

			// Horizontal margins are capped at the image width and vertical ones at its height; a
			// 1024x768 image allows left and right up to 1024 and top and bottom up to 768.
			this.nudLeft.Maximum = this.appearance.ImageBackground.Size.Width;
			this.nudTop.Maximum = this.appearance.ImageBackground.Size.Height;
			this.nudRight.Maximum = this.appearance.ImageBackground.Size.Width;
			this.nudBottom.Maximum = this.appearance.ImageBackground.Size.Height;
		}

		/// <summary>
		/// Handles Resize for OuterPanel. If the scrollbars are initialized, their values need to be updated.
		/// </summary>
		private void pnlOuter_Resize(object sender, System.EventArgs e)
		{
			// Resize can fire during InitializeComponent, before Load has created the bars; these
			// checks skip that case.
			if (null != usbHorizontal)
			{
				InitializeHorizontalScrollBar();
			}
			if (null != usbVertical)
			{
				InitializeVerticalScrollBar();
			}
		}

		/// <summary>
		/// Returns the margins at any time.
		/// </summary>
		public Infragistics.Win.ImageBackgroundStretchMargins Margins
		{
			get
			{
				// Built fresh on every read from the spinners' current values, truncated to int,
				// so the preview can use it before the dialog is confirmed.
				return new Infragistics.Win.ImageBackgroundStretchMargins((int)this.nudLeft.Value, (int)this.nudTop.Value, (int)this.nudRight.Value, (int)this.nudBottom.Value);
			}
		}

		/// <summary>
		/// Created on first use with the image and the margins current at that moment; setting
		/// Owner keeps the preview in front of this dialog and ties it to the dialog's lifetime.
		/// </summary>
		private Infragistics.Win.ImageBackgroundStretchMarginsPreviewForm PreviewForm
		{
			get
			{
				if (null == this.previewForm)
				{
					this.previewForm = new ImageBackgroundStretchMarginsPreviewForm( this.appearance.ImageBackground, this.Margins );
					this.previewForm.Owner = this;
				}
				return this.previewForm;
			}
		}

        /// <summary>
        /// Invoked when the <see cref="pnlInner.Paint" /> event occurs; Draws the 4 lines indicating the margins.
        /// </summary>
        /// <param name="sender"><see cref="Object"/> that send the message.</param>
        /// <param name="e"><see cref="PaintEventArgs"/>that describes the event.</param>
		private void pnlInner_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Panel panel = sender as Panel;
			// The lines are drawn in the inner panel's coordinates, so they move with the image
			// while scrolling; the left line is at x = Left.
			Point top = new Point((int)this.nudLeft.Value, 0);
			Point bottom = new Point((int)this.nudLeft.Value, panel.Height);

			// draw left-most line
			e.Graphics.DrawLine(SystemPens.Highlight, top, bottom);

			// draw right-most line
			top = new Point(panel.Width - (int)this.nudRight.Value, 0);
			bottom = new Point(panel.Width - (int)this.nudRight.Value, panel.Height);

			e.Graphics.DrawLine(SystemPens.Highlight, top, bottom);

			// draw upper-most line
			Point left = new Point(0, (int)this.nudTop.Value);
			Point right = new Point(panel.Width, (int)this.nudTop.Value);

			e.Graphics.DrawLine(SystemPens.Highlight, left, right);

			// draw bottom lines
			left = new Point(0, panel.Height - (int)this.nudBottom.Value);
			right = new Point(panel.Width, panel.Height - (int)this.nudBottom.Value);

			e.Graphics.DrawLine(SystemPens.Highlight, left, right);
		}

        /// <summary>
        /// Invoked when the value of the <see cref="NumericUpDown"/> controls have been changed thus the lines indicating the margins need to be repositioned.
        /// </summary>
        /// <param name="sender"><see cref="Object"/> that send the message.</param>
        /// <param name="e"><see cref="EventArgs"/>that describes the event.</param>
		private void nud_ValueChanged(object sender, System.EventArgs e)
		{
			// Wired to both TextChanged and ValueChanged. A hidden preview is updated too, so it
			// shows the current margins when it is shown again.
			this.pnlInner.Invalidate();
			if (null != this.previewForm)
				this.previewForm.SetMargins(this.Margins);
		}

		private void chkPreview_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = sender as CheckBox;

			// Checking the box shows the preview through the getter, creating it on first use.
			// Unchecking uses the field directly; it is already set because the box starts
			// unchecked and can only be unchecked after being checked.
			if (cb.Checked)
			{
				this.PreviewForm.Show();
				return;
			}

			this.previewForm.Hide();		
		}
	}

	/// <summary>
	/// Modal type editor for ImageBackgroundStretchMargins.
	/// </summary>
	public class ImageBackgroundStretchMarginsTypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Fetched from the provider on every EditValue call and used to show the form modally.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		public ImageBackgroundStretchMarginsTypeEditor() {}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid offer an ellipsis button that calls EditValue.
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}
		
		public override object EditValue( ITypeDescriptorContext context,
			System.IServiceProvider provider, 
			object value)
		{
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			AppearanceBase appearance = context.Instance as AppearanceBase;

			// The form sizes its panel and spinner limits from the image, so editing stops here
			// when there is none.
			if (null == appearance.ImageBackground)
				throw new System.InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_142"));

			Infragistics.Win.ImageBackgroundStretchMarginsTypeEditorForm form 
				= new Infragistics.Win.ImageBackgroundStretchMarginsTypeEditorForm(ref appearance);

			// The form is shown through the designer's editor service rather than by calling
			// ShowDialog on the form itself.
			DialogResult result = edSvc.ShowDialog(form);

			// Cancel or closing the dialog leaves the value unchanged; on OK a new margins object
			// replaces it, and the appearance itself is not modified here.
			if (result == DialogResult.OK)
			{
				value = form.Margins;
			}
			form.Dispose();
			return value;
		}
	}
}
