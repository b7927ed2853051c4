// Stand-in for Telerik's RadMenu: LoadContentFile reads a menu file of this console's own plain
// format, <Menu><Item Text="..." NavigateUrl="..."><Item .../></Item></Menu>, and the menu renders
// it as nested lists of links. The file's path is kept in ViewState, so the items stay across postbacks.
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace Telerik.Web.UI
{
    public class RadMenu : WebControl
    {
        public void LoadContentFile(string path)
        {
            ViewState["ContentFile"] = path;
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "RadMenu");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string path = (string)ViewState["ContentFile"];
            if (path == null)
            {
                return;
            }
            XmlDocument menu = new XmlDocument();
            menu.XmlResolver = null;
            menu.Load(Page.MapPath(path));
            RenderItems(writer, menu.DocumentElement);
        }

        private void RenderItems(HtmlTextWriter writer, XmlElement parent)
        {
            XmlNodeList items = parent.SelectNodes("Item");
            if (items.Count == 0)
            {
                return;
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (XmlElement item in items)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                string url = item.GetAttribute("NavigateUrl");
                if (url != "")
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl(url));
                }
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(item.GetAttribute("Text"));
                writer.RenderEndTag();
                RenderItems(writer, item);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
