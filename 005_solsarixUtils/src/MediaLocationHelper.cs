/*
 * Locates media files in two address spaces, a physical directory and a virtual URL root, both
 * read from appSettings on every access. GetPhysicalMediaLocation and GetRelativeMediaUrl share
 * GetFullPath, which joins the root, the subfolder configured for a MediaType and an optional file
 * name. They differ only in how segments are joined. The remaining methods translate between the
 * two spaces by swapping one root for the other and flipping the slash direction.
 */
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;

namespace solsarix.Utils
{
    public static class MediaLocationHelper
    {
        private static string MediaDirectoryPath
        {
            get { return ConfigurationManager.AppSettings["MediaDirectoryPath"]; }
        }

        private static string MediaVirtualLocation
        {
            get { return ConfigurationManager.AppSettings["MediaVirtualLocation"]; }
        }

        private static string AttachmentsSubfolder
        {
            get { return ConfigurationManager.AppSettings["AttachmentsSubfolder"]; }
        }

        private static string PrintTemplatesSubfolder
        {
            get { return ConfigurationManager.AppSettings["PrintTemplatesSubfolder"]; }
        }

        private static string InvoiceTemplatesSubfolder
        {
            get { return ConfigurationManager.AppSettings["InvoiceTemplatesSubfolder"]; }
        }

        private static string ScannedTimesheetsSubfolder
        {
            get { return ConfigurationManager.AppSettings["ScannedTimesheetsSubfolder"]; }
        }

        private static string ScannedTimesheetsArchiveSubfolder
        {
            get { return ConfigurationManager.AppSettings["ScannedTimesheetsArchiveSubfolder"]; }
        }

        private static string LocaleResourcesSubfolder
        {
            get { return ConfigurationManager.AppSettings["LocaleResourcesSubfolder"]; }
        }

        private static string ProfilePicturesSubfolder
        {
            get { return ConfigurationManager.AppSettings["ProfilePicturesSubfolder"]; }
        }

        private static string PaycheckImagesSubfolder
        {
            get { return ConfigurationManager.AppSettings["PaycheckImagesSubfolder"]; }
        }

        public static string GetPhysicalMediaLocation(MediaType type, string fileName = null)
        {
            return GetFullPath(MediaDirectoryPath, type, fileName, System.IO.Path.Combine);
        }

        public static string GetRelativeMediaUrl(MediaType type, string fileName = null)
        {
            return GetFullPath(MediaVirtualLocation, type, fileName,
                (basePath, relativePath) => VirtualPathUtility.Combine(VirtualPathUtility.AppendTrailingSlash(basePath), relativePath));
        }

        public static string GetPhysicalMediaLocationFromRelativeMediaUrl(string mediaUrl)
        {
            // Swaps the virtual root for the directory, ignoring case, then turns slashes into
            // backslashes. Example: with roots "~/media/" and "C:\Media", "~/media/att/a.pdf"
            // becomes "C:\Media\att\a.pdf".
            return mediaUrl.Replace(
                        VirtualPathUtility.RemoveTrailingSlash(MediaVirtualLocation)
                        , MediaDirectoryPath
                        , System.StringComparison.InvariantCultureIgnoreCase)
                .Replace("/", "\\");
        }

        public static string GetPhysicalMediaLocationFromAbsoluteMediaUrl(string mediaUrl)
        {
            // The '~' is dropped so the root can be found inside a full URL, for example "/media/"
            // in a URL whose path is /media/att/a.pdf. The text after it, "att/a.pdf", is
            // re-rooted as "~/media/att/a.pdf" and converted as above.
            var relativeVirtualLocation = VirtualPathUtility.AppendTrailingSlash(MediaVirtualLocation.Replace("~", string.Empty));
            var indexOfRelativeVirtualLocation = mediaUrl.IndexOf(relativeVirtualLocation);

            // Returns null when the URL does not contain the media root.
            if (indexOfRelativeVirtualLocation < 0) return null;

            var relativeMediaUrl = mediaUrl.Substring(indexOfRelativeVirtualLocation + relativeVirtualLocation.Length);
            var mediaUrlToFilePath = VirtualPathUtility.AppendTrailingSlash(MediaVirtualLocation) + relativeMediaUrl;

            return GetPhysicalMediaLocationFromRelativeMediaUrl(mediaUrlToFilePath);
        }

        public static string GetRelativeMediaUrlFromPhysicalMediaLocation(string filePath)
        {
            // The prefix check ignores case, to match the case-insensitive replace below.
            if (!filePath.StartsWith(MediaDirectoryPath, System.StringComparison.OrdinalIgnoreCase))
                throw new ConfigurationException("file " + filePath + " is not from Media folder, or Media folder is wrongly configured ("+MediaDirectoryPath+")");

            // Regex.Escape makes the directory match literally, and '$' is doubled so the virtual
            // root is not read as a substitution. Every match is replaced, then backslashes become
            // slashes.
            return Regex.Replace(filePath,
                Regex.Escape(MediaDirectoryPath),
                MediaVirtualLocation.Replace("$", "$$"),
                RegexOptions.IgnoreCase).Replace("\\", "/");
        }

        private static string GetSubDirectory(MediaType type)
        {
            switch (type)
            {
                case MediaType.Attachments: return AttachmentsSubfolder;
                case MediaType.PrintTemplates: return PrintTemplatesSubfolder;
                case MediaType.InvoiceTemplates: return InvoiceTemplatesSubfolder;
                case MediaType.ScannedTimesheets: return ScannedTimesheetsSubfolder;
                case MediaType.ScannedTimesheetsArchive: return ScannedTimesheetsArchiveSubfolder;
                case MediaType.LocaleResources: return LocaleResourcesSubfolder;
                case MediaType.ProfilePictures: return ProfilePicturesSubfolder;
                case MediaType.PaycheckImages: return PaycheckImagesSubfolder;
                // A type with no entry gets no subfolder, so its paths go straight from the root
                // to the file.
                default: return null;
            }
        }

        private static string GetFullPath(
            string basePath
            , MediaType type
            , string fileName
            , System.Func<string, string, string> combineMethod)
        {
            var result = basePath;
            var subfolder = GetSubDirectory(type);

            // An empty or missing subfolder or file name is skipped, so a null fileName yields the
            // folder itself.
            if (!string.IsNullOrEmpty(subfolder)) result = combineMethod(result, subfolder);

            if (!string.IsNullOrEmpty(fileName)) result = combineMethod(result, fileName);

            return result;
        }
    }
}
