/*
 * Tests web helpers: HTML form fields built as strings with their values encoded, a drop-down item
 * whose value is base64 JSON, a JSON serializer that cleans markup from strings as it reads them,
 * and mapping of media files between physical paths and site-relative URLs. The media helpers read
 * appSettings, so each call runs in a throwaway application domain with a generated config file.
 * The input and the result pass through that domain's data slots.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solsarix.Utils;
using solsarix.Utils.AntiXss;
using Xunit;

namespace solsarix.Tests.Utils
{
	/// <summary>
	/// Covers a string, an array, a List and an IList member, so each collection shape passes
	/// through the cleaning serializer.
	/// </summary>
	public class UtilsForm
	{
		public string Name { get; set; }
		public string[] Tags { get; set; }
		public List<string> Notes { get; set; }
		public IList<string> Empty { get; set; }
	}

	public class WebTests
	{
		[Fact]
		public void FieldsRenderEncoded()
		{
			var attrs = new Dictionary<string, object> { { "class", "wide" } };

			// The value's quote and < are entity-encoded, and the extra attributes from the
			// dictionary follow the standard ones.
			Assert.Equal("<span><input type=\"text\" name=\"q\" id=\"q\" value=\"a&quot;&lt;b\" class=\"wide\" /></span>", HtmlFieldHelper.TextBox("q", "a\"<b", attrs));
			Assert.Equal("<span><textarea name=\"t\" id=\"t\" >&lt;i&gt;</textarea></span>", HtmlFieldHelper.TextArea("t", "<i>"));
			Assert.Equal("<span><input type=\"checkbox\" name=\"c\" id=\"c\" value=\"true\" checked=\"checked\"  /></span>", HtmlFieldHelper.CheckBox("c", true));
			// The list opens with a blank option labelled by a space. A disabled item gets no
			// value, the select2-disabled class and encoded text.
			Assert.Equal("<span><select name=\"s\" id=\"s\" ><option label=' '></option>\n<option  value =\"1\" selected=\"selected\">One</option>\n<option  disabled class=\"select2-disabled\">A&amp;B</option></select></span>",
				HtmlFieldHelper.DropDownList("s", new[] { new DropDownListItem { Value = "1", Text = "One", Selected = true }, new DropDownListItem { Text = "A&B", Disabled = true } }));
		}

		[Fact]
		public void DropDownItemValueIsItsJsonAtCreation()
		{
			var item = new Base64DropDownItem("7", "Req", description: "d");
			// The value is base64 of UTF-8 JSON, so the test decodes it to read the fields.
			var json = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(item.value)));

			Assert.Equal("Req", (string)json["selectedtext"]);
			Assert.Equal(120, (int)json["abouttype"]);
			Assert.Null((string)json["requesttext"]);
			Assert.Null((string)json["description"]);
		}

		[Fact]
		public void JsonIsCleanedWhileRead()
		{
			var json = "{\"Name\":\"<b>Ann</b><script>steal()</script>\",\"Tags\":[\"<i>a</i>\"],\"Notes\":[\"<u>n</u> & m\"],\"Empty\":[]}";

			// TextBox mode removes tags and drops script contents entirely, keeping only the plain
			// text. The second argument is removeStyling.
			var form = JsonConvert.DeserializeObject<UtilsForm>(json, new AntiXssSerializer(FixXssMode.TextBox, true));

			Assert.Equal("Ann", form.Name);
			Assert.Equal(new[] { "a" }, form.Tags);
			// A bare ampersand comes back encoded.
			Assert.Equal(new[] { "n &amp; m" }, form.Notes);
			// An empty array is read as null rather than as an empty list.
			Assert.Null(form.Empty);
		}

		[Theory]
		[InlineData(FixXssMode.DontFix, true, "<b style=\"color:red\">x</b><script>y</script>")]
		[InlineData(FixXssMode.TextArea, false, "x")]
		[InlineData(FixXssMode.RichTextEditor, false, "<b style=\"color: rgba(255, 0, 0, 1)\">x</b>")]
		[InlineData(FixXssMode.RichTextEditor, true, "<b>x</b>")]
		public void ModeDecidesWhatMarkupStays(FixXssMode mode, bool removeStyling, string expected)
		{
			// The markup is serialised so that it arrives as a JSON string token for the
			// serializer to clean.
			var json = JsonConvert.SerializeObject("<b style=\"color:red\">x</b><script>y</script>");

			// DontFix returns the input untouched and TextArea keeps only the text. RichTextEditor
			// keeps the b tag but drops the script, rewriting the colour as rgba or, with
			// removeStyling, dropping the style.
			Assert.Equal(expected, JsonConvert.DeserializeObject<string>(json, new AntiXssSerializer(mode, removeStyling)));
		}

		[Fact]
		public void NullPassesThrough()
		{
			Assert.Null(JsonConvert.DeserializeObject<UtilsForm>("{\"Name\":null,\"Tags\":null}", new AntiXssSerializer(FixXssMode.TextBox, true)).Name);
		}

		/// <summary>
		/// Media settings come from appSettings. Under Mono, System.Web swaps the configuration
		/// system once it is used, so each call runs in a fresh domain with its own config file.
		/// </summary>
		private static string InMediaDomain(string physicalPath)
		{
			var config = Path.GetTempFileName();
			File.WriteAllText(config, "<configuration><appSettings><add key='MediaDirectoryPath' value='D:\\Media' /><add key='MediaVirtualLocation' value='~/Media' /><add key='AttachmentsSubfolder' value='Attachments' /></appSettings></configuration>");
			// The new domain shares the base directory, so it loads the same assemblies, but it
			// reads the temporary config file.
			var domain = AppDomain.CreateDomain("media", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
			try
			{
				domain.SetData("path", physicalPath);
				// DoCallBack runs the static CallMedia inside the new domain, and the string data
				// set and read here crosses the domain boundary.
				domain.DoCallBack(CallMedia);
				return (string)domain.GetData("result");
			}
			finally
			{
				// The domain is unloaded before its config file is deleted, and this happens even
				// when the call throws.
				AppDomain.Unload(domain);
				File.Delete(config);
			}
		}

		private static void CallMedia()
		{
			var path = (string)AppDomain.CurrentDomain.GetData("path");
			// A null path asks for the physical location of a.pdf among the attachments. Any other
			// path is mapped back to a URL.
			AppDomain.CurrentDomain.SetData("result", path == null
				? MediaLocationHelper.GetPhysicalMediaLocation(MediaType.Attachments, "a.pdf")
				: MediaLocationHelper.GetRelativeMediaUrlFromPhysicalMediaLocation(path));
		}

		[Fact]
		public void AttachmentPathMapsBackToUrl()
		{
			var physical = InMediaDomain(null);

			// The expected path is built from the config's MediaDirectoryPath and
			// AttachmentsSubfolder values.
			Assert.Equal(Path.Combine("D:\\Media", "Attachments", "a.pdf"), physical);
			Assert.Equal("~/Media/Attachments/a.pdf", InMediaDomain(physical));
		}

		[Theory]
		[InlineData("D:\\Media\\Attachments\\a.pdf")]
		[InlineData("d:\\media\\Attachments/a.pdf")]
		public void PhysicalPathBecomesForwardSlashUrl(string physical)
		{
			// The case of the drive and folders and the direction of the slashes do not matter.
			// The URL uses forward slashes under MediaVirtualLocation.
			Assert.Equal("~/Media/Attachments/a.pdf", InMediaDomain(physical));
		}

		[Fact]
		public void PathOutsideMediaIsRejected()
		{
			// A path outside MediaDirectoryPath cannot be mapped, so the call throws
			// ConfigurationException.
			Assert.Throws<ConfigurationException>(() => InMediaDomain("E:\\Other\\a.pdf"));
		}
	}
}
