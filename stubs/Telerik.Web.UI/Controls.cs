// Stand-in for Telerik UI for ASP.NET AJAX (not served by NuGet): the script manager, the AJAX
// manager, the form decorator and the multipage, written from their callers in this console.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>The page's script manager: ASP.NET's own does the work.</summary>
    public class RadScriptManager : ScriptManager
    {
    }

    /// <summary>Ajaxifies nothing here: pages post back in full. Renders nothing.</summary>
    public class RadAjaxManager : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    /// <summary>Styles form elements on the client; here the master page's CSS does that. Renders nothing.</summary>
    public class RadFormDecorator : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    /// <summary>Renders all its page views; only the one chosen by SelectedIndex is shown, the others are hidden by CSS.</summary>
    public class RadMultiPage : Control
    {
        public int SelectedIndex
        {
            get { return (int)(ViewState["SelectedIndex"] ?? 0); }
            set { ViewState["SelectedIndex"] = value; }
        }

        internal List<RadPageView> PageViews
        {
            get { return Controls.OfType<RadPageView>().ToList(); }
        }
    }

    public class RadPageView : Panel
    {
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            RadMultiPage multiPage = (RadMultiPage)Parent;
            if (multiPage.PageViews.IndexOf(this) != multiPage.SelectedIndex)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            base.AddAttributesToRender(writer);
        }
    }
}
