// Stand-in for Telerik's RadDatePicker and RadComboBox: a date input that posts yyyy-MM-dd, and a
// list that posts back when its choice changes and raises SelectedIndexChanged.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadDatePicker : WebControl, IPostBackDataHandler
    {
        public DateTime? SelectedDate
        {
            get { return (DateTime?)ViewState["SelectedDate"]; }
            set { ViewState["SelectedDate"] = value; }
        }

        public void Clear()
        {
            SelectedDate = null;
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Input; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // A text input: ASP.NET AJAX leaves type="date" inputs out of partial postbacks.
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute("placeholder", "yyyy-MM-dd");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedDate.HasValue ? SelectedDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "");
            base.AddAttributesToRender(writer);
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            DateTime date;
            string posted = postCollection[postDataKey];
            SelectedDate = DateTime.TryParseExact(posted, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
            // Returning false here means no change event is ever raised. Telerik's picker has a
            // SelectedDateChanged event, which this stub lacks, and posted text that is not
            // yyyy-MM-dd just clears the date.
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }

    public class RadComboBoxItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    public class RadComboBoxItemCollection : Collection<RadComboBoxItem>
    {
    }

    public class RadComboBoxSelectedIndexChangedEventArgs : EventArgs
    {
        public RadComboBoxSelectedIndexChangedEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class RadComboBox : WebControl, IPostBackDataHandler
    {
        private readonly RadComboBoxItemCollection items = new RadComboBoxItemCollection();

        public event EventHandler<RadComboBoxSelectedIndexChangedEventArgs> SelectedIndexChanged;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RadComboBoxItemCollection Items
        {
            get { return items; }
        }

        public bool AutoPostBack { get; set; }

        /// <summary>
        /// This is private here, while Telerik's combo box exposes SelectedValue publicly, so
        /// callers can read the choice only from the SelectedIndexChanged arguments.
        /// </summary>
        private string SelectedValue
        {
            get { return (string)ViewState["SelectedValue"] ?? (items.Count > 0 ? items[0].Value : ""); }
            set { ViewState["SelectedValue"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Select; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (AutoPostBack)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, "", true));
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (RadComboBoxItem item in items)
            {
                Page.ClientScript.RegisterForEventValidation(UniqueID, item.Value);
                if (item.Value == SelectedValue)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            Page.ClientScript.ValidateEvent(UniqueID, posted);
            if (posted == null || posted == SelectedValue)
            {
                return false;
            }
            SelectedValue = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, new RadComboBoxSelectedIndexChangedEventArgs(SelectedValue));
            }
        }
    }
}
