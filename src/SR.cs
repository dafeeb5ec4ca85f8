using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// Looks up the library's resource strings, shipped in Strings.resx.
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager resources =
			new ResourceManager("ImageBackgroundStretchMarginsTypeEditor.Strings", typeof(SR).Assembly);

		public static string GetString(string name)
		{
			return resources.GetString(name);
		}
	}
}
