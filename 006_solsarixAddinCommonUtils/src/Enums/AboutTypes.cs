namespace solsarix.Addin.Common.Enums
{
    /// <summary>
    /// Record types. The names are the server's AboutTypeName values, the numbers its AboutTypeID
    /// values, and the lower-cased name is the page type in solsarix URLs.
    /// </summary>
    public enum AboutTypes
    {
        Candidate = 1,
        Contact = 2
    }
}
