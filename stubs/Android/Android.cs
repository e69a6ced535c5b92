// Stand-in for Mono.Android, the Android host that the app runs on: only the members that the app
// calls, and each namespace that it imports. Layouts and the string-array are read from the app's
// Resources folder; AndroidHost.cs is the phone.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android
{
    public class Resource
    {
        public class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label, Icon;
        public bool MainLauncher;
    }

    public class Application : Context { }

    public class Activity : Context
    {
        internal string Layout;
        internal List<View> Content = new List<View>();
        public Intent Intent { get; internal set; }
        public Application Application => AndroidHost.Application;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void Create() => OnCreate(null);
        public void SetContentView(int layoutResID) => Content = AndroidHost.Inflate(Layout = AndroidHost.Name("Layout", layoutResID));
        public View FindViewById(int id) => Content.Find(view => view.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public void StartActivity(Intent intent) => AndroidHost.Start(intent);
        /// <summary>
        /// Always queues the action for the host loop, even when called on the UI thread; Android
        /// runs it at once in that case.
        /// </summary>
        public void RunOnUiThread(Action action) => AndroidHost.Looper.Post(state => action(), null);
    }
}

namespace Android.Content
{
    public class Context { }

    public class Intent
    {
        internal readonly Type Target;
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        public Intent(Context packageContext, Type type) { Target = type; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName;
        public bool IsApplication;
    }
}

namespace Android.Views
{
    public class View
    {
        internal string Name;
        public int Id { get; set; }
        public event EventHandler Click;
        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        internal virtual string Shown => "";
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; } = "";
        internal override string Shown => Text;
    }

    public class EditText : TextView { }

    public class Button : TextView { }

    public class AdapterView : View
    {
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    public class ArrayAdapter
    {
        internal List<string> Items;
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
            => new ArrayAdapter { Items = AndroidHost.StringArray(AndroidHost.Name("Array", textArrayResId)) };
        /// <summary>
        /// Ignored in this stub; Android uses it as the layout of the drop-down rows.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
    }

    public class Spinner : AdapterView
    {
        int position;
        public ArrayAdapter Adapter { get; set; }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public object SelectedItem => GetItemAtPosition(position);
        public object GetItemAtPosition(int position) => Adapter.Items[position];
        /// <summary>
        /// Raises ItemSelected at once on every call, even for the position already selected;
        /// Android reports a selection later and only when it changes.
        /// </summary>
        public void SetSelection(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this.position = position));
        internal override string Shown => Adapter == null ? "" : string.Join(" | ", Adapter.Items.Select((item, i) => i == position ? "[" + item + "]" : item));
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;
        /// <summary>
        /// The duration is ignored and Show prints the text at once; Android displays it on screen
        /// for that length.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => AndroidHost.Out.WriteLine("toast: " + text);
    }
}

// The namespaces below are imported by the app but none of their types is used.
namespace Android.Content.PM { public class PackageManager { } }
namespace Android.Graphics { public class Color { } }
namespace Android.Net { public class ConnectivityManager { } }
namespace Android.Provider { public class Settings { } }
namespace Java.Net { public class URL { } }
namespace Java.Security { public class MessageDigest { } }
