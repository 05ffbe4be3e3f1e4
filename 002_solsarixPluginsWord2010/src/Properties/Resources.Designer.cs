namespace solsarix.Plugins.Word2010.Properties
{
	using System.Drawing;

	/// <summary>The add-in's images (Resources.resx).</summary>
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("solsarix.Plugins.Word2010.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static Bitmap Exclamation { get { return (Bitmap)ResourceManager.GetObject("Exclamation"); } }
		internal static Bitmap Dashboard { get { return (Bitmap)ResourceManager.GetObject("Dashboard"); } }
		internal static Bitmap Snippets { get { return (Bitmap)ResourceManager.GetObject("Snippets"); } }
		internal static Bitmap SnippetsError { get { return (Bitmap)ResourceManager.GetObject("SnippetsError"); } }
		internal static Bitmap SnippetsEmpty { get { return (Bitmap)ResourceManager.GetObject("SnippetsEmpty"); } }
		internal static Bitmap SnippetsLoading { get { return (Bitmap)ResourceManager.GetObject("SnippetsLoading"); } }
	}
}
