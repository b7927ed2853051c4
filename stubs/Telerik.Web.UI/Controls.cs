// Stand-in for Telerik UI for ASP.NET AJAX (not served by NuGet): the script manager, the AJAX
// manager, the form decorator and the multipage, written from their callers in this console.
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

    /// <summary>Shows one of its page views, chosen by SelectedIndex.</summary>
    public class RadMultiPage : MultiView
    {
        public int SelectedIndex
        {
            get { return ActiveViewIndex; }
            set { ActiveViewIndex = value; }
        }
    }

    public class RadPageView : View
    {
    }
}
