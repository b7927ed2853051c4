using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FaxConsole.Tests;

/// <summary>One browser session on the console: Basic credentials, a cookie session, and
/// postbacks that send the page's form fields back.</summary>
public sealed class Browser
{
    private static readonly Uri Root = new("http://127.0.0.1:8080/");
    private readonly HttpClient http;

    public Browser(string user, string password)
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        {
            Timeout = TimeSpan.FromMinutes(3),
        };
        if (user != null)
        {
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
        }
    }

    public static Browser Admin() => new(@"CONSOLE\admin", "admin-pass");

    public static Browser Operator() => new(@"CONSOLE\operator", "operator-pass");

    public static Browser Visitor() => new(@"CONSOLE\visitor", "visitor-pass");

    public HttpStatusCode Status { get; private set; }

    public HttpResponseMessage Response { get; private set; }

    public Uri Url { get; private set; }

    public IHtmlDocument Document { get; private set; }

    /// <summary>The page's visible text, white space folded.</summary>
    public string Text => Regex.Replace(Document.Body?.TextContent ?? "", @"\s+", " ");

    public Task Get(string url) => Send(HttpMethod.Get, new Uri(Url ?? Root, url), null);

    /// <summary>Posts the form back, as a click on the button with that ID, or as __doPostBack(target, argument).</summary>
    public Task Post(IDictionary<string, string> values = null, string button = null, string target = "", string argument = "")
    {
        var form = Document.Forms[0];
        var fields = new List<KeyValuePair<string, string>>();
        foreach (var element in form.Elements)
        {
            string name = element.GetAttribute("name");
            if (name == null)
            {
                continue;
            }
            switch (element)
            {
                case IHtmlInputElement input when input.Type is "submit" or "button" or "image":
                case IHtmlInputElement { Type: "checkbox" or "radio", IsChecked: false }:
                case IHtmlButtonElement:
                    break;
                case IHtmlInputElement input:
                    fields.Add(new(name, input.Value));
                    break;
                case IHtmlSelectElement select:
                    var option = select.Options.FirstOrDefault(o => o.IsSelected) ?? select.Options.FirstOrDefault();
                    fields.Add(new(name, option?.Value ?? ""));
                    break;
                case IHtmlTextAreaElement area:
                    fields.Add(new(name, area.Value));
                    break;
            }
        }
        fields.RemoveAll(f => f.Key is "__EVENTTARGET" or "__EVENTARGUMENT");
        fields.Add(new("__EVENTTARGET", target == "" ? "" : NameOf(target)));
        fields.Add(new("__EVENTARGUMENT", argument));
        foreach (var value in values ?? new Dictionary<string, string>())
        {
            string name = NameOf(value.Key);
            fields.RemoveAll(f => f.Key == name);
            fields.Add(new(name, value.Value));
        }
        string action = form.GetAttribute("action");
        if (button != null)
        {
            fields.Add(new(NameOf(button), "x"));
            // A button with a PostBackUrl posts the form to that page, as the page's script does.
            var crossPage = Regex.Match(ById(button).GetAttribute("onclick") ?? "", @"WebForm_DoPostback\(""[^""]*"",""[^""]*"",""([^""]+)""");
            action = crossPage.Success ? crossPage.Groups[1].Value : action;
        }
        return Send(HttpMethod.Post, new Uri(Url, action), new FormUrlEncodedContent(fields));
    }

    /// <summary>Follows the postback link with that text (a tab, a grid command, a pager link).</summary>
    public Task Click(string linkText, IElement within = null)
    {
        var link = (within ?? Document.DocumentElement).QuerySelectorAll("a").First(a => a.TextContent.Trim() == linkText);
        var postBack = Regex.Match(WebUtility.HtmlDecode(link.GetAttribute("href")), @"__doPostBack\('([^']*)','([^']*)'\)");
        return postBack.Success ? Post(target: postBack.Groups[1].Value, argument: postBack.Groups[2].Value) : Get(link.GetAttribute("href"));
    }

    /// <summary>The form field whose name ends in $id (its ASP.NET control ID), or that is named so.</summary>
    public string NameOf(string id) =>
        Document.QuerySelectorAll("[name]").Select(e => e.GetAttribute("name")).FirstOrDefault(n => n == id || n.EndsWith("$" + id)) ?? id;

    public IElement ById(string id) => Document.QuerySelector($"[id$='_{id}']") ?? Document.GetElementById(id);

    /// <summary>False for an element inside a hidden page view (the multipage hides all but the selected one).</summary>
    public static bool Shown(IElement element) => element.Closest("[style*='display:none']") == null;

    private async Task Send(HttpMethod method, Uri url, HttpContent content)
    {
        for (int redirects = 0; ; redirects++)
        {
            Response = await http.SendAsync(new HttpRequestMessage(method, url) { Content = content });
            Status = Response.StatusCode;
            Url = url;
            if (Response.Headers.Location == null || redirects == 5)
            {
                break;
            }
            url = new Uri(url, Response.Headers.Location);
            method = HttpMethod.Get;
            content = null;
        }
        Document = new HtmlParser().ParseDocument(await Response.Content.ReadAsStringAsync());
    }
}
