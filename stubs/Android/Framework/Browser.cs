// Stand-in for the phone's browser (what a Custom Tab or a VIEW intent with a web address opens): the page's text and links.
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Widget;

namespace Android.App
{
    /// <summary>Shows the page's text, each link as a button that loads its target; back returns to the app, which resumes.</summary>
    public class BrowserActivity : Activity
    {
        static readonly HttpClient Http = new HttpClient();
        LinearLayout _page;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(_page = new LinearLayout(this) { Orientation = Orientation.Vertical });
            Load(new Uri(Intent.Data.ToString()));
        }

        void Load(Uri url)
        {
            var html = Http.GetStringAsync(url).Result;
            _page.RemoveAllViews();
            Title = url.ToString();
            var body = Regex.Match(html, "<body>(.*)</body>", RegexOptions.Singleline).Groups[1].Value;
            foreach (Match m in Regex.Matches(body, "<a [^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>|<[^>]+>|[^<]+"))
            {
                var text = WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[2].Value : m.Value.StartsWith("<") ? "" : m.Value).Trim();
                if (text.Length == 0) continue;
                if (!m.Groups[1].Success) { _page.AddView(new TextView(this) { Text = text }); continue; }
                var target = new Uri(url, WebUtility.HtmlDecode(m.Groups[1].Value));
                var link = new Button(this) { Text = text };
                link.Click += (s, e) => Load(target);
                _page.AddView(link);
            }
        }
    }
}
