// Stand-in for AjaxControlToolkit's RoundedCornersExtender (not served by NuGet): rounds the corners
// of its target control with CSS. Renders nothing of its own.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class RoundedCornersExtender : Control
    {
        public string TargetControlID { get; set; }

        public int Radius { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            WebControl target = NamingContainer.FindControl(TargetControlID) as WebControl;
            if (target != null)
            {
                target.Style["border-radius"] = Radius + "px";
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
