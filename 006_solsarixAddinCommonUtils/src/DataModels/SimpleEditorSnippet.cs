namespace solsarix.Addin.Common.DataModels
{
    /// <summary>
    /// An HTML snippet offered in the Office editors.
    /// </summary>
    public class SimpleEditorSnippet
    {
        public string Name { get; set; }

        public string ThumbnailURL { get; set; }

        public string Content { get; set; }
    }
}
