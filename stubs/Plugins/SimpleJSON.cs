// Stand-in for the SimpleJSON plugin: parses and writes JSON as the game's scripts use it.
//
// The node tree: JSONNode is the base; JSONClass is an object (keys kept in insertion order),
// JSONArray a list, JSONData a leaf (string, number, bool or JSON null). Reading a missing key
// or an index past the end gives an empty "lazy" node that compares equal to null and, when
// written into (a key, an index, Add, Value or AsInt), creates itself inside its parent.
//
// The parser is lenient the way the game's hand-written default strings need it to be:
// - a closing bracket of either kind closes the innermost open container, extra closers are ignored;
// - a value, key or container that follows a finished value without a comma starts the next element;
// - strings may use double or single quotes; bare words are values (numbers, true/false/null, or text);
// - quoted and bare pieces written right next to each other (no space, no separator) join into one value;
// - a key with a missing ':' before its value, a doubled ':' ("a":"b":"c" keeps a="b" and b="c"),
//   trailing commas and unclosed containers are all accepted.
// Proper JSON parses exactly. ToString() writes compact, valid JSON that parses back to the same values.

using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	internal enum JSONDataKind
	{
		String,
		Number,
		Bool,
		Null
	}

	public class JSONNode
	{
		// ---- structure ----

		public virtual JSONNode this[int index]
		{
			get { return new JSONLazy(this, index); }
			set { }
		}

		public virtual JSONNode this[string key]
		{
			get { return new JSONLazy(this, key); }
			set { }
		}

		public virtual string Value
		{
			get { return ""; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual void Add(string key, JSONNode item)
		{
		}

		public virtual void Add(JSONNode item)
		{
			Add(null, item);
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		// ---- typed access ----

		public virtual int AsInt
		{
			get
			{
				double d = ToNumber(Value);
				if (double.IsNaN(d))
					return 0;
				if (d >= int.MaxValue)
					return int.MaxValue;
				if (d <= int.MinValue)
					return int.MinValue;
				return (int)d;
			}
			set { SetLiteral(value.ToString(CultureInfo.InvariantCulture), JSONDataKind.Number); }
		}

		public virtual float AsFloat
		{
			get { return (float)ToNumber(Value); }
		}

		// Used by the AsInt setter: a leaf takes the text and kind, a lazy node becomes a leaf.
		internal virtual void SetLiteral(string text, JSONDataKind kind)
		{
			Value = text;
		}

		// True for C# null, a lazy node not yet created, and a JSON null value.
		internal virtual bool IsNullLike
		{
			get { return false; }
		}

		// The node that actually holds the data (a created lazy node answers with what it created).
		internal virtual JSONNode Resolved
		{
			get { return this; }
		}

		// ---- writing ----

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			WriteTo(sb);
			return sb.ToString();
		}

		// Writes compact JSON.
		internal virtual void WriteTo(StringBuilder sb)
		{
		}

		// ---- parsing ----

		public static JSONNode Parse(string text)
		{
			return new JSONParser(text).Run();
		}

		// ---- conversions and comparison ----

		public static implicit operator JSONNode(string s)
		{
			if (s == null)
				return null;
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode node)
		{
			if (node is null)
				return null;
			return node.Value;
		}

		// C# null, a lazy node not yet created and a JSON null all equal null; otherwise a node equals only itself.
		public static bool operator ==(JSONNode a, object b)
		{
			if (b is null)
				return a is null || a.IsNullLike;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// ---- helpers ----

		// The number a text stands for: JSON or C# number syntax, true/false as 1/0, anything else 0.
		internal static double ToNumber(string text)
		{
			if (string.IsNullOrEmpty(text))
				return 0;
			text = text.Trim();
			double d;
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return d;
			bool b;
			if (bool.TryParse(text, out b))
				return b ? 1 : 0;
			return 0;
		}

		// What a container stores for an assigned node: never C# null nor a lazy placeholder.
		internal static JSONNode Storable(JSONNode item)
		{
			if (item is null)
				return JSONData.NewNull();
			JSONNode real = item.Resolved;
			if (real is JSONLazy)
				return JSONData.NewNull();
			return real;
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			if (s != null)
			{
				foreach (char c in s)
				{
					switch (c)
					{
						case '"': sb.Append("\\\""); break;
						case '\\': sb.Append("\\\\"); break;
						case '\n': sb.Append("\\n"); break;
						case '\r': sb.Append("\\r"); break;
						case '\t': sb.Append("\\t"); break;
						case '\b': sb.Append("\\b"); break;
						case '\f': sb.Append("\\f"); break;
						default:
							if (c < ' ')
								sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
							else
								sb.Append(c);
							break;
					}
				}
			}
			sb.Append('"');
		}
	}

	// An object: keys in the order they were added.
	public class JSONClass : JSONNode
	{
		private readonly List<string> m_Keys = new List<string>();
		private readonly Dictionary<string, JSONNode> m_Items = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				if (key != null && m_Items.TryGetValue(key, out node))
					return node;
				return new JSONLazy(this, key);
			}
			set { Add(key, value); }
		}

		public override JSONNode this[int index]
		{
			get
			{
				if (index >= 0 && index < m_Keys.Count)
					return m_Items[m_Keys[index]];
				return new JSONLazy(this, index);
			}
			set
			{
				if (index >= 0 && index < m_Keys.Count)
					m_Items[m_Keys[index]] = Storable(value);
				else
					Add(null, value);
			}
		}

		public override int Count
		{
			get { return m_Keys.Count; }
		}

		// A null key gets a fresh one that is not in use.
		public override void Add(string key, JSONNode item)
		{
			item = Storable(item);
			if (key == null)
			{
				int n = m_Keys.Count;
				while (m_Items.ContainsKey(n.ToString(CultureInfo.InvariantCulture)))
					n++;
				key = n.ToString(CultureInfo.InvariantCulture);
			}
			if (!m_Items.ContainsKey(key))
				m_Keys.Add(key);
			m_Items[key] = item;
		}

		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				List<JSONNode> snapshot = new List<JSONNode>();
				foreach (string key in m_Keys)
					snapshot.Add(m_Items[key]);
				return snapshot;
			}
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < m_Keys.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				WriteString(sb, m_Keys[i]);
				sb.Append(':');
				m_Items[m_Keys[i]].WriteTo(sb);
			}
			sb.Append('}');
		}
	}

	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get
			{
				if (index >= 0 && index < m_List.Count)
					return m_List[index];
				return new JSONLazy(this, index);
			}
			set
			{
				if (index >= 0 && index < m_List.Count)
					m_List[index] = Storable(value);
				else
					m_List.Add(Storable(value));
			}
		}

		// An array has no keys: reading one gives a lazy node (as for any node), writing one appends.
		public override JSONNode this[string key]
		{
			set { m_List.Add(Storable(value)); }
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		public override void Add(string key, JSONNode item)
		{
			m_List.Add(Storable(item));
		}

		public override IEnumerable<JSONNode> Childs
		{
			get { return new List<JSONNode>(m_List); }
		}

		internal override void WriteTo(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				m_List[i].WriteTo(sb);
			}
			sb.Append(']');
		}
	}

	// A leaf. Its Value is the text it was given (a number keeps the text it was written with).
	public class JSONData : JSONNode
	{
		private string m_Data;
		private JSONDataKind m_Kind;

		public JSONData(string value)
		{
			Value = value;
		}

		internal JSONData(string text, JSONDataKind kind)
		{
			SetLiteral(text, kind);
		}

		internal static JSONData NewNull()
		{
			return new JSONData("", JSONDataKind.Null);
		}

		public override string Value
		{
			get { return m_Data; }
			set
			{
				m_Data = value ?? "";
				m_Kind = value == null ? JSONDataKind.Null : JSONDataKind.String;
			}
		}

		internal override void SetLiteral(string text, JSONDataKind kind)
		{
			m_Data = text;
			m_Kind = kind;
		}

		internal override bool IsNullLike
		{
			get { return m_Kind == JSONDataKind.Null; }
		}

		internal override void WriteTo(StringBuilder sb)
		{
			switch (m_Kind)
			{
				case JSONDataKind.Number:
				case JSONDataKind.Bool:
					sb.Append(m_Data);
					break;
				case JSONDataKind.Null:
					sb.Append("null");
					break;
				default:
					WriteString(sb, m_Data);
					break;
			}
		}
	}

	// What reading a missing key or index gives: empty, equal to null, and created inside its
	// parent (by key or index) as soon as something is written into it. Once created it passes
	// everything on to the node it created.
	internal sealed class JSONLazy : JSONNode
	{
		private readonly JSONNode m_Parent;
		private readonly string m_Key;
		private readonly int m_Index;
		private readonly bool m_ByIndex;
		private JSONNode m_Real;

		internal JSONLazy(JSONNode parent, string key)
		{
			m_Parent = parent;
			m_Key = key;
		}

		internal JSONLazy(JSONNode parent, int index)
		{
			m_Parent = parent;
			m_Index = index;
			m_ByIndex = true;
		}

		private JSONNode Create(JSONNode node)
		{
			if (m_Real is null)
			{
				m_Real = node;
				if (!(m_Parent is null))
				{
					if (m_ByIndex)
						m_Parent[m_Index] = node;
					else
						m_Parent[m_Key] = node;
				}
			}
			return m_Real;
		}

		internal override JSONNode Resolved
		{
			get { return m_Real is null ? this : m_Real.Resolved; }
		}

		internal override bool IsNullLike
		{
			get { return m_Real is null || m_Real.IsNullLike; }
		}

		public override JSONNode this[int index]
		{
			get { return m_Real is null ? new JSONLazy(this, index) : m_Real[index]; }
			set { Create(new JSONArray())[index] = value; }
		}

		public override JSONNode this[string key]
		{
			get { return m_Real is null ? new JSONLazy(this, key) : m_Real[key]; }
			set { Create(new JSONClass())[key] = value; }
		}

		public override string Value
		{
			get { return m_Real is null ? "" : m_Real.Value; }
			set
			{
				if (m_Real is null)
					Create(new JSONData(value));
				else
					m_Real.Value = value;
			}
		}

		internal override void SetLiteral(string text, JSONDataKind kind)
		{
			if (m_Real is null)
				Create(new JSONData(text, kind));
			else
				m_Real.SetLiteral(text, kind);
		}

		public override int Count
		{
			get { return m_Real is null ? 0 : m_Real.Count; }
		}

		public override void Add(string key, JSONNode item)
		{
			if (m_Real is null)
				Create(key == null ? (JSONNode)new JSONArray() : new JSONClass());
			m_Real.Add(key, item);
		}

		public override IEnumerable<JSONNode> Childs
		{
			get { return m_Real is null ? new List<JSONNode>() : m_Real.Childs; }
		}

		public override string ToString()
		{
			return m_Real is null ? "" : m_Real.ToString();
		}

		internal override void WriteTo(StringBuilder sb)
		{
			if (m_Real is null)
				sb.Append("null");
			else
				m_Real.WriteTo(sb);
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return JSONNode.Parse(text);
		}
	}

	// A stack-based, forgiving tokenizer (see the notes at the top of the file).
	internal sealed class JSONParser
	{
		private sealed class Token
		{
			public string Text;
			public bool Quoted;
		}

		private sealed class Frame
		{
			public JSONNode Node;
			public string Key;
			public bool HasKey;
			public Token Value;
		}

		private readonly string m_Text;
		private readonly List<Frame> m_Stack = new List<Frame>();
		private readonly StringBuilder m_Token = new StringBuilder();
		private bool m_TokenOpen;
		private bool m_TokenQuoted;
		private JSONNode m_Root;
		private Token m_RootToken;

		internal JSONParser(string text)
		{
			m_Text = text ?? "";
		}

		internal JSONNode Run()
		{
			string s = m_Text;
			char quote = '\0';
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (quote != '\0')
				{
					if (c == quote)
					{
						quote = '\0';
					}
					else if (c == '\\' && i + 1 < s.Length)
					{
						i++;
						char e = s[i];
						switch (e)
						{
							case 'n': m_Token.Append('\n'); break;
							case 'r': m_Token.Append('\r'); break;
							case 't': m_Token.Append('\t'); break;
							case 'b': m_Token.Append('\b'); break;
							case 'f': m_Token.Append('\f'); break;
							case 'u':
								int code;
								if (i + 4 < s.Length && int.TryParse(s.Substring(i + 1, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
								{
									m_Token.Append((char)code);
									i += 4;
								}
								else
								{
									m_Token.Append('u');
								}
								break;
							default: m_Token.Append(e); break;
						}
					}
					else
					{
						m_Token.Append(c);
					}
					continue;
				}
				switch (c)
				{
					case '"':
					case '\'':
						quote = c;
						m_TokenOpen = true;
						m_TokenQuoted = true;
						break;
					case '{':
						FlushToken();
						Open(new JSONClass());
						break;
					case '[':
						FlushToken();
						Open(new JSONArray());
						break;
					case '}':
					case ']':
						FlushToken();
						Close();
						break;
					case ':':
						FlushToken();
						Colon();
						break;
					case ',':
						FlushToken();
						Comma();
						break;
					case '\uFEFF':
						FlushToken();
						break;
					default:
						if (char.IsWhiteSpace(c))
						{
							FlushToken();
						}
						else
						{
							m_Token.Append(c);
							m_TokenOpen = true;
						}
						break;
				}
			}
			FlushToken();
			for (int i = m_Stack.Count - 1; i >= 0; i--)
				Commit(m_Stack[i]);
			m_Stack.Clear();

			if (!(m_Root is null))
				return m_Root;
			if (m_RootToken != null)
				return MakeData(m_RootToken);
			return new JSONLazy(null, 0);
		}

		private Frame Top
		{
			get { return m_Stack.Count == 0 ? null : m_Stack[m_Stack.Count - 1]; }
		}

		// Text after the root container was closed goes back into the root.
		private Frame TopOrReopenedRoot()
		{
			Frame f = Top;
			if (f == null && !(m_Root is null))
			{
				f = new Frame();
				f.Node = m_Root;
				m_Stack.Add(f);
			}
			return f;
		}

		private void FlushToken()
		{
			if (!m_TokenOpen)
				return;
			Token t = new Token();
			t.Text = m_Token.ToString();
			t.Quoted = m_TokenQuoted;
			m_Token.Length = 0;
			m_TokenOpen = false;
			m_TokenQuoted = false;

			Frame f = TopOrReopenedRoot();
			if (f == null)
			{
				if (m_RootToken == null)
					m_RootToken = t;
				return;
			}
			if (f.Value != null)
			{
				// A value right after a finished value, with no separator between them.
				if (f.Node is JSONClass && !f.HasKey)
				{
					// "key" "value": the colon is missing.
					f.Key = f.Value.Text;
					f.HasKey = true;
					f.Value = null;
				}
				else
				{
					Commit(f);
				}
			}
			f.Value = t;
		}

		private void Open(JSONNode node)
		{
			Frame f = Top;
			if (f == null)
			{
				if (m_Root is null)
				{
					m_Root = node;
					Frame rootFrame = new Frame();
					rootFrame.Node = node;
					m_Stack.Add(rootFrame);
					return;
				}
				f = TopOrReopenedRoot();
			}
			if (f.Node is JSONArray)
			{
				if (f.Value != null)
					Commit(f);
				f.Node.Add(null, node);
			}
			else
			{
				string key = null;
				if (f.Value != null)
				{
					if (f.HasKey)
					{
						Commit(f);
					}
					else
					{
						key = f.Value.Text;
						f.Value = null;
					}
				}
				else if (f.HasKey)
				{
					key = f.Key;
				}
				f.Node.Add(key, node);
				f.Key = null;
				f.HasKey = false;
			}
			Frame child = new Frame();
			child.Node = node;
			m_Stack.Add(child);
		}

		private void Close()
		{
			Frame f = Top;
			if (f == null)
				return;
			Commit(f);
			m_Stack.RemoveAt(m_Stack.Count - 1);
		}

		private void Colon()
		{
			Frame f = Top;
			if (f == null || !(f.Node is JSONClass))
				return;
			if (f.Value != null)
			{
				string key = f.Value.Text;
				if (f.HasKey)
					Commit(f); // "a":"b":"c" keeps a = "b" and makes "b" the next key
				f.Value = null;
				f.Key = key;
				f.HasKey = true;
			}
			else if (!f.HasKey)
			{
				f.Key = "";
				f.HasKey = true;
			}
		}

		private void Comma()
		{
			Frame f = Top;
			if (f != null)
				Commit(f);
		}

		// Puts the frame's pending key/value into its container.
		private void Commit(Frame f)
		{
			if (f.Node is JSONArray)
			{
				if (f.Value != null)
					f.Node.Add(null, MakeData(f.Value));
			}
			else if (f.Value != null)
			{
				if (f.HasKey)
					f.Node.Add(f.Key, MakeData(f.Value));
				else
					f.Node.Add(f.Value.Text, JSONData.NewNull());
			}
			else if (f.HasKey)
			{
				f.Node.Add(f.Key, new JSONData(""));
			}
			f.Value = null;
			f.Key = null;
			f.HasKey = false;
		}

		private static JSONNode MakeData(Token t)
		{
			if (t.Quoted)
				return new JSONData(t.Text);
			if (t.Text == "true" || t.Text == "false")
				return new JSONData(t.Text, JSONDataKind.Bool);
			if (t.Text == "null")
				return JSONData.NewNull();
			if (IsStrictNumber(t.Text))
				return new JSONData(t.Text, JSONDataKind.Number);
			return new JSONData(t.Text);
		}

		// A number exactly as JSON writes one: -?(0|[1-9][0-9]*)(.[0-9]+)?([eE][+-]?[0-9]+)?
		internal static bool IsStrictNumber(string s)
		{
			if (string.IsNullOrEmpty(s))
				return false;
			int i = 0;
			int n = s.Length;
			if (s[i] == '-')
				i++;
			if (i >= n)
				return false;
			if (s[i] == '0')
			{
				i++;
			}
			else if (s[i] >= '1' && s[i] <= '9')
			{
				while (i < n && s[i] >= '0' && s[i] <= '9')
					i++;
			}
			else
			{
				return false;
			}
			if (i < n && s[i] == '.')
			{
				i++;
				int start = i;
				while (i < n && s[i] >= '0' && s[i] <= '9')
					i++;
				if (i == start)
					return false;
			}
			if (i < n && (s[i] == 'e' || s[i] == 'E'))
			{
				i++;
				if (i < n && (s[i] == '+' || s[i] == '-'))
					i++;
				int start = i;
				while (i < n && s[i] >= '0' && s[i] <= '9')
					i++;
				if (i == start)
					return false;
			}
			return i == n;
		}
	}
}
