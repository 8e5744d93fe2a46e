// Stand-in for the phone: starts the account servers' stand-in, creates the app as Android does, starts its launcher
// activity and runs the main loop; prints each screen and takes commands from standard input or a file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Tabs;
using ZalvaTo.Stubs.Api;
using DroidApp = ZalvaTo.App.Droid.App;
using Res = Android.Content.Res.Resources;

namespace ZalvaTo.Stubs.AndroidHost;

public static class Host
{
    const string Help = "commands: screen | tap <id>[:n] | tap \"text\"[:n] | type <id>[:n] <text> | tab <n> | menu <id> | pick <id>[:n] <position> | finger ok|cancel | link <url> [json] | back | wait | quit";
    static readonly MainLoop Loop = new();
    static Microsoft.AspNetCore.Builder.WebApplication _api;

    public static void Main(string[] args)
    {
        Start();
        Console.WriteLine(Help);
        Console.Write(Screen());
        using var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        for (var line = input.ReadLine(); line != null && line.Trim() != "quit"; line = input.ReadLine())
        {
            if (line.Trim().Length == 0 || line.StartsWith('#')) continue;
            Console.WriteLine("> " + line);
            Console.Write(Run(line));
        }
        _api.StopAsync().Wait();
    }

    /// <summary>Starts the API stand-in and the app, then the launcher activity; a second call starts the launcher again.</summary>
    public static void Start()
    {
        if (_api == null)
        {
            _api = ApiServer.Build([]);
            _api.StartAsync().Wait();
            ActivityHost.MainLoop = Loop;
            Loop.Invoke(() => new DroidApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate());
        }
        var launcher = typeof(DroidApp).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        Loop.Invoke(() => ActivityHost.Launch(new Intent(DroidApp.Instance, launcher).SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask)));
    }

    /// <summary>Runs one command on the main loop, waits until the app is idle and returns the screen.</summary>
    public static string Run(string command)
    {
        var parts = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var seen = ActivityHost.ShownMessages.Count;
        Loop.Invoke(() =>
        {
            switch (parts[0])
            {
                case "tap": for (var v = Find<View>(command.Trim().Substring(4)); v != null && v.Enabled && !v.PerformClick(); v = v.Parent as View) { } break;
                case "type":
                    var view = Find<View>(parts[1]);
                    var edit = view as EditText ?? Views(view).OfType<EditText>().First();
                    edit.RequestFocus();
                    var typed = parts.Length > 2 ? parts[2] : "";
                    // What extends the text already in the field goes in key by key, as a keyboard adds it.
                    if (edit.Text.Length > 0 && typed.StartsWith(edit.Text)) foreach (var c in typed.Substring(edit.Text.Length)) edit.Append(c.ToString());
                    else edit.Text = typed;
                    break;
                case "tab":
                    if (Views(Root()).OfType<BottomNavigationView>().FirstOrDefault(v => v.IsShown) is { } bottom) bottom.SelectedItemId = int.Parse(parts[1]);
                    else Views(Root()).OfType<TabLayout>().First(v => v.IsShown).GetTabAt(int.Parse(parts[1])).Select();
                    break;
                case "menu": ActivityHost.SelectMenuItem(Id(parts[1])); break;
                case "pick": Find<Spinner>(parts[1]).SetSelection(int.Parse(parts[2])); break;
                case "finger": if (parts[1] == "ok") Android.Hardware.Biometrics.BiometricPrompt.Current?.Succeed(); else Android.Hardware.Biometrics.BiometricPrompt.Current?.Cancel(); break;
                case "link": Com.Selrania.Chatsdk.SELRANIA.Instance?.FollowDeepLink(parts[1], parts.Length > 2 ? parts[2] : null, ActivityHost.Current); break;
                case "back": ActivityHost.Back(); break;
                case "screen": case "wait": break;
                default: Console.WriteLine(Help); break;
            }
        });
        // The screen, then the toasts, dialogs and notices the command brought.
        return Screen() + string.Concat(ActivityHost.ShownMessages.Skip(seen).Select(m => "  [message] " + m + Environment.NewLine));
    }

    /// <summary>Runs asynchronous work on the main loop, as the app's own calls run, and waits for it.</summary>
    public static void Call(Func<Task> work)
    {
        Task task = null;
        Loop.Invoke(() => task = work());
        while (!task.IsCompleted) Loop.Invoke(() => { });
        task.GetAwaiter().GetResult();
    }

    /// <summary>The current activity, its visible views (id, type, text, state) and any open dialog.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        Loop.Invoke(() =>
        {
            text.AppendLine("== " + ActivityHost.Current?.GetType().Name);
            if (ActivityHost.Current != null) Print(text, ActivityHost.Current.Window.DecorView, 1);
            foreach (var dialog in Dialog.ShownDialogs.ToList())
            {
                text.AppendLine("-- " + dialog.GetType().Name + ": " + dialog.Describe());
                if (dialog.ContentView != null) Print(text, dialog.ContentView, 1);
            }
        });
        return text.ToString();
    }

    static void Print(StringBuilder text, View view, int depth)
    {
        if (view.Visibility != ViewStates.Visible) return;
        var name = view.Id > 0 ? Res.NameOf("id", view.Id) : null;
        var label = view switch
        {
            EditText e => $" [{e.Text}]",
            TextView t when !string.IsNullOrEmpty(t.Text) => $" \"{t.Text}\"",
            _ => ""
        };
        if (view is CompoundButton c) label += c.Checked ? " (on)" : " (off)";
        if (view is Spinner { SelectedItemPosition: >= 0 } s) label += $" <{((s.Adapter as BaseAdapter)?.GetView(s.SelectedItemPosition, null, s) as TextView)?.Text}>";
        if (view is Google.Android.Material.TextField.TextInputLayout { ErrorEnabled: true, Error.Length: > 0 } input) label += $" !{input.Error}";
        if (!view.Enabled) label += " (disabled)";
        if (view is TabLayout tabs)
            for (var i = 0; i < tabs.TabCount; i++) label += $" [tab {i}: {tabs.GetTabAt(i).Text}{(tabs.GetTabAt(i).IsSelected ? " (on)" : "")}]";
        if (view is BottomNavigationView nav)
            for (var i = 0; i < nav.Menu.Size(); i++) label += $" [tab {nav.Menu.GetItem(i).ItemId}: {nav.Menu.GetItem(i).TitleFormatted}]";
        var shown = name != null || label.Length > 0;
        if (shown) text.Append(new string(' ', depth * 2)).Append(name ?? "-").Append(' ').Append(view.GetType().Name).AppendLine(label);
        if (view is ViewGroup group)
            for (var i = 0; i < group.ChildCount; i++) Print(text, group.GetChildAt(i), shown ? depth + 1 : depth);
    }

    static View Root() => Dialog.ShownDialogs.LastOrDefault()?.ContentView ?? ActivityHost.Current?.Window.DecorView;

    /// <summary>The views a tap or text can reach: the top dialog's (with an alert's buttons) or the current activity's.</summary>
    static IEnumerable<View> Reachable() => Views(Root()).Concat((Dialog.ShownDialogs.LastOrDefault() as AlertDialog)?.Buttons ?? []);

    static int Id(string name) => (int)ActivityHost.ResourceClass.GetNestedType("Id").GetField(name).GetValue(null);

    static IEnumerable<View> Views(View view)
    {
        yield return view;
        if (view is ViewGroup group)
            for (var i = 0; i < group.ChildCount; i++)
                foreach (var child in Views(group.GetChildAt(i))) yield return child;
    }

    /// <summary>The n-th (from 1) shown view with this id name, or with this "text", in the top dialog or else the current activity.</summary>
    static T Find<T>(string idAndIndex) where T : View
    {
        var text = idAndIndex.StartsWith('"') ? idAndIndex.Substring(1, idAndIndex.LastIndexOf('"') - 1) : null;
        var parts = (text == null ? idAndIndex : idAndIndex.Substring(idAndIndex.LastIndexOf('"') + 1)).Split(':');
        var id = text == null ? Id(parts[0]) : 0;
        var matches = Reachable().Where(v => (text == null ? v.Id == id : (v as TextView)?.Text == text) && v.IsShown).OfType<T>().ToList();
        return matches.ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0) ?? throw new ArgumentException("no view " + idAndIndex);
    }

    /// <summary>The app's main thread: runs what is posted to it, one at a time, on the thread that pumps it.</summary>
    sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        /// <summary>Runs the action on the loop, then pumps until nothing has been posted for a while.</summary>
        public void Invoke(Action action)
        {
            var caller = Current;
            SetSynchronizationContext(this);
            _queue.Add(action);
            while (_queue.TryTake(out var next, 600))
            {
                try { next(); }
                catch (Exception e) { Console.WriteLine("  [error] " + e); }
            }
            SetSynchronizationContext(caller);
        }
    }
}
