/*
 * Reads a DTD file and fills the inherited schema lists with elements, attributes and content
 * models. Load resets the lookup tables and hands the main file's text to Parse. Parse walks the
 * top level of the text, steps into conditional sections and parameter entity references, and
 * passes each declaration to Declare. Declare expands entity references, records parameter
 * entities, creates elements and attributes, and stores each element's raw content spec. Load
 * builds the content models only after parsing ends, because ANY must list every declared element
 * and a model may name elements declared later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// A source read from a DTD. Element declarations become elements with their content models,
	/// attribute lists become attributes (each name is listed once, as first declared), parameter
	/// entities are expanded and external ones read from files beside the DTD. A comment that
	/// ends on the line before a declaration describes it (for an attribute list, only when it
	/// declares one attribute); the file's first other comment describes the source. Each
	/// declaration's text is kept as its definition; an element's also holds its attribute lists.
	/// </summary>
	public class DtdSource : SchemaSource
	{
		/// <summary>
		/// Limits how deeply Parse and Expand may recurse, so an entity whose value refers to
		/// itself ends in an InvalidDataException rather than endless recursion.
		/// </summary>
		private const int MaxDepth = 32;
		/// <summary>
		/// Matches "%name;" where the name has no white space, '%' or ';'; group 1 is the name, so
		/// a '%' without a closing ';' is left as it stands.
		/// </summary>
		private static readonly Regex EntityReference = new Regex(@"%([^\s%;]+);");

		/// <summary>
		/// Maps each internal parameter entity name to its replacement text.
		/// </summary>
		private Dictionary<string, string> mEntities;
		/// <summary>
		/// Maps each external parameter entity name to the full path of its file; names here and in
		/// mEntities never overlap.
		/// </summary>
		private Dictionary<string, string> mExternalEntities;
		/// <summary>
		/// Holds one SchemaElement per name, whether it was first met in an ELEMENT, an ATTLIST or
		/// a content model.
		/// </summary>
		private Dictionary<string, SchemaElement> mElementLookup;
		/// <summary>
		/// Holds each declared element's unparsed content spec until Load builds the models; a
		/// second ELEMENT with the same name is caught here.
		/// </summary>
		private Dictionary<string, string> mContentSpecs;
		/// <summary>
		/// Names of declared elements in declaration order; names that only appear in content
		/// models or attribute lists are not added.
		/// </summary>
		private List<string> mElementOrder;
		/// <summary>
		/// Holds the first attribute object created for each name, so the inherited Attributes list
		/// gets each name once.
		/// </summary>
		private Dictionary<string, SchemaAttribute> mAttributeLookup;
		/// <summary>
		/// Full path of the main DTD; KeepHeader compares against it so comments in included files
		/// never become the description.
		/// </summary>
		private string mMainPath;

		/// <summary>
		/// Gets "Dtd".
		/// </summary>
		public override string SourceType
		{
			get {return "Dtd";}
		}

		/// <summary>
		/// Reads the DTD at <see cref="SchemaSource.SchemaPath"/>.
		/// </summary>
		/// <param name="settings">The project.</param>
		/// <exception cref="DataException">The DTD or a file it includes can't be read or parsed.</exception>
		public override void Load(ISettings settings)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");

			if (SchemaPath == null)
				throw new InvalidOperationException("SchemaPath property not set.");

			// Stays "Offline" unless every step succeeds, because "Connected" is set only at the
			// end of the try block.
			Status = "Offline";

			try
			{
				mEntities = new Dictionary<string, string>();
				mExternalEntities = new Dictionary<string, string>();
				mElementLookup = new Dictionary<string, SchemaElement>();
				mAttributeLookup = new Dictionary<string, SchemaAttribute>();
				mContentSpecs = new Dictionary<string, string>();
				mElementOrder = new List<string>();
				Elements.Clear();
				Attributes.Clear();
				ComplexTypes.Clear();
				SimpleTypes.Clear();
				Namespaces.Clear();
				Description = null;

				// An absolute path makes KeepHeader's comparison reliable and gives relative
				// system identifiers an absolute directory to resolve against.
				mMainPath = Path.GetFullPath(SchemaPath);
				Parse(File.ReadAllText(mMainPath), mMainPath, 0);

				// Content models are built once every element is known, so that ANY can list them.
				List<string> declared = new List<string>(mElementOrder);
				// The sorted copy feeds ANY models; mElementOrder itself keeps declaration order
				// for the loop below.
				declared.Sort(StringComparer.Ordinal);
				// Every name in mElementOrder has a spec, since Declare adds to both together.
				foreach (string name in mElementOrder)
					LoadContentModel(mElementLookup[name], mContentSpecs[name], declared);

				Elements.Sort();
				Attributes.Sort();
				Status = "Connected";
			}

			catch (Exception e)
			{
				// Any failure, including those from File or Path calls, surfaces as a
				// DataException carrying only the message.
				throw new DataException(e.Message);
			}

			finally
			{
				// The lookup tables are needed only while loading, so they are released on success
				// and on failure.
				mEntities = null;
				mExternalEntities = null;
				mElementLookup = null;
				mAttributeLookup = null;
				mContentSpecs = null;
			}
		}

		/// <summary>
		/// Returns none: the external files a DTD pulls in through parameter entities are parts of
		/// it, read and documented with it, and most of them can't be read without its entities.
		/// </summary>
		public override List<Source> GetDependencies()
		{
			return new List<Source>();
		}

		/// <summary>
		/// A comment is held as pending until the next token decides it: the following declaration
		/// may take it as its description, otherwise it is offered as the header. commentEnd marks
		/// where the pending comment ended.
		/// </summary>
		private void Parse(string text, string file, int depth)
		{
			if (depth > MaxDepth)
				throw new InvalidDataException("Parameter entities nest too deeply in " + file + ".");

			string comment = null;
			int commentEnd = 0;
			int i = 0;

			while (i < text.Length)
			{
				if (char.IsWhiteSpace(text[i]))
				{
					i++;
					continue;
				}

				if (string.CompareOrdinal(text, i, "<!--", 0, 4) == 0)
				{
					// The comment being replaced did not describe a declaration, so it is offered
					// as the header first.
					int end = IndexOf(text, "-->", i + 4, file);
					KeepHeader(comment, file);
					comment = CleanComment(text.Substring(i + 4, end - i - 4));
					commentEnd = i = end + 3;
				}

				else if (string.CompareOrdinal(text, i, "<?", 0, 2) == 0)
					i = IndexOf(text, "?>", i + 2, file) + 2;

				else if (string.CompareOrdinal(text, i, "<![", 0, 3) == 0)
					i = ParseConditional(text, i, file, depth);

				else if (text[i] == '%')
				{
					// A top-level "%name;" pulls in the entity's text, which is then parsed as
					// declarations.
					int end = IndexOf(text, ";", i, file);
					IncludeEntity(text.Substring(i + 1, end - i - 1), file, depth);
					i = end + 1;
				}

				else if (string.CompareOrdinal(text, i, "<!", 0, 2) == 0)
				{
					// The end is the first '>' outside quotes, so a '>' inside an entity value
					// does not end the declaration.
					int end = FindDeclarationEnd(text, i, file);
					string between = text.Substring(commentEnd, i - commentEnd);
					// The comment describes the declaration when at most one newline lies between
					// them. For "-->\n<!ELEMENT" both index calls return the same position; with a
					// blank line they differ. With no newline both return -1, which also counts.
					bool describes = (comment != null) && (between.IndexOf('\n') == between.LastIndexOf('\n'));

					if (!describes)
						KeepHeader(comment, file);

					Declare(text.Substring(i, end + 1 - i), describes ? comment : null, file);
					// A comment describes only one declaration.
					comment = null;
					i = end + 1;
				}

				else
					throw new InvalidDataException(string.Format("Unexpected text '{0}' in {1}.", Excerpt(text, i), file));
			}

			// A comment left pending at the end can still become the header.
			KeepHeader(comment, file);
		}

		/// <summary>
		/// Only the first comment offered from the main file is kept; later ones find Description
		/// already set.
		/// </summary>
		private void KeepHeader(string comment, string file)
		{
			if ((comment != null) && (Description == null) && (file == mMainPath))
				Description = comment;
		}

		private int ParseConditional(string text, int start, string file, int depth)
		{
			int open = IndexOf(text, "[", start + 3, file);
			// The keyword is expanded because it is often given through an entity, as in
			// "<![%draft;[" where draft holds "INCLUDE".
			string keyword = Expand(text.Substring(start + 3, open - start - 3), file, 0).Trim();

			// Find the matching "]]>", counting nested sections.
			int nesting = 1;
			int i = open + 1;
			// For "<![INCLUDE[ a <![IGNORE[ b ]]> c ]]>", the inner "<![" comes before the first
			// "]]>", so nesting rises to 2 and two closings are needed. The loop ends with i just
			// past the matching "]]>".
			while (nesting > 0)
			{
				int next = text.IndexOf("<![", i, StringComparison.Ordinal);
				int close = IndexOf(text, "]]>", i, file);

				if ((next >= 0) && (next < close))
				{
					nesting++;
					i = next + 3;
				}

				else
				{
					nesting--;
					i = close + 3;
				}
			}

			// The body lies between the opening '[' and that "]]>". An IGNORE section is skipped
			// whole, nested sections included.
			if (keyword == "INCLUDE")
				Parse(text.Substring(open + 1, i - 3 - open - 1), file, depth + 1);

			else if (keyword != "IGNORE")
				throw new InvalidDataException(string.Format("Unknown conditional section '{0}' in {1}.", keyword, file));

			return i;
		}

		/// <summary>
		/// An internal entity is parsed as text of the current file. An external one is parsed
		/// under its own path, so its relative references resolve from its directory and its
		/// comments cannot become the header.
		/// </summary>
		private void IncludeEntity(string name, string file, int depth)
		{
			string value;

			if (mEntities.TryGetValue(name, out value))
				Parse(value, file, depth + 1);

			else if (mExternalEntities.TryGetValue(name, out value))
				Parse(File.ReadAllText(value), value, depth + 1);

			else
				throw new InvalidDataException(string.Format("The parameter entity '{0}' is not declared before its use in {1}.", name, file));
		}

		/// <summary>
		/// Replaces parameter entity references until none is left.
		/// </summary>
		private string Expand(string text, string file, int depth)
		{
			// Each replacement text is expanded before it is substituted, with depth growing by
			// one per level.
			if (depth > MaxDepth)
				throw new InvalidDataException("Parameter entities nest too deeply in " + file + ".");

			if (text.IndexOf('%') < 0)
				return text;

			return EntityReference.Replace(text, delegate(Match m)
			{
				string name = m.Groups[1].Value;
				string value;

				if (mEntities.TryGetValue(name, out value))
					return Expand(value, file, depth + 1);

				if (mExternalEntities.TryGetValue(name, out value))
					return Expand(File.ReadAllText(value), value, depth + 1);

				throw new InvalidDataException(string.Format("The parameter entity '{0}' is not declared before its use in {1}.", name, file));
			});
		}

		private void Declare(string declaration, string description, string file)
		{
			// The text between "<!" and ">" is expanded first, so names, content specs and
			// attribute lists given through entities are scanned in their final form.
			Scanner s = new Scanner(Expand(declaration.Substring(2, declaration.Length - 3), file, 0));
			string keyword = s.ReadName();

			if (keyword == "ENTITY")
			{
				// General entities, which have no '%', are ignored.
				if (s.Peek() != '%')
					return;

				s.Next();
				string name = s.ReadName();

				// The first declaration of an entity wins; later ones are dropped.
				if (mEntities.ContainsKey(name) || mExternalEntities.ContainsKey(name))
					return;

				// A quoted literal means an internal entity. Otherwise PUBLIC is followed by a
				// public identifier and then a system literal, and SYSTEM by a system literal
				// alone.
				string word = (s.Peek() == '"' || s.Peek() == '\'') ? null : s.ReadName();
				if (word == null)
					mEntities.Add(name, s.ReadQuoted());

				else
				{
					if (word == "PUBLIC")
						s.ReadQuoted();
					else if (word != "SYSTEM")
						throw new InvalidDataException("Malformed entity declaration in " + file + ": " + declaration);

					string system = s.ReadQuoted();
					// System identifiers containing "://" are not recorded, so a later reference
					// to that entity fails as undeclared. Other identifiers resolve against the
					// declaring file's directory.
					if (system.IndexOf("://", StringComparison.Ordinal) < 0)
						mExternalEntities.Add(name, Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), system)));
				}
			}

			else if (keyword == "ELEMENT")
			{
				string name = s.ReadName();

				if (mContentSpecs.ContainsKey(name))
					throw new InvalidDataException(string.Format("The element '{0}' is declared twice.", name));

				// An element created earlier by an ATTLIST or a reference is reused, and its text
				// is placed after the ELEMENT declaration.
				SchemaElement element = GetElement(name);
				element.Description = description;
				element.Definition = element.Definition == null ? declaration : declaration + "\n" + element.Definition;
				// Whatever follows the name is the content spec, parsed later by LoadContentModel.
				mContentSpecs.Add(name, s.Rest());
				mElementOrder.Add(name);
			}

			else if (keyword == "ATTLIST")
			{
				// An ATTLIST may come before its ELEMENT; GetElement creates the element if
				// needed.
				SchemaElement element = GetElement(s.ReadName());
				element.Definition = element.Definition == null ? declaration : element.Definition + "\n" + declaration;
				List<SchemaAttribute> declared = new List<SchemaAttribute>();

				while (!s.AtEnd)
				{
					SchemaAttribute attribute = NewAttribute(s.ReadName(), element.Name, declaration, s);
					declared.Add(attribute);

					// When an element declares a name twice, the first attribute is kept. The
					// repeat still counts in declared.
					if (element.Attributes.Exists(delegate(SchemaAttribute a) {return a.Name == attribute.Name;}))
						continue;

					element.Attributes.Add(attribute);

					// The global list holds the first attribute of each name from any element.
					if (!mAttributeLookup.ContainsKey(attribute.Name))
					{
						mAttributeLookup.Add(attribute.Name, attribute);
						Attributes.Add(attribute);
					}
				}

				// A single-attribute list is the only case where the description clearly belongs
				// to one attribute.
				if (declared.Count == 1)
					declared[0].Description = description;
			}

			else if (keyword != "NOTATION")
				throw new InvalidDataException("Unknown declaration in " + file + ": " + declaration);
		}

		/// <summary>
		/// Reads the type, an optional value list and the default from the scanner, in that order.
		/// </summary>
		private SchemaAttribute NewAttribute(string name, string elementName, string declaration, Scanner s)
		{
			SchemaAttribute attribute = new SchemaAttribute();
			SetName(name, delegate(string prefix, string local) {attribute.Prefix = prefix; attribute.LocalName = local;});
			attribute.ParentName = elementName;
			attribute.ParentType = ElementItems;
			attribute.Path = "";
			attribute.Definition = declaration;

			// A bare "(a|b)" is an enumeration; otherwise a type word comes first, and a "NOTATION
			// (x|y)" group is then read below.
			if (s.Peek() == '(')
				attribute.TypeName = "Enumeration";
			else
				attribute.TypeName = s.ReadName();

			if (s.Peek() == '(')
			{
				foreach (string value in s.ReadGroup().Split('|'))
				{
					SchemaEnumeration enumeration = new SchemaEnumeration();
					enumeration.Name = value.Trim();
					attribute.Enumerations.Add(enumeration);
				}
			}

			// The default is #REQUIRED, #IMPLIED, #FIXED followed by a quoted value, or a quoted
			// value alone.
			string preset = (s.Peek() == '#') ? s.ReadName() : null;

			if (preset == "#REQUIRED")
				attribute.Required = true;

			else if ((preset == null) || (preset == "#FIXED"))
			{
				attribute.DefaultValue = s.ReadQuoted();

				if (preset != null)
					attribute.Restrictions.Add(string.Format("The value must be {0}.", attribute.DefaultValue));
			}

			else if (preset != "#IMPLIED")
				throw new InvalidDataException(string.Format("Unknown default '{0}' of the attribute {1} of {2}.", preset, name, elementName));

			return attribute;
		}

		/// <summary>
		/// Each name maps to exactly one element, which is added to Elements when first created.
		/// </summary>
		private SchemaElement GetElement(string name)
		{
			SchemaElement element;

			if (!mElementLookup.TryGetValue(name, out element))
			{
				element = new SchemaElement();
				SetName(name, delegate(string prefix, string local) {element.Prefix = prefix; element.LocalName = local;});
				mElementLookup.Add(name, element);
				Elements.Add(element);
			}

			return element;
		}

		/// <summary>
		/// For "a:b" the prefix is "a" and the local name "b". With no colon, IndexOf returns -1,
		/// the prefix is empty and Substring(0) keeps the whole name.
		/// </summary>
		private static void SetName(string name, Action<string, string> set)
		{
			int colon = name.IndexOf(':');
			set(colon > 0 ? name.Substring(0, colon) : "", name.Substring(colon + 1));
		}

		/// <summary>
		/// The Scanner trims the spec, so EMPTY and ANY must be the whole text. Every DTD element
		/// is marked complex.
		/// </summary>
		private void LoadContentModel(SchemaElement element, string spec, List<string> declared)
		{
			Scanner s = new Scanner(spec);
			element.IsComplexType = true;

			if (s.Text == "EMPTY")
			{
				element.ContentType = SchemaContentType.Empty;
				return;
			}

			if (s.Text == "ANY")
			{
				element.ContentType = SchemaContentType.Mixed;
				// ANY becomes a mixed choice, 0 to unbounded, over every declared element.
				element.ContentModel = NewCompositor(SchemaCompositorType.Choice, 0, Int32.MaxValue);

				foreach (string name in declared)
					element.ContentModel.Particles.Add(Reference(name, 1, 1));
				return;
			}

			if (Regex.IsMatch(s.Text, @"^\(\s*#PCDATA"))
			{
				// For "(#PCDATA | b | c)*", ReadGroup yields "#PCDATA ", " b " and " c". The first
				// entry is skipped and the rest are trimmed into references to b and c.
				string[] names = s.ReadGroup().Split('|');

				if (names.Length == 1)
					element.ContentType = SchemaContentType.TextOnly;

				else
				{
					element.ContentType = SchemaContentType.Mixed;
					element.ContentModel = NewCompositor(SchemaCompositorType.Choice, 0, Int32.MaxValue);

					for (int i = 1; i < names.Length; i++)
						element.ContentModel.Particles.Add(Reference(names[i].Trim(), 1, 1));
				}
			}

			else
			{
				element.ContentType = SchemaContentType.ElementOnly;
				element.ContentModel = ParseGroup(s);
			}

			// Any text left after the model, such as a second group, is rejected.
			if (!s.AtEnd)
				throw new InvalidDataException(string.Format("Malformed content model of {0}: {1}", element.Name, spec));
		}

		/// <summary>
		/// Recursive descent over "( ... )". A group starts as a sequence of 1..1 and becomes a
		/// choice if its separator is '|'. Mixing ',' and '|' in one group throws. For "(a, (b|c)*,
		/// d?)" the result is a sequence holding a, a choice of b or c from 0 to unbounded, and an
		/// optional d.
		/// </summary>
		private SchemaCompositor ParseGroup(Scanner s)
		{
			s.Expect('(');
			SchemaCompositor compositor = NewCompositor(SchemaCompositorType.Sequence, 1, 1);
			char separator = '\0';

			while (true)
			{
				if (s.Peek() == '(')
					compositor.Particles.Add(ParseGroup(s));
				else
				{
					SchemaElement particle = Reference(s.ReadName(), 1, 1);
					SetOccurs(particle, s);
					compositor.Particles.Add(particle);
				}

				char c = s.Peek();
				if (c == ')')
					break;

				if ((c != ',' && c != '|') || (separator != '\0' && c != separator))
					throw new InvalidDataException("Malformed content model: " + s.Text);

				separator = c;
				s.Next();
			}

			// Steps past ')' so that SetOccurs sees the group's own suffix.
			s.Next();
			if (separator == '|')
				compositor.CompositorType = SchemaCompositorType.Choice;

			SetOccurs(compositor, s);
			return compositor;
		}

		/// <summary>
		/// Occurrences start at 1..1; Int32.MaxValue stands for unbounded.
		/// </summary>
		private static void SetOccurs(SchemaParticle particle, Scanner s)
		{
			switch (s.Peek())
			{
				case '?':
					particle.MinOccurs = 0;
					break;
				case '*':
					particle.MinOccurs = 0;
					particle.MaxOccurs = Int32.MaxValue;
					break;
				case '+':
					particle.MaxOccurs = Int32.MaxValue;
					break;
				default:
					return;
			}

			s.Next();
		}

		private static SchemaCompositor NewCompositor(SchemaCompositorType type, int min, int max)
		{
			SchemaCompositor compositor = new SchemaCompositor();
			compositor.CompositorType = type;
			compositor.MinOccurs = min;
			compositor.MaxOccurs = max;
			return compositor;
		}

		/// <summary>
		/// The copy carries its own occurrence without changing the declaration. Naming an
		/// undeclared element creates one through GetElement, but it gets no content model.
		/// </summary>
		private SchemaElement Reference(string name, int min, int max)
		{
			SchemaElement particle = GetElement(name).ToReference();
			particle.MinOccurs = min;
			particle.MaxOccurs = max;
			return particle;
		}

		/// <summary>
		/// Joins the comment's non-blank lines, trimmed, with single spaces.
		/// </summary>
		private static string CleanComment(string comment)
		{
			StringBuilder sb = new StringBuilder();

			foreach (string line in comment.Split('\n'))
			{
				if (line.Trim().Length > 0)
					sb.Append(sb.Length > 0 ? " " : "").Append(line.Trim());
			}

			return sb.ToString();
		}

		private static int IndexOf(string text, string value, int start, string file)
		{
			int i = text.IndexOf(value, start, StringComparison.Ordinal);
			if (i < 0)
				throw new InvalidDataException(string.Format("'{0}' is missing after '{1}' in {2}.", value, Excerpt(text, start), file));
			return i;
		}

		/// <summary>
		/// Quotes are tracked so that only a '&gt;' outside them ends the declaration.
		/// </summary>
		private static int FindDeclarationEnd(string text, int start, string file)
		{
			char quote = '\0';

			for (int i = start + 2; i < text.Length; i++)
			{
				char c = text[i];

				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
				}

				else if (c == '"' || c == '\'')
					quote = c;

				else if (c == '>')
					return i;
			}

			throw new InvalidDataException(string.Format("The declaration '{0}' in {1} is not closed.", Excerpt(text, start), file));
		}

		/// <summary>
		/// At most 40 characters, so error messages stay short near the end of the text.
		/// </summary>
		private static string Excerpt(string text, int start)
		{
			return text.Substring(start, Math.Min(40, text.Length - start));
		}

		/// <summary>
		/// Reads the tokens of one declaration; every read skips the white space after it.
		/// </summary>
		private class Scanner
		{
			/// <summary>
			/// Text is trimmed once, and Pos is the next unread character. Each read leaves Pos
			/// past trailing white space, so Peek sees the next token.
			/// </summary>
			public readonly string Text;
			public int Pos;

			public Scanner(string text)
			{
				Text = text.Trim();
			}

			public bool AtEnd
			{
				get {return Pos >= Text.Length;}
			}

			public char Peek()
			{
				// At the end, '\0' is returned, so every comparison with a real character fails
				// without an index error.
				return AtEnd ? '\0' : Text[Pos];
			}

			public string Rest()
			{
				return Text.Substring(Pos);
			}

			public void Expect(char c)
			{
				if (Peek() != c)
					throw new InvalidDataException(string.Format("'{0}' expected in: {1}", c, Text));
				Next();
			}

			public void Next()
			{
				Pos++;
				SkipSpace();
			}

			public string ReadName()
			{
				int start = Pos;
				// A name stops at white space, a quote, '>' or content-model punctuation, so "b*"
				// yields "b" and leaves '*' for SetOccurs.
				while (!AtEnd && !char.IsWhiteSpace(Text[Pos]) && "()|,?*+\"'>".IndexOf(Text[Pos]) < 0)
					Pos++;

				if (Pos == start)
					throw new InvalidDataException("A name is expected in: " + Text);

				string name = Text.Substring(start, Pos - start);
				SkipSpace();
				return name;
			}

			public string ReadQuoted()
			{
				char quote = Peek();
				if (quote != '"' && quote != '\'')
					throw new InvalidDataException("A quoted value is expected in: " + Text);

				// The value ends at the next quote of the same kind; there is no escaping.
				int end = Text.IndexOf(quote, Pos + 1);
				if (end < 0)
					throw new InvalidDataException("A quoted value is not closed in: " + Text);

				string value = Text.Substring(Pos + 1, end - Pos - 1);
				Pos = end + 1;
				SkipSpace();
				return value;
			}

			/// <summary>
			/// Reads "( ... )" with an optional "*" and returns the text between the brackets.
			/// </summary>
			public string ReadGroup()
			{
				// This takes the text up to the first ')', so it suits flat lists such as
				// enumerations and mixed content but not nested groups.
				int end = Text.IndexOf(')', Pos);
				if (Peek() != '(' || end < 0)
					throw new InvalidDataException("A bracketed list is expected in: " + Text);

				string group = Text.Substring(Pos + 1, end - Pos - 1);
				Pos = end + 1;
				if (Peek() == '*')
					Pos++;
				SkipSpace();
				return group;
			}

			private void SkipSpace()
			{
				while (!AtEnd && char.IsWhiteSpace(Text[Pos]))
					Pos++;
			}
		}
	}
}
