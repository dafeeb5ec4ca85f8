/*
 * Does a host's part for the editor: a property grid showing an appearance whose background image
 * is loaded from the file named by the first argument (with none, there is no image).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace ImageBackgroundStretchMarginsTypeEditorExample
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			AppearanceBase appearance = new AppearanceBase();
			if (args.Length > 0)
				appearance.ImageBackground = Image.FromFile(args[0]);

			Form main = new Form();
			main.Text = "Appearance";
			main.ClientSize = new Size(800, 600);
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = appearance;
			main.Controls.Add(grid);
			Application.Run(main);
		}
	}
}
