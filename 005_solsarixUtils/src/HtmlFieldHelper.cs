/*
 * Builds HTML form controls as strings. Each public method wraps one control in a span, uses the
 * name as both name and id, encodes the caller's values with HttpUtility, and appends extra
 * attributes through AttributesToString. DropDownListItem and Base64DropDownItem are data holders
 * for list entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace solsarix.Utils
{
    public static class HtmlFieldHelper
    {
        public static string TextBox(string name, string value, Dictionary<string, object> attrs = null)
        {
            return string.Format("<span><input type=\"text\" name=\"{0}\" id=\"{0}\" value=\"{1}\" {2} /></span>", HttpUtility.HtmlAttributeEncode(name), HttpUtility.HtmlAttributeEncode(value), AttributesToString(attrs));
        }

        public static string TextArea(string name, string value, Dictionary<string, object> attrs = null)
        {
            // The textarea content is HTML-encoded rather than attribute-encoded, because it sits
            // between tags.
            return string.Format("<span><textarea name=\"{0}\" id=\"{0}\" {1}>{2}</textarea></span>", HttpUtility.HtmlAttributeEncode(name), AttributesToString(attrs), HttpUtility.HtmlEncode(value));
        }

        public static string DropDownList(string name, IEnumerable<DropDownListItem> values, Dictionary<string, object> attrs = null)
        {
            // Every list starts with a blank option, so nothing is shown as chosen unless an item
            // has Selected set.
            var emptyItem = "<option label=' '></option>\n";
            return string.Format("<span><select name=\"{0}\" id=\"{0}\" {1}>{2}</select></span>", HttpUtility.HtmlAttributeEncode(name), AttributesToString(attrs), emptyItem + string.Join("\n", values.Select(x =>
                string.Format("<option {0}{1}{2}>{3}</option>",
                    x.Value != null ? " value =\"" + HttpUtility.HtmlAttributeEncode(x.Value) + "\"" : "",
                    x.Selected ? " selected=\"selected\"" : "",
                    x.Disabled ? " disabled class=\"select2-disabled\"" : "",
                    HttpUtility.HtmlEncode(x.Text)))));
        }

        public static string CheckBox(string name, bool isChecked, Dictionary<string, object> attrs = null)
        {
            // A checked box always posts the value "true". An unchecked box posts nothing.
            return string.Format("<span><input type=\"checkbox\" name=\"{0}\" id=\"{0}\" value=\"true\" {1} {2} /></span>", HttpUtility.HtmlAttributeEncode(name), isChecked ? "checked=\"checked\"" : "", AttributesToString(attrs));
        }

        private static string AttributesToString(Dictionary<string, object> attrs = null)
        {
            // A null dictionary yields no attributes, leaving only the template's spacing.
            if (attrs == null)
                return string.Empty;

            // Keys are written as given. Each value is turned into text with Convert.ToString and
            // attribute-encoded. Example: {maxlength: 10} gives maxlength="10".
            return string.Join(" ", attrs.Select(x => x.Key + "=\"" + HttpUtility.HtmlAttributeEncode(System.Convert.ToString(x.Value)) + "\""));
        }
    }


    public class DropDownListItem
    {
        public string Value { get; set; }
        public string Text { get; set; }
        public bool Selected { get; set; }
        public bool Disabled { get; set; }
    }

    public class Base64DropDownItem
    {
        public string id { get; set; }
        public short abouttype { get; set; }
        public string selectedtext { get; set; }
        public string requesttext { get; set; }
        public string icon { get; set; }
        public string description { get; set; }
        public bool disabled { get; set; }
        public string value { get; set; }

        public Base64DropDownItem(string id, string requestedtext, string selectedtext = null, string description = "", short aboutTypeID = 120, string icon = null, bool disabled = false)
        {
            // A null selectedtext falls back to requestedtext.
            if (selectedtext == null) selectedtext = requestedtext;

            this.id = id;
            this.abouttype = aboutTypeID;
            this.selectedtext = selectedtext;
            this.icon = icon;
            this.value = Newtonsoft.Json.JsonConvert.SerializeObject(this).ToBase64();
            this.description = description;
            this.requesttext = requestedtext;
            this.disabled = disabled;
        }
    }
}
