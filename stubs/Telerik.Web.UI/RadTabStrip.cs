// Stand-in for Telerik's RadTabStrip: a row of tabs, each a postback link that selects the tab,
// switches the linked multipage to the page view of the same index, if it has one, and raises TabClick.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// A tab here has only Text. Telerik's tab also has Value, PageViewID, NavigateUrl and more,
    /// and markup that sets those fails to parse against this stub.
    /// </summary>
    public class RadTab
    {
        public string Text { get; set; }
    }

    public class RadTabCollection : Collection<RadTab>
    {
    }

    public class RadTabStripEventArgs : EventArgs
    {
        public RadTabStripEventArgs(RadTab tab)
        {
            Tab = tab;
        }

        public RadTab Tab { get; private set; }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class RadTabStrip : WebControl, IPostBackEventHandler
    {
        private readonly RadTabCollection tabs = new RadTabCollection();

        public event EventHandler<RadTabStripEventArgs> TabClick;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RadTabCollection Tabs
        {
            get { return tabs; }
        }

        public string MultiPageID { get; set; }

        public int SelectedIndex
        {
            get { return (int)(ViewState["SelectedIndex"] ?? 0); }
            set { ViewState["SelectedIndex"] = value; }
        }

        public RadTab FindTabByText(string text)
        {
            foreach (RadTab tab in tabs)
            {
                if (tab.Text == text)
                {
                    return tab;
                }
            }
            return null;
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index = int.Parse(eventArgument);
            SelectedIndex = index;
            RadMultiPage multiPage = string.IsNullOrEmpty(MultiPageID) ? null : NamingContainer.FindControl(MultiPageID) as RadMultiPage;
            if (multiPage != null && index < multiPage.PageViews.Count)
            {
                multiPage.SelectedIndex = index;
            }
            if (TabClick != null)
            {
                TabClick(this, new RadTabStripEventArgs(tabs[index]));
            }
        }

        /// <summary>Tabs are made from the markup on every request; the text the code gives a tab is kept in view state.</summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string[] texts = (string[])ViewState["TabTexts"];
            for (int i = 0; texts != null && i < texts.Length; i++)
            {
                tabs[i].Text = texts[i];
            }
        }

        protected override object SaveViewState()
        {
            ViewState["TabTexts"] = tabs.Select(tab => tab.Text).ToArray();
            return base.SaveViewState();
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Ul; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtsUL");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < tabs.Count; i++)
            {
                string arg = i.ToString();
                writer.AddAttribute(HtmlTextWriterAttribute.Class, i == SelectedIndex ? "rtsLI rtsSelected" : "rtsLI");
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, arg, true));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(tabs[i].Text);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }
    }
}
