/*
 * Kinds of stored media; None is zero and the default.
 */
namespace solsarix.Utils
{
	public enum MediaType
	{
		None,

		Attachments,

		PrintTemplates,

		InvoiceTemplates,

		ScannedTimesheets,

		ScannedTimesheetsArchive,

		LocaleResources,

		ProfilePictures,

		PaycheckImages
	}
}
