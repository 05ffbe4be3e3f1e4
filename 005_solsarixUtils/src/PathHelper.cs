using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace solsarix.Utils
{
    public static class PathHelper
    {
        private static Uri _fallbackPhysicalRootUri;

        /// <summary>
        /// Converts the source path to a physical path
        /// </summary>
        /// <param name="virtualPath">The virtual.</param>
        /// <returns></returns>
        public static string VirtualToPhysical(string virtualPath)
        {
            // Inside a request MapPath is used; otherwise the configured web folder root is used.
            if (HttpContext.Current != null)
                return HttpContext.Current.Server.MapPath(virtualPath);

            // Leading "~", '/' and '\' are removed so the Uri resolves against the root folder
            // rather than the drive root. For example, "~/App_Data/x.xml" gives "App_Data\x.xml".
            virtualPath = virtualPath.TrimStart('~', '/', '\\').Replace('/', '\\');

            var result = new Uri(FallbackPhysicalRootUri, virtualPath);
            return result.LocalPath;
        }

        private static Uri FallbackPhysicalRootUri
        {
            get
            {
                // The trailing backslash keeps the last folder when relative paths are resolved.
                // The root is read once and then kept for the process lifetime, so a later setting
                // change is not seen.
                return _fallbackPhysicalRootUri ?? (_fallbackPhysicalRootUri = new Uri(ConfigurationManager.AppSettings["WebFolderRoot"].EndsWith("\\") ? ConfigurationManager.AppSettings["WebFolderRoot"] : ConfigurationManager.AppSettings["WebFolderRoot"] + "\\"));
            }
        }

        /// <summary>
        /// Converts the relative URL to absolute URL.
        /// </summary>
        /// <param name="baseUrl">The base URL.</param>
        /// <param name="relativeUrl">The relative URL.</param>
        /// <returns></returns>
        public static Uri RelativeToAbsoluteUrl(string baseUrl, string relativeUrl)
        {
            return new Uri(new Uri(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/"), relativeUrl?.TrimStart('~', '/') ?? "");
        } 

        private static string GetRelativePath(string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath))
                throw new ArgumentNullException("fromPath");

            if (string.IsNullOrEmpty(toPath))
                throw new ArgumentNullException("toPath");

            var fromUri = new Uri(AppendDirectorySeparatorChar(fromPath));
            var toUri = new Uri(AppendDirectorySeparatorChar(toPath));

            if (fromUri.Scheme != toUri.Scheme)
            {
                return toPath;
            }

            var relativeUri = fromUri.MakeRelativeUri(toUri);
            var relativePath = Uri.UnescapeDataString(relativeUri.ToString());

            if (string.Equals(toUri.Scheme, Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase))
            {
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        /// <summary>
        /// Appends a directory separator to the end of a path.
        /// </summary>
        /// <param name="path">The path to append a directory separator to.</param>
        /// <returns>The path with a directory separator added to the end.</returns>
        private static string AppendDirectorySeparatorChar(string path)
        {
            if (!Path.HasExtension(path) && !path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path + Path.DirectorySeparatorChar;
            }
            return path;
        }
    }
}
