// The pages of the IE stand-in (see WebBrowser.cs): HTML parsed with AngleSharp, the elements and
// attributes that Mono's HtmlDocument and HtmlElement ask for, and page scripts run with Jint,
// with the few DOM calls that pages make (document.getElementById, an element's value, submit
// and click, location.href). Members that Mono's Windows Forms never reaches here throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Jint;
using Jint.Runtime;
using Mono.WebBrowser.DOM;
using IElement = Mono.WebBrowser.DOM.IElement;
using INode = Mono.WebBrowser.DOM.INode;
using NodeType = Mono.WebBrowser.DOM.NodeType;
using IDocument = Mono.WebBrowser.DOM.IDocument;
using IDocumentType = Mono.WebBrowser.DOM.IDocumentType;
using IWindow = Mono.WebBrowser.DOM.IWindow;
using INodeList = Mono.WebBrowser.DOM.INodeList;

namespace Mono.WebKit
{
	public abstract class Node : INode
	{
		protected static Exception Unused { get { return new NotSupportedException("not used by the program"); } }

		public abstract IDocument Owner { get; }
		/// <summary>
		/// Each of these throws NotSupportedException in this stub, whereas a real browser's DOM
		/// node returns its attributes, children, neighbours and type.
		/// </summary>
		public IAttributeCollection Attributes => throw Unused;
		public INodeList ChildNodes => throw Unused;
		public INode FirstChild => throw Unused;
		public INode LastChild => throw Unused;
		public string LocalName => throw Unused;
		public INode Next => throw Unused;
		public INode Parent => throw Unused;
		public INode Previous => throw Unused;
		public NodeType Type => throw Unused;
		public string Value { get => throw Unused; set => throw Unused; }
		public IntPtr AccessibleObject => throw Unused;
		/// <summary>
		/// These events, and LoadStopped on Document, are declared but never raised here, while a
		/// real browser fires them on user input and when loading stops.
		/// </summary>
		public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
		public INode InsertBefore(INode newChild, INode refChild) => throw Unused;
		public INode ReplaceChild(INode newChild, INode oldChild) => throw Unused;
		public INode RemoveChild(INode child) => throw Unused;
		public INode AppendChild(INode child) => throw Unused;
		public void FireEvent(string eventName) => throw Unused;
		public void AttachEventHandler(string eventName, EventHandler handler) => throw Unused;
		public void DetachEventHandler(string eventName, EventHandler handler) => throw Unused;
		public void AttachEventHandler(string eventName, Delegate handler) => throw Unused;
		public void DetachEventHandler(string eventName, Delegate handler) => throw Unused;
	}

	/// <summary>
	/// A loaded page. An element's Owner is the page seen from that element, so that Mono's
	/// HtmlElement.InvokeMember, which sends "eval ('submit()');" to the Owner, reaches the element.
	/// </summary>
	public class Document : Node, IDocument
	{
		internal readonly WebBrowser Browser;
		internal readonly IHtmlDocument Html;
		private readonly Engine engine;
		private readonly Element target;

		internal Document(WebBrowser browser, string url, string source)
		{
			Browser = browser;
			Url = url;
			Html = new HtmlParser().ParseDocument(source);
			engine = new Engine();
			engine.SetValue("document", new JsDocument(this));
			engine.SetValue("location", new JsLocation(this));
			// Only each script element's inline text is run; unlike a real browser, a script with
			// a src attribute is not fetched. The only DOM scripts get is document.getElementById,
			// an element's value, submit and click, and location.href.
			foreach (var script in Html.Scripts)
				Run(script.Text);
		}

		private Document(Document page, Element target)
		{
			Browser = page.Browser;
			Url = page.Url;
			Html = page.Html;
			engine = page.engine;
			this.target = target;
		}

		internal IDocument For(Element element) => new Document(this, element);

		public override IDocument Owner => null;
		public string Url { get; }
		public string Title { get => Html.Title; set => Html.Title = value; }
		public IElement DocumentElement => Element.Wrap(this, Html.DocumentElement);
		public IElement Body => Element.Wrap(this, Html.Body);
		public IElement GetElementById(string id) => Element.Wrap(this, Html.GetElementById(id));
		public IElementCollection GetElementsByTagName(string tagName) => new Elements(this, Html.GetElementsByTagName(tagName));
		public IElementCollection Forms => new Elements(this, Html.Forms);
		public IElementCollection Images => new Elements(this, Html.Images);
		public IElementCollection Links => new Elements(this, Html.Links);
		public IElementCollection Anchors => new Elements(this, Html.Anchors);

		public IElement Active => throw Unused;
		public string ActiveLinkColor { get => throw Unused; set => throw Unused; }
		public IElementCollection Applets => throw Unused;
		public string Background { get => throw Unused; set => throw Unused; }
		public string BackColor { get => throw Unused; set => throw Unused; }
		public string Charset { get => throw Unused; set => throw Unused; }
		/// <summary>
		/// Cookie throws here, while a real browser's document returns and stores its cookies.
		/// </summary>
		public string Cookie { get => throw Unused; set => throw Unused; }
		public IDocumentType DocType => throw Unused;
		public string Domain => throw Unused;
		public string ForeColor { get => throw Unused; set => throw Unused; }
		public IDOMImplementation Implementation => throw Unused;
		public string LinkColor { get => throw Unused; set => throw Unused; }
		public IStylesheetList Stylesheets => throw Unused;
		public string VisitedLinkColor { get => throw Unused; set => throw Unused; }
		public IWindow Window => throw Unused;
		public event EventHandler LoadStopped;
		public IAttribute CreateAttribute(string name) => throw Unused;
		public IElement CreateElement(string tagName) => throw Unused;
		public IElement GetElement(int x, int y) => throw Unused;
		public void Write(string text) => throw Unused;

		/// <summary>
		/// Mono's HtmlDocument.InvokeScript and HtmlElement.InvokeMember send "eval ('name(args)');",
		/// the arguments as written (strings in double quotes, not escaped; booleans as True/False).
		/// The call is run as IE runs it: the page's function, eval's code, or the element's own
		/// submit or click. The result comes back as a string, as Mono's InvokeScript gives it.
		/// </summary>
		public string InvokeScript(string script)
		{
			var call = Regex.Match(script, @"^eval \('([\w.$]+)\((.*)\)'\);$", RegexOptions.Singleline);
			if (!call.Success)
				return Run(script);
			string name = call.Groups[1].Value, args = call.Groups[2].Value;
			if (target != null && name == "submit")
				return Submit(target.Dom);
			if (target != null && name == "click")
				return ClickOn(target.Dom);
			if (name == "eval")
				return Run(args.Substring(1, args.Length - 2));
			var values = Regex.Matches(args, "\"[^\"]*\"|[^,]+").Cast<Match>().Select(m => m.Value.Trim()).Select(a =>
				a.StartsWith("\"") ? "'" + a.Substring(1, a.Length - 2).Replace("\\", "\\\\").Replace("'", "\\'") + "'"
				: a == "True" ? "true" : a == "False" ? "false" : a);
			return Run(name + "(" + string.Join(",", values) + ")");
		}

		/// <summary>Runs script on the page; errors are suppressed, as the program asks of IE.</summary>
		internal string Run(string code)
		{
			try
			{
				var value = engine.Execute(code).GetCompletionValue();
				return value.IsUndefined() || value.IsNull() ? null : TypeConverter.ToString(value);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("script error on " + Url + ": " + e.Message);
				return null;
			}
		}

		internal string Resolve(string url) => new Uri(new Uri(Url), url ?? "").AbsoluteUri;

		/// <summary>Sends the form that holds the element, with its inputs' current values.</summary>
		internal string Submit(AngleSharp.Dom.IElement element)
		{
			var form = element.Closest("form");
			var fields = new List<string>();
			foreach (var input in form.QuerySelectorAll("input, select, textarea"))
			{
				string name = input.GetAttribute("name"), type = (input.GetAttribute("type") ?? "text").ToLowerInvariant();
				if (string.IsNullOrEmpty(name) || input.HasAttribute("disabled") || new[] { "submit", "button", "image", "reset", "file" }.Contains(type)
					|| ((type == "checkbox" || type == "radio") && !input.HasAttribute("checked")))
					continue;
				string value = (input as IHtmlInputElement)?.Value ?? (input as IHtmlTextAreaElement)?.Value ?? (input as IHtmlSelectElement)?.Value ?? "";
				// Uri.EscapeDataString writes a space as %20, whereas a browser's form encoding
				// writes it as +. A clicked submit button's own name and value are also left out
				// here, while a browser sends them.
				fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value));
			}
			string data = string.Join("&", fields), action = Resolve(form.GetAttribute("action"));
			if ((form.GetAttribute("method") ?? "").ToUpperInvariant() == "POST")
				Browser.Open(action, "POST", data);
			else
				Browser.Open(action.Split('?')[0] + "?" + data, "GET", null);
			return null;
		}

		/// <summary>Runs the element's onclick; then a link around it is followed, or a submit button sends its form.</summary>
		internal string ClickOn(AngleSharp.Dom.IElement element)
		{
			string onclick = element.GetAttribute("onclick");
			if (onclick != null && Run("(function () {" + onclick + "})()") == "false")
				return null;
			var link = element.Closest("a[href]");
			if (link != null)
				Browser.Go(Resolve(link.GetAttribute("href")));
			else if ((element.GetAttribute("type") ?? "").ToLowerInvariant() == "submit" && element.Closest("form") != null)
				Submit(element);
			return null;
		}
	}

	public class Element : Node, IElement
	{
		private readonly Document page;
		internal readonly AngleSharp.Dom.IElement Dom;

		private Element(Document page, AngleSharp.Dom.IElement dom)
		{
			this.page = page;
			Dom = dom;
		}

		internal static Element Wrap(Document page, AngleSharp.Dom.IElement dom) => dom == null ? null : new Element(page, dom);

		/// <summary>IE reads className as class, and an input's value as its current value.</summary>
		private static string Name(string name) => name == "className" ? "class" : name;

		public override IDocument Owner => page.For(this);
		public IElementCollection All => new Elements(page, Dom.QuerySelectorAll("*"));
		public IElementCollection Children => new Elements(page, Dom.Children);
		public IElementCollection GetElementsByTagName(string tagName) => new Elements(page, Dom.GetElementsByTagName(tagName));
		public bool HasAttribute(string name) => Dom.HasAttribute(Name(name));
		public string GetAttribute(string name) => (name == "value" ? (Dom as IHtmlInputElement)?.Value : null) ?? Dom.GetAttribute(Name(name)) ?? "";

		public void SetAttribute(string name, string value)
		{
			if (name == "value" && Dom is IHtmlInputElement input)
				input.Value = value;
			else
				Dom.SetAttribute(Name(name), value);
		}

		public string TagName => Dom.TagName;
		public string InnerText { get => Dom.TextContent; set => Dom.TextContent = value; }
		public string InnerHTML { get => Dom.InnerHtml; set => Dom.InnerHtml = value; }
		public string OuterHTML { get => Dom.OuterHtml; set => throw Unused; }
		public bool Disabled { get => Dom.HasAttribute("disabled"); set => throw Unused; }
		public override bool Equals(object obj) => obj is Element other && other.Dom == Dom;
		public override int GetHashCode() => Dom.GetHashCode();

		public int ClientWidth => throw Unused;
		public int ClientHeight => throw Unused;
		public int ScrollHeight => throw Unused;
		public int ScrollWidth => throw Unused;
		public int ScrollLeft { get => throw Unused; set => throw Unused; }
		public int ScrollTop { get => throw Unused; set => throw Unused; }
		public int OffsetHeight => throw Unused;
		public int OffsetWidth => throw Unused;
		public int OffsetLeft => throw Unused;
		public int OffsetTop => throw Unused;
		public IElement OffsetParent => throw Unused;
		public string OuterText { get => throw Unused; set => throw Unused; }
		public string Style { get => throw Unused; set => throw Unused; }
		public int TabIndex { get => throw Unused; set => throw Unused; }
		public System.IO.Stream ContentStream => throw Unused;
		public IElement AppendChild(IElement child) => throw Unused;
		public void Blur() => throw Unused;
		public void Focus() => throw Unused;
		public void ScrollIntoView(bool alignWithTop) => throw Unused;
	}

	public class Elements : ArrayList, IElementCollection
	{
		internal Elements(Document page, IEnumerable<AngleSharp.Dom.IElement> items)
		{
			foreach (var item in items)
				Add(Element.Wrap(page, item));
		}

		IElement IElementCollection.this[int index] { get => (IElement)this[index]; set => this[index] = value; }
		INode INodeList.this[int index] { get => (INode)this[index]; set => this[index] = value; }
	}

	/// <summary>document, as page scripts see it.</summary>
	public class JsDocument
	{
		private readonly Document page;
		internal JsDocument(Document page) { this.page = page; }
		public JsElement getElementById(string id) => Html(page.Html.GetElementById(id));
		private JsElement Html(AngleSharp.Dom.IElement dom) => dom == null ? null : new JsElement(page, dom);
	}

	/// <summary>An element, as page scripts see it.</summary>
	public class JsElement
	{
		private readonly Document page;
		private readonly AngleSharp.Dom.IElement dom;
		internal JsElement(Document page, AngleSharp.Dom.IElement dom) { this.page = page; this.dom = dom; }
		public string value { get => Element.Wrap(page, dom).GetAttribute("value"); set => Element.Wrap(page, dom).SetAttribute("value", value); }
		public void submit() => page.Submit(dom);
		public void click() => page.ClickOn(dom);
	}

	/// <summary>location, as page scripts see it.</summary>
	public class JsLocation
	{
		private readonly Document page;
		internal JsLocation(Document page) { this.page = page; }
		public string href { get => page.Url; set => page.Browser.Go(page.Resolve(value)); }
	}
}
