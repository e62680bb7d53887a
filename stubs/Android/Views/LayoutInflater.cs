// Stand-in for Android.Views.LayoutInflater: reads the app's Resources/layout/NAME.xml and creates its views.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        protected LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public virtual View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        /// <summary>Reads Resources/layout/NAME.xml of the app, NAME being that of the Resource.Layout constant.</summary>
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = LoadLayout(resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(element, root);
                return root;
            }
            var view = CreateView(element, root);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        static XElement LoadLayout(int resource)
        {
            string name = Host.ResourceName("Layout", resource);
            string path = name == null ? null : Path.Combine(Host.ResourceDirectory, "layout", name + ".xml");
            if (path == null || !File.Exists(path))
                throw new InflateException("No layout file for resource " + (name ?? "0x" + resource.ToString("x")) + " (" + path + ")");
            return XDocument.Load(path).Root;
        }

        /// <summary>Creates the view of one element with its attributes and children, laid out for parent.</summary>
        View CreateView(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include") return Include(element, parent);
            string tag = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var view = NewView(ViewType(tag));
            Apply(view, element, parent);
            var group = view as ViewGroup;
            if (group != null) AddChildren(element, group);
            else if (element.Elements().Any(e => e.Name.LocalName != "requestFocus"))
                throw new InflateException(tag + " can't hold child views");
            return view;
        }

        void AddChildren(XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "requestFocus") { group.RequestFocus(); continue; }
                if (child.Name.LocalName == "include" && LoadLayout(LayoutOf(child)).Name.LocalName == "merge")
                {
                    AddChildren(LoadLayout(LayoutOf(child)), group);
                    continue;
                }
                group.AddView(CreateView(child, group));
            }
        }

        static int LayoutOf(XElement include)
        {
            string layout = (string)include.Attribute("layout") ?? "";
            return Host.ResourceValue("Layout", layout.Substring(layout.IndexOf('/') + 1));
        }

        /// <summary>&lt;include layout="@layout/x"/&gt;: x's root, with the include's id, visibility and size.</summary>
        View Include(XElement element, ViewGroup parent)
        {
            var layout = LoadLayout(LayoutOf(element));
            var view = CreateView(layout, parent);
            string id = Attr(element, "id");
            if (id != null) view.Id = IdOf(id);
            Apply(view, new XElement("include", element.Attributes().Where(a => a.Name.LocalName != "id" && a.Name.LocalName != "layout")), parent, false);
            return view;
        }

        // Framework views by name, the others (support, maps, the app's) by full name, in any case.
        static readonly string[] FrameworkNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        static Type ViewType(string tag)
        {
            Type type;
            lock (types)
            {
                // The app's classes are those of its current load (a new start loads it anew).
                if (types.TryGetValue(tag, out type) && (type.Assembly == typeof(View).Assembly || type.Assembly == Host.AppAssembly)) return type;
                var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name != Host.AppAssembly?.GetName().Name).Concat(new[] { Host.AppAssembly }).Where(a => a != null).Distinct()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract).ToList();
                if (tag.Contains('.'))
                    type = all.FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase))
                        // Java names of the app's views (md5 packages) match by class name.
                        ?? all.FirstOrDefault(t => t.Assembly == Host.AppAssembly && t.Name == tag.Substring(tag.LastIndexOf('.') + 1));
                else
                    type = FrameworkNamespaces.Select(ns => typeof(View).Assembly.GetType(ns + tag)).FirstOrDefault(t => t != null);
                if (type == null) throw new InflateException("Binary XML file: Error inflating class " + tag);
                types[tag] = type;
            }
            return type;
        }

        View NewView(Type type)
        {
            var ctors = type.GetConstructors();
            var withAttrs = ctors.FirstOrDefault(c => c.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(Context), typeof(IAttributeSet) }));
            if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { Context, null });
            var plain = ctors.FirstOrDefault(c => c.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(Context) }));
            if (plain != null) return (View)plain.Invoke(new object[] { Context });
            // A view with neither constructor gets its other arguments empty.
            var any = ctors.FirstOrDefault(c => c.GetParameters().Length > 0 && c.GetParameters()[0].ParameterType == typeof(Context));
            if (any == null) throw new InflateException("Binary XML file: no (Context, IAttributeSet) constructor in " + type.FullName);
            return (View)any.Invoke(any.GetParameters().Select((p, i) => i == 0 ? Context
                : p.ParameterType == typeof(string) ? "" : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
        }

        static string Attr(XElement element, string name) { return (string)element.Attribute(AndroidNs + name); }

        static int IdOf(string value)
        {
            // @+id/name, @id/name, @android:id/name
            return Host.ResourceValue("Id", value.Substring(value.IndexOf('/') + 1));
        }

        /// <summary>Sets what the element's android: attributes give the view.</summary>
        void Apply(View view, XElement element, ViewGroup parent, bool withId = true)
        {
            var res = Context.Resources;
            string v;
            if (withId && (v = Attr(element, "id")) != null) view.Id = IdOf(v);
            if ((v = Attr(element, "visibility")) != null)
                view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if ((v = Attr(element, "enabled")) != null) view.Enabled = v != "false";
            if ((v = Attr(element, "clickable")) != null) view.Clickable = v == "true";
            if ((v = Attr(element, "focusable")) != null) view.Focusable = v == "true";
            if ((v = Attr(element, "padding")) != null) { int p = (int)res.DimensionOf(v); view.SetPadding(p, p, p, p); }
            if ((v = Attr(element, "background")) != null)
            {
                if (v.StartsWith("#") || v.StartsWith("@color/") || v.StartsWith("@android:color/")) view.SetBackgroundColor(res.ColorOf(v));
                else view.SetBackgroundResource(res.ResourceIdOf(v));
            }
            var text = view as TextView;
            if (text != null)
            {
                if ((v = Attr(element, "text")) != null) text.Text = res.Text(v);
                if ((v = Attr(element, "hint")) != null) text.Hint = res.Text(v);
                if ((v = Attr(element, "gravity")) != null) text.Gravity = GravityOf(v);
            }
            var checkable = view as CompoundButton;
            if (checkable != null && (v = Attr(element, "checked")) != null) checkable.Checked = v == "true";
            var image = view as ImageView;
            if (image != null && (v = Attr(element, "src")) != null) image.SetImageResource(res.ResourceIdOf(v));
            var linear = view as LinearLayout;
            if (linear != null)
            {
                if ((v = Attr(element, "orientation")) != null) linear.Orientation = v == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                if ((v = Attr(element, "gravity")) != null) linear.SetGravity(GravityOf(v));
            }
            if ((v = Attr(element, "onClick")) != null)
            {
                string name = v;
                var target = Context;
                view.Clickable = true;
                view.Click += (s, e) => OnClickMethod(target, name).Invoke(target, new object[] { view });
            }

            // Size, weight and margins, in the params of the parent's kind.
            string w = Attr(element, "layout_width"), h = Attr(element, "layout_height");
            if (w == null && h == null && parent == null) return;
            var lp = parent != null ? parent.GenerateLayoutParams(SizeOf(res, w), SizeOf(res, h)) : new ViewGroup.MarginLayoutParams(SizeOf(res, w), SizeOf(res, h));
            if (!withId && view.LayoutParameters != null && w == null && h == null) return;
            var m = lp as ViewGroup.MarginLayoutParams;
            if (m != null)
            {
                int all = (v = Attr(element, "layout_margin")) != null ? (int)res.DimensionOf(v) : 0;
                m.SetMargins(Margin(res, element, "layout_marginLeft", all), Margin(res, element, "layout_marginTop", all),
                    Margin(res, element, "layout_marginRight", all), Margin(res, element, "layout_marginBottom", all));
            }
            var ll = lp as LinearLayout.LayoutParams;
            if (ll != null)
            {
                if ((v = Attr(element, "layout_weight")) != null) ll.Weight = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                if ((v = Attr(element, "layout_gravity")) != null) ll.Gravity = GravityOf(v);
            }
            view.LayoutParameters = lp;
        }

        /// <summary>The context's public method (View) for android:onClick: by its name or its [Export] name.</summary>
        static MethodInfo OnClickMethod(Context target, string name)
        {
            var methods = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(View));
            return methods.FirstOrDefault(m => m.GetCustomAttributes().Any(a => a.GetType().Name == "ExportAttribute" && (string)a.GetType().GetProperty("Name")?.GetValue(a) == name))
                ?? methods.FirstOrDefault(m => m.Name == name)
                ?? throw new InvalidOperationException("Could not find method " + name + "(View) in " + target.GetType().Name + " for android:onClick");
        }

        static int Margin(Android.Content.Res.Resources res, XElement element, string name, int all)
        {
            string v = Attr(element, name);
            return v != null ? (int)res.DimensionOf(v) : all;
        }

        static int SizeOf(Android.Content.Res.Resources res, string value)
        {
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            return (int)res.DimensionOf(value);
        }

        static GravityFlags GravityOf(string value)
        {
            GravityFlags g = GravityFlags.NoGravity;
            foreach (var part in value.Split('|'))
            {
                GravityFlags one;
                if (Enum.TryParse(part.Replace("_", ""), true, out one)) g |= one;
            }
            return g;
        }
    }

    public partial class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
    }
}
