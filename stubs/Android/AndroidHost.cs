// Stand-in for the phone that runs the app: loads the app assembly, starts its MainLauncher
// activity and runs the UI thread. After each command it prints the current activity and its
// views; each toast is printed as it shows. Commands, one a line:
//   type ID TEXT | click ID | select ID POSITION | back | quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class AndroidHost
    {
        internal static readonly Application Application = new Application();
        internal static Looper Looper;
        public static TextWriter Out;
        public static TextReader In;
        static Assembly app;
        static readonly List<Activity> stack = new List<Activity>();

        public static void Main(string[] args)
            => Run(Assembly.LoadFrom(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "finaltest1.dll")), Console.In, Console.Out);

        public static void Run(Assembly application, TextReader input, TextWriter output)
        {
            app = application;
            In = input;
            Out = output;
            stack.Clear();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Looper = new Looper());
            try
            {
                Start(new Intent(null, app.GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
                for (var line = ""; line != null && line != "quit"; line = In.ReadLine())
                {
                    Command(line);
                    Looper.RunUntilIdle();
                    if (stack.Count == 0)
                        return;
                    Show();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static void Command(string line)
        {
            var words = line.Split(new[] { ' ' }, 3);
            var view = words.Length > 1 ? stack.Last().Content.Find(v => v.Name == words[1]) : null;
            switch (words[0])
            {
                case "":
                    return;
                case "back":
                    // Drops the top activity without calling any further lifecycle method, unlike
                    // Android's back, which finishes the activity.
                    stack.RemoveAt(stack.Count - 1);
                    return;
                case "type" when view is TextView text:
                    text.Text = words.Length > 2 ? words[2] : "";
                    return;
                case "click" when view != null:
                    view.PerformClick();
                    return;
                case "select" when view is Spinner spinner && words.Length > 2:
                    spinner.SetSelection(int.Parse(words[2]));
                    return;
            }
            Out.WriteLine("unknown command or view: " + line);
        }

        static void Show()
        {
            var activity = stack.Last();
            Out.WriteLine("== " + activity.GetType().Name + (activity.Layout == null ? "" : " (" + activity.Layout + ")"));
            foreach (var view in activity.Content)
                Out.WriteLine("  " + view.Name + " " + view.GetType().Name + ": " + view.Shown);
        }

        // Android creates the next activity once the current handler has returned.
        internal static void Start(Intent intent) => Looper.Post(state =>
        {
            var activity = (Activity)Activator.CreateInstance(intent.Target);
            activity.Intent = intent;
            stack.Add(activity);
            // Only OnCreate runs; Android follows it with OnStart and OnResume.
            activity.Create();
        }, null);

        static Type Resource(string kind)
            => app.GetType(app.GetCustomAttribute<Runtime.ResourceDesignerAttribute>().FullName).GetNestedType(kind);

        internal static string Name(string kind, int id)
            => Resource(kind).GetFields().First(field => (int)field.GetValue(null) == id).Name;

        static string ResourceFile(string folder, string file)
            => Path.Combine(Path.GetDirectoryName(new Uri(app.CodeBase).LocalPath), "Resources", folder, file);

        internal static List<View> Inflate(string layout)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var views = new List<View>();
            foreach (var element in XDocument.Load(ResourceFile("layout", layout + ".axml")).Descendants())
            {
                var type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName);
                // Elements with no matching widget class here, such as layout containers, are
                // skipped, so the screen is a flat list; Android inflates them all.
                if (type == null)
                    continue;
                var view = (View)Activator.CreateInstance(type);
                // A widget without android:id throws here; Android accepts views that have no id.
                view.Name = ((string)element.Attribute(android + "id")).Substring("@+id/".Length);
                view.Id = (int)Resource("Id").GetField(view.Name).GetValue(null);
                if (view is TextView text)
                    text.Text = (string)element.Attribute(android + "text") ?? "";
                views.Add(view);
            }
            return views;
        }

        internal static List<string> StringArray(string name)
            => XDocument.Load(ResourceFile("values", "Strings.xml")).Root.Elements("string-array")
                .First(array => (string)array.Attribute("name") == name).Elements("item").Select(item => item.Value).ToList();
    }

    // The UI thread's queue: web service replies (AsyncOperation) and posted actions run here, and
    // the app is idle when none is queued and no operation is still under way.
    class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int pending;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref pending);
        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        public void RunUntilIdle()
        {
            while (pending > 0 || queue.Count > 0)
                if (queue.TryTake(out var action, 100))
                    action();
        }
    }
}
