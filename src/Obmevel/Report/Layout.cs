/*
 * Lays out a markup document as Letter pages and writes them as a PDF. Render runs the layout pass
 * once, or twice when there is a contents element, because topic page numbers are only known from
 * the anchors of an earlier pass; only the last pass is written. Within a pass each block becomes
 * pieces (words, spaces, breaks, pictures), Wrap breaks them into lines, and Place or Draw appends
 * PDF operators to the current page while moving _y down and starting new pages. Write then turns
 * pages, fonts, pictures, links and bookmarks into PdfFile objects, writing fonts last so they
 * include every glyph the text used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

using Obmevel.Pdf;

namespace Obmevel.Report
{
    /// <summary>
    /// Верстка документа разметки в страницы Letter и запись их в PDF.
    /// </summary>
    /// <remarks>
    /// Документ разметки:
    /// report (title, footer, font, bold, mono, watermark, outline="true")
    ///   contents (title) - страница содержания с номерами страниц тем;
    ///   topic (id, level, title) - тема с новой страницы: keyword*, затем блоки
    ///     heading, para, listing, bullet, table (widths="25 75") / row (header="true") / cell (indent);
    ///   index (title) - алфавитный указатель ключевых слов тем.
    /// Строчные элементы в para, bullet и cell: текст, link (to), error, image (src), br.
    /// </remarks>
    internal class Layout
    {
        #region Вложенные классы

        /// <summary>
        /// Draw merges neighbouring pieces only when they hold the very same Style object, so
        /// variants are made as copies through With.
        /// </summary>
        private class Style
        {
            public Face Face;
            public float Size;
            public string Color = "0 0 0";
            public string Link;

            public Style With(Face face, string color, string link)
            {
                // Shallow copy in which each null argument keeps the current value, so error text
                // nested in a link keeps the link.
                Style s = (Style)MemberwiseClone();
                s.Face = face ?? Face;
                s.Color = color ?? Color;
                s.Link = link ?? Link;
                return (s);
            }
        }

        /// <summary>
        /// One unit of inline content: a text run in a single face, a picture, an inter-word space
        /// or a forced break.
        /// </summary>
        private class Piece
        {
            public string Text;
            public Style Style;
            public Picture Picture;
            /// <summary>
            /// Space pieces are held back by Wrap and placed only between two pieces on the same
            /// line.
            /// </summary>
            public bool Space;
            public bool Break;
            public float Width;
        }

        private class Line
        {
            public List<Piece> Pieces = new List<Piece>();
            /// <summary>
            /// Largest ascent and descent of the pieces in points; their sum is how far _y drops
            /// for the line.
            /// </summary>
            public float Ascent;
            public float Descent;
            public float Indent;
            public float Height { get { return (Ascent + Descent); } }
        }

        private class Page
        {
            public StringBuilder Content = new StringBuilder();
            public List<string[]> Links = new List<string[]>();     // прямоугольник и цель
            public Dictionary<string, Picture> Pictures = new Dictionary<string, Picture>();
        }

        private class Mark
        {
            public string Title;
            public int Level;
            public string Id;
        }

        #endregion

        #region Поля

        /// <summary>
        /// US Letter in points with y growing upwards: 54 pt side margins leave a text width of
        /// 504, and text runs from y 720 down to 72.
        /// </summary>
        private const float PageWidth = 612, PageHeight = 792, Margin = 54, Top = 720, Bottom = 72, Width = PageWidth - 2 * Margin;
        private const float Pad = 3;
        private const string LinkColor = "0 0 0.6", ErrorColor = "0.75 0 0", Gray = "0.4 0.4 0.4";

        private readonly XmlElement _root;                                                  // Корень документа разметки
        private readonly List<Face> _faces = new List<Face>();                              // Обычный, жирный, моноширинный, запасные
        /// <summary>
        /// A null value records a fallback file that was not found, so it is not searched for
        /// again.
        /// </summary>
        private readonly Dictionary<string, Face> _fallbacks = new Dictionary<string, Face>(); // Запасные шрифты по имени файла
        private readonly Dictionary<string, Picture> _pictures = new Dictionary<string, Picture>();
        private readonly Style _body;                                                       // Стиль основного текста

        private List<Page> _pages;                                                          // Сверстанные страницы
        private Page _page;                                                                 // Текущая страница
        private float _y;                                                                   // Верх свободного места
        /// <summary>
        /// Values are { zero-based page index, y }.
        /// </summary>
        private Dictionary<string, float[]> _anchors;                                       // Якорь -> страница, y
        /// <summary>
        /// Starts empty, so the first pass prints 0 for every contents page number.
        /// </summary>
        private Dictionary<string, float[]> _known = new Dictionary<string, float[]>();     // Якоря прошлого прохода
        private List<Mark> _marks;                                                          // Закладки
        /// <summary>
        /// Case-insensitive and sorted, so terms differing only in case merge and the index is
        /// alphabetical; values are 1-based page numbers.
        /// </summary>
        private SortedDictionary<string, List<int>> _index;                                 // Ключевое слово -> страницы
        private Dictionary<string, string> _indexTargets;                                   // Ключевое слово -> тема

        #endregion

        #region Конструктор

        public Layout(XmlElement root)
        {
            _root = root;
            // Regular, bold and monospace take resources F1, F2 and F3 and are reached as
            // _faces[0], [1] and [2]; an attribute that is present but empty is used as is.
            foreach (string name in new string[] { Attr(root, "font", "DejaVuSans"), Attr(root, "bold", "DejaVuSans-Bold"), Attr(root, "mono", "DejaVuSansMono") })
            {
                Face face = Face.Open(name, "F" + (_faces.Count + 1));
                // A missing main font ends construction with an exception, while a missing
                // fallback is only skipped.
                if (face == null)
                    throw new System.IO.FileNotFoundException("The TrueType font " + name + ".ttf was not found in the font folders.", name + ".ttf");
                _faces.Add(face);
            }
            _body = new Style { Face = _faces[0], Size = 9 };
        }

        #endregion

        #region Верстка

        /// <summary>
        /// Верстает документ (дважды, если есть содержание: номера страниц известны со второго прохода) и возвращает PDF
        /// </summary>
        public byte[] Render()
        {
            // The first pass fills _anchors; with a contents page a second pass repeats the layout
            // using them as _known. Contents entries wrap in a width that keeps room for numbers,
            // so the real numbers do not change how the contents wrap.
            Run();
            if (_root.SelectSingleNode("contents") != null)
            {
                _known = _anchors;
                Run();
            }
            // Faces keep the glyphs encoded in both passes.
            return (Write());
        }

        private void Run()
        {
            // Every per-pass collection is rebuilt, so the second pass sees no page, anchor,
            // bookmark or index data from the first.
            _pages = new List<Page>();
            _anchors = new Dictionary<string, float[]>();
            _marks = new List<Mark>();
            _index = new SortedDictionary<string, List<int>>(StringComparer.InvariantCultureIgnoreCase);
            _indexTargets = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            foreach (XmlNode node in _root.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                    continue;
                // Children are handled in document order, so an index lists only keywords from
                // topics before it.
                if (e.Name == "topic")
                    Topic(e);
                else if (e.Name == "contents")
                    Contents(e);
                else if (e.Name == "index")
                    Index(e);
            }
            // An empty document still gets one blank page.
            if (_pages.Count == 0)
                NewPage();
        }

        private void NewPage()
        {
            _page = new Page();
            _pages.Add(_page);
            _y = Top;
            // The watermark is drawn first so text covers it, scaled to fit the 504 x 648 text
            // area and centered: a 1000 x 500 picture gets scale min(0.504, 1.296) = 0.504, giving
            // 504 x 252 at (54, 270).
            string watermark = _root.GetAttribute("watermark");
            if (watermark.Length > 0)
            {
                Picture p = GetPicture(watermark);
                float scale = Math.Min(Width / p.Width, (Top - Bottom) / p.Height);
                DrawPicture(p, (PageWidth - p.Width * scale) / 2, (PageHeight - p.Height * scale) / 2, p.Width * scale, p.Height * scale);
            }
        }

        private void Topic(XmlElement topic)
        {
            // Every topic starts a new page, so its anchor is the top of that page; a missing or
            // non-numeric level parses as 0.
            NewPage();
            string id = topic.GetAttribute("id");
            string title = topic.GetAttribute("title");
            int level;
            int.TryParse(topic.GetAttribute("level"), out level);
            Anchor(id, title, level);

            // Titles are 16 pt at level 0, 14 pt at level 1 and 12 pt from level 2 on.
            Heading(title, 16 - 2 * Math.Min(level, 2), 10);
            foreach (XmlNode node in topic.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                    continue;
                switch (e.Name)
                {
                    case "keyword":
                        string term = e.InnerText.Trim();
                        if (term.Length == 0)
                            break;
                        // The first topic to name a term becomes its link target; the page number
                        // is that of the page where the keyword element falls, listed once per
                        // page.
                        if (!_index.ContainsKey(term))
                        {
                            _index.Add(term, new List<int>());
                            _indexTargets.Add(term, id);
                        }
                        if (!_index[term].Contains(_pages.Count))
                            _index[term].Add(_pages.Count);
                        break;
                    case "heading":
                        Heading(e.InnerText, 11, 4);
                        break;
                    case "para":
                        Place(Wrap(Inline(e, _body, new List<Piece>()), Width), Margin);
                        _y -= 4;
                        break;
                    case "bullet":
                        // The text is wrapped first so that, if its first line will not fit, the
                        // page breaks before the bullet and both stay together.
                        List<Line> lines = Wrap(Inline(e, _body, new List<Piece>()), Width - 14);
                        if (lines.Count > 0 && _y - lines[0].Height < Bottom)
                            NewPage();
                        // The bullet goes in a 10 pt column at margin + 4, then _y is reset so the
                        // text's first line shares its top, indented 14 pt.
                        float top = _y;
                        Place(Wrap(Words("\u2022", _body, new List<Piece>()), 10), Margin + 4);
                        _y = top;
                        Place(lines, Margin + 14);
                        _y -= 2;
                        break;
                    case "listing":
                        List<Piece> pieces = new List<Piece>();
                        Style mono = new Style { Face = _faces[2], Size = 8 };
                        // Carriage returns are dropped and tabs become four spaces; each source
                        // line ends in a break piece, so blank lines are kept.
                        foreach (string text in e.InnerText.Replace("\r", "").Replace("\t", "    ").Split('\n'))
                        {
                            // AddText does not split on spaces, so a listing line keeps its
                            // spacing and is broken only by Wrap's per-character split.
                            AddText(text, mono, pieces);
                            pieces.Add(new Piece { Break = true, Style = mono });
                        }
                        Place(Wrap(pieces, Width - 12), Margin + 12);
                        _y -= 4;
                        break;
                    case "table":
                        Table(e);
                        _y -= 6;
                        break;
                }
            }
        }

        private void Anchor(string id, string title, int level)
        {
            // Empty or repeated ids keep the first anchor; any titled element still gets a
            // bookmark, which has no destination without an anchor.
            if (id.Length > 0 && !_anchors.ContainsKey(id))
                _anchors.Add(id, new float[] { _pages.Count - 1, _y });
            if (title.Length > 0)
                _marks.Add(new Mark { Title = title, Level = level, Id = id });
        }

        private void Heading(string text, float size, float after)
        {
            Style style = new Style { Face = _faces[1], Size = size };
            List<Line> lines = Wrap(Words(text, style, new List<Piece>()), Width);
            // With content already on the page and less than five times the size left, the heading
            // moves to a new page; a 16 pt heading needs 80 pt above the bottom.
            if (_y < Top && _y - size * 5 < Bottom)
                NewPage();
            // Space above is added only when the heading is not first on the page.
            if (_y < Top)
                _y -= size * 0.6f;
            Place(lines, Margin);
            _y -= after;
        }

        private void Contents(XmlElement contents)
        {
            NewPage();
            Heading(contents.GetAttribute("title"), 16, 10);
            // Titled topics and the index in document order; the index uses the fixed id _index
            // that Index records.
            foreach (XmlElement e in _root.SelectNodes("topic[@title!=''] | index"))
            {
                string id = e.Name == "index" ? "_index" : e.GetAttribute("id");
                int level;
                int.TryParse(e.GetAttribute("level"), out level);
                float[] anchor;
                // Anchors hold zero-based page indexes, hence the + 1; an id with no anchor from
                // the previous pass shows 0. Each level indents 12 pt.
                Entry(e.GetAttribute("title"), level * 12, _known.TryGetValue(id, out anchor) ? (anchor[0] + 1).ToString() : "0", id);
            }
        }

        private void Index(XmlElement index)
        {
            NewPage();
            Anchor("_index", index.GetAttribute("title"), 0);
            Heading(index.GetAttribute("title"), 16, 10);
            foreach (KeyValuePair<string, List<int>> pair in _index)
                Entry(pair.Key, 0, string.Join(", ", pair.Value.ConvertAll(n => n.ToString()).ToArray()), _indexTargets[pair.Key]);
        }

        /// <summary>
        /// Строка содержания или указателя: текст слева, номера страниц у правого поля
        /// </summary>
        private void Entry(string text, float indent, string pages, string target)
        {
            Style style = _body.With(null, null, target);
            // 80 pt at the right stay free for page numbers, drawn right-aligned on the last
            // line's baseline: after Place, _y is that line's bottom, so _y + Descent is its
            // baseline.
            List<Line> lines = Wrap(Words(text, style, new List<Piece>()), Width - indent - 80);
            Place(lines, Margin + indent);
            // An entry with no text has no lines, and its page numbers are not drawn.
            if (lines.Count == 0)
                return;
            Line last = lines[lines.Count - 1];
            float width = _body.Face.Width(pages, _body.Size);
            Text(_body, Margin + Width - width, _y + last.Descent, pages);
            _y -= 2;
        }

        private void Table(XmlElement table)
        {
            List<float> widths = new List<float>();
            // Spaces and percent signs both separate widths, which are relative: '25 75' over 504
            // pt gives columns of 126 and 378 pt. A value that does not parse throws.
            foreach (string w in table.GetAttribute("widths").Split(new char[] { ' ', '%' }, StringSplitOptions.RemoveEmptyEntries))
                widths.Add(float.Parse(w, CultureInfo.InvariantCulture));
            float sum = 0;
            widths.ForEach(w => sum += w);
            // Without a positive total, including a missing widths attribute, the table is
            // skipped.
            if (sum <= 0)
                return;

            Style style = _body.With(null, null, null);
            style.Size = 8;
            List<XmlElement> header = new List<XmlElement>();
            // Header rows are collected as they are met and redrawn at the top of each page the
            // table continues onto.
            foreach (XmlElement row in table.SelectNodes("row"))
            {
                bool isHeader = row.GetAttribute("header") == "true";
                List<Line>[] content = Cells(row, widths, sum, style, isHeader);
                // The tallest first line across the cells decides whether the row can start here;
                // otherwise, unless already at the top, it starts on a new page.
                float first = 0;
                foreach (List<Line> lines in content)
                    first = Math.Max(first, lines.Count > 0 ? lines[0].Height : 0);
                if (_y - first - 2 * Pad < Bottom && _y < Top)
                    NewPage(header, widths, sum, style);
                if (isHeader)
                    header.Add(row);
                // строка таблицы, не помещающаяся на странице, продолжается на следующей
                while (DrawRow(content, widths, sum, isHeader))
                    NewPage(header, widths, sum, style);
            }
        }

        /// <summary>
        /// Header cells are wrapped again because DrawRow consumes the line lists it draws.
        /// </summary>
        private void NewPage(List<XmlElement> header, List<float> widths, float sum, Style style)
        {
            NewPage();
            foreach (XmlElement row in header)
                DrawRow(Cells(row, widths, sum, style, true), widths, sum, true);
        }

        private List<Line>[] Cells(XmlElement row, List<float> widths, float sum, Style style, bool isHeader)
        {
            // Extra cell elements are ignored and missing ones give empty cells; text wraps to the
            // column width less both paddings and the indent, and header cells use bold.
            XmlNodeList cells = row.SelectNodes("cell");
            List<Line>[] content = new List<Line>[widths.Count];
            for (int i = 0; i < widths.Count; i++)
            {
                XmlElement cell = i < cells.Count ? (XmlElement)cells[i] : null;
                float indent;
                float.TryParse(cell == null ? "" : cell.GetAttribute("indent"), NumberStyles.Float, CultureInfo.InvariantCulture, out indent);
                content[i] = cell == null ? new List<Line>() :
                    Wrap(Inline(cell, isHeader ? style.With(_faces[1], null, null) : style, new List<Piece>()), Width * widths[i] / sum - 2 * Pad - indent);
                content[i].ForEach(l => l.Indent = indent);
            }
            return (content);
        }

        /// <summary>
        /// Рисует строку таблицы, сколько ее поместится на странице; true, если часть строк ячеек осталась
        /// </summary>
        private bool DrawRow(List<Line>[] content, List<float> widths, float sum, bool shaded)
        {
            // Pass 0 takes from each cell the lines that fit above the bottom with padding; height
            // is the tallest taken part plus 2 * Pad, so two 11 pt lines give 28. If nothing fit,
            // pass 1 forces the first line of each cell.
            float height = 0;
            int[] counts = new int[widths.Count];
            for (int pass = 0; pass < 2 && height == 0; pass++)
            {
                // второй проход, если ничего не поместилось: по строке каждой ячейки
                for (int i = 0; i < widths.Count; i++)
                {
                    float h = 0;
                    for (; counts[i] < content[i].Count && (pass == 1 && counts[i] == 0 || _y - h - content[i][counts[i]].Height - 2 * Pad >= Bottom); counts[i]++)
                        h += content[i][counts[i]].Height;
                    // In pass 1 an empty cell still counts, so a row with no text gets a box 2 *
                    // Pad high.
                    if (h > 0 || pass == 1)
                        height = Math.Max(height, h + 2 * Pad);
                }
            }

            bool rest = false;
            float x = Margin, y = _y;
            for (int i = 0; i < widths.Count; i++)
            {
                float w = Width * widths[i] / sum;
                string rect = PdfFile.Num(x) + " " + PdfFile.Num(y - height) + " " + PdfFile.Num(w) + " " + PdfFile.Num(height) + " re ";
                // Header rows are filled light gray and stroked, then the fill resets to black;
                // other rows are only outlined.
                _page.Content.Append(shaded ? "0.85 g " + rect + "B 0 g\n" : rect + "S\n");
                _y = y - Pad;
                Draw(content[i].GetRange(0, counts[i]), x + Pad);
                // Drawn lines are removed, so the same array can be passed again to draw the
                // remainder on the next page.
                content[i].RemoveRange(0, counts[i]);
                rest |= content[i].Count > 0;
                x += w;
            }
            // The cursor ends below the tallest cell.
            _y = y - height;
            return (rest);
        }

        #endregion

        #region Строки

        private List<Piece> Inline(XmlNode node, Style style, List<Piece> pieces)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Text and CDATA become words; comments are skipped.
                if (child is XmlCharacterData)
                {
                    if (!(child is XmlComment))
                        Words(child.Value, style, pieces);
                    continue;
                }
                XmlElement e = child as XmlElement;
                if (e == null)
                    continue;
                switch (e.Name)
                {
                    case "link":
                        // Link content gets link color and target, inherited by nested elements
                        // through With.
                        Inline(e, style.With(null, LinkColor, e.GetAttribute("to")), pieces);
                        break;
                    case "error":
                        Inline(e, style.With(null, ErrorColor, null), pieces);
                        break;
                    case "br":
                        pieces.Add(new Piece { Break = true, Style = style });
                        break;
                    case "image":
                        // An image is a piece of the picture's width followed by a space piece.
                        Picture p = GetPicture(e.GetAttribute("src"));
                        pieces.Add(new Piece { Picture = p, Style = style, Width = p.Width });
                        pieces.Add(new Piece { Space = true, Style = style, Width = style.Face.Width(" ", style.Size) });
                        break;
                    // Any other element adds its content in the surrounding style.
                    default:
                        Inline(e, style, pieces);
                        break;
                }
            }
            return (pieces);
        }

        private List<Piece> Words(string text, Style style, List<Piece> pieces)
        {
            StringBuilder word = new StringBuilder();
            // The appended space flushes the last word through the same path as the others.
            foreach (char ch in text + " ")
            {
                if (ch != '\n' && !char.IsWhiteSpace(ch))
                {
                    word.Append(ch);
                    continue;
                }
                AddText(word.ToString(), style, pieces);
                word.Length = 0;
                // A newline gives a forced break; other whitespace gives at most one space piece
                // in a row, none while the list is empty.
                if (ch == '\n')
                    pieces.Add(new Piece { Break = true, Style = style });
                else if (pieces.Count > 0 && !pieces[pieces.Count - 1].Space)
                    pieces.Add(new Piece { Text = " ", Space = true, Style = style, Width = style.Face.Width(" ", style.Size) });
            }
            // The space from the appended character is removed when the real text did not end in
            // whitespace, so 'foo' followed by a link 'bar' reads foobar, while 'foo ' keeps its
            // space.
            if (text.Length > 0 && !char.IsWhiteSpace(text[text.Length - 1]) && pieces.Count > 0 && pieces[pieces.Count - 1].Space)
                pieces.RemoveAt(pieces.Count - 1);
            return (pieces);
        }

        /// <summary>
        /// Добавляет текст без пробелов, деля его по шрифтам: символы, которых нет в шрифте стиля,
        /// берутся из первого запасного шрифта (атрибут fallback), в котором они есть
        /// </summary>
        private void AddText(string text, Style style, List<Piece> pieces)
        {
            int start = 0;
            Face current = null;
            // The loop runs one past the end with face null to flush the last run; with a body
            // face lacking '字', 'ab字' gives 'ab' in the body style and '字' in a copy using the
            // fallback face.
            for (int i = 0; i <= text.Length; i++)
            {
                Face face = i == text.Length ? null : Cover(style.Face, text[i]);
                if (i > start && face != current)
                {
                    string part = text.Substring(start, i - start);
                    // Runs in the style's own face reuse the original object so Draw can merge
                    // them with its spaces.
                    Style s = current == style.Face ? style : style.With(current, null, null);
                    pieces.Add(new Piece { Text = part, Style = s, Width = current.Width(part, s.Size) });
                    start = i;
                }
                current = face;
            }
        }

        private Face Cover(Face face, char ch)
        {
            // Whitespace and control characters stay in the style's face.
            if (face.Has(ch) || char.IsWhiteSpace(ch) || char.IsControl(ch))
                return (face);
            // Names come from the space-separated fallback attribute or a default list; each file
            // is opened at most once and, if found, appended to _faces with the next F resource so
            // Write includes it. If no fallback has the character, the original face encodes it as
            // id 0.
            foreach (string name in Attr(_root, "fallback", "DroidSansFallbackFull DroidSansFallback").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Face fallback;
                if (!_fallbacks.TryGetValue(name, out fallback))
                {
                    fallback = Face.Open(name, "F" + (_faces.Count + 1));
                    if (fallback != null)
                        _faces.Add(fallback);
                    _fallbacks.Add(name, fallback);
                }
                if (fallback != null && fallback.Has(ch))
                    return (fallback);
            }
            return (face);
        }

        /// <summary>
        /// Разбивает строчные элементы на строки шириной не больше width
        /// </summary>
        private List<Line> Wrap(List<Piece> pieces, float width)
        {
            List<Line> lines = new List<Line>();
            Line line = null;
            float x = 0;
            Piece space = null;
            // x is the width used on the current line; a pending space is placed only when a word
            // follows on the same line, so lines never start or end with a space.
            foreach (Piece piece in pieces)
            {
                if (line == null)
                {
                    line = new Line();
                    x = 0;
                }
                if (piece.Break)
                {
                    // A forced break ends the line even when empty; measuring with the break's
                    // style gives an empty line that style's height.
                    Measure(line, piece.Style);
                    lines.Add(line);
                    line = null;
                    space = null;
                    continue;
                }
                if (piece.Space)
                {
                    space = line.Pieces.Count > 0 ? piece : null;
                    continue;
                }
                float before = space == null ? 0 : space.Width;
                // A piece that would pass the width starts a new line and drops the pending space;
                // the first piece of a line is never moved down.
                if (x > 0 && x + before + piece.Width > width)
                {
                    lines.Add(line);
                    line = new Line();
                    x = 0;
                    space = null;
                    before = 0;
                }
                if (space != null)
                    line.Pieces.Add(space);
                space = null;
                x += before;

                Piece rest = piece;
                // A text piece still too wide is cut at the longest prefix that fits, at least one
                // character: width 100 and eight characters of 20 give five (100) on one line and
                // three (60) on the next.
                while (rest.Text != null && x + rest.Width > width && rest.Text.Length > 1)
                {
                    // слово длиннее строки делится по символам
                    int n = 1;
                    while (n < rest.Text.Length && x + rest.Style.Face.Width(rest.Text.Substring(0, n + 1), rest.Style.Size) <= width)
                        n++;
                    string head = rest.Text.Substring(0, n);
                    line.Pieces.Add(new Piece { Text = head, Style = rest.Style, Width = rest.Style.Face.Width(head, rest.Style.Size) });
                    lines.Add(line);
                    line = new Line();
                    x = 0;
                    string tail = rest.Text.Substring(n);
                    rest = new Piece { Text = tail, Style = rest.Style, Width = rest.Style.Face.Width(tail, rest.Style.Size) };
                }
                line.Pieces.Add(rest);
                x += rest.Width;
            }
            if (line != null && line.Pieces.Count > 0)
                lines.Add(line);
            // Lines with content take their height from their pieces; empty lines get at least the
            // body line height.
            foreach (Line l in lines)
                Measure(l, _body);
            return (lines);
        }

        private static void Measure(Line line, Style empty)
        {
            if (line.Pieces.Count == 0)
            {
                line.Ascent = Math.Max(line.Ascent, empty.Size * empty.Face.Ascent);
                line.Descent = Math.Max(line.Descent, empty.Size * (empty.Face.Height - empty.Face.Ascent));
            }
            foreach (Piece p in line.Pieces)
            {
                // A picture's ascent is its full height, as it stands on the baseline; text
                // descent is the face's line height minus its ascent, scaled by size.
                line.Ascent = Math.Max(line.Ascent, p.Picture != null ? p.Picture.Height : p.Style.Size * p.Style.Face.Ascent);
                line.Descent = Math.Max(line.Descent, p.Style.Size * (p.Style.Face.Height - p.Style.Face.Ascent));
            }
        }

        /// <summary>
        /// Размещает строки с текущей позиции, переходя на новую страницу при необходимости
        /// </summary>
        private void Place(List<Line> lines, float x)
        {
            foreach (Line line in lines)
            {
                // A line that does not fit moves to a new page, except at the top of a page, where
                // it is drawn anyway so oversized lines cannot break pages without end.
                if (_y - line.Height < Bottom && _y < Top)
                    NewPage();
                Draw(new List<Line> { line }, x);
            }
        }

        private void Draw(List<Line> lines, float left)
        {
            foreach (Line line in lines)
            {
                float baseline = _y - line.Ascent;
                float x = left + line.Indent;
                for (int i = 0; i < line.Pieces.Count; )
                {
                    Piece p = line.Pieces[i];
                    float start = x;
                    if (p.Picture != null)
                    {
                        DrawPicture(p.Picture, x, baseline, p.Picture.Width, p.Picture.Height);
                        x += p.Width;
                        i++;
                    }
                    else
                    {
                        StringBuilder text = new StringBuilder();
                        // Consecutive text pieces sharing one Style object become a single text
                        // operation.
                        for (; i < line.Pieces.Count && line.Pieces[i].Picture == null && line.Pieces[i].Style == p.Style; i++)
                        {
                            text.Append(line.Pieces[i].Text);
                            x += line.Pieces[i].Width;
                        }
                        Text(p.Style, start, baseline, text.ToString());
                    }
                    // A link rectangle covers the drawn run from descent to ascent; Write makes it
                    // an annotation only if the target anchor exists.
                    if (p.Style.Link != null && p.Style.Link.Length > 0)
                        _page.Links.Add(new string[] { PdfFile.Num(start) + " " + PdfFile.Num(baseline - line.Descent) + " " +
                            PdfFile.Num(x) + " " + PdfFile.Num(baseline + line.Ascent), p.Style.Link });
                }
                _y -= line.Height;
            }
        }

        private void Text(Style style, float x, float y, string text)
        {
            // Sets font, size, fill color and position, then shows hex glyph codes from Encode;
            // encoding here is what registers glyphs for the subset.
            _page.Content.Append("BT /").Append(style.Face.Resource).Append(' ').Append(PdfFile.Num(style.Size)).Append(" Tf ")
                .Append(style.Color).Append(" rg ").Append(PdfFile.Num(x)).Append(' ').Append(PdfFile.Num(y)).Append(" Td ")
                .Append(style.Face.Encode(text)).Append(" Tj ET\n");
        }

        private void DrawPicture(Picture p, float x, float y, float w, float h)
        {
            _page.Pictures[p.Resource] = p;
            // The cm matrix scales the unit-square image to w by h at (x, y), inside q/Q so the
            // graphics state is restored.
            _page.Content.Append("q ").Append(PdfFile.Num(w)).Append(" 0 0 ").Append(PdfFile.Num(h)).Append(' ').Append(PdfFile.Num(x))
                .Append(' ').Append(PdfFile.Num(y)).Append(" cm /").Append(p.Resource).Append(" Do Q\n");
        }

        private Picture GetPicture(string path)
        {
            Picture p;
            if (!_pictures.TryGetValue(path, out p))
            {
                // Cached by path, so a repeated image or the per-page watermark shares one PDF
                // object.
                p = new Picture(path, "Im" + (_pictures.Count + 1));
                _pictures.Add(path, p);
            }
            return (p);
        }

        private static string Attr(XmlElement e, string name, string value)
        {
            // The default is used only when the attribute is absent.
            return (e.HasAttribute(name) ? e.GetAttribute(name) : value);
        }

        #endregion

        #region Запись PDF

        private byte[] Write()
        {
            PdfFile pdf = new PdfFile();
            // Catalog, info, page tree, pages, fonts and pictures are reserved first so page
            // dictionaries can refer to them before they are written.
            int catalog = pdf.Reserve(), info = pdf.Reserve(), pagesRoot = pdf.Reserve();
            int[] pages = new int[_pages.Count];
            for (int i = 0; i < pages.Length; i++)
                pages[i] = pdf.Reserve();
            int[] faces = new int[_faces.Count];
            for (int i = 0; i < faces.Length; i++)
                faces[i] = pdf.Reserve();
            Dictionary<Picture, int> pictures = new Dictionary<Picture, int>();
            foreach (Picture p in _pictures.Values)
                pictures.Add(p, pdf.Reserve());

            string title = _root.GetAttribute("title"), footer = _root.GetAttribute("footer");
            Style small = new Style { Face = _faces[0], Size = 7.5f, Color = Gray };
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < _pages.Count; i++)
            {
                _page = _pages[i];
                // Every page gets thin gray rules at y 752 and 50, the title right-aligned above
                // the top rule, the footer left and the page number right below the bottom rule.
                _page.Content.Append("0.5 w " + Gray + " RG ").Append(Margin).Append(" 752 m ").Append(Margin + Width).Append(" 752 l S ")
                    .Append(Margin).Append(" 50 m ").Append(Margin + Width).Append(" 50 l S 0 G\n");
                Text(small, Margin + Width - small.Face.Width(title, small.Size), 756, title);
                Text(small, Margin, 40, footer);
                string number = (i + 1).ToString();
                Text(small, Margin + Width - small.Face.Width(number, small.Size), 40, number);

                int content = pdf.Reserve();
                // Content holds only operators, names, numbers and hex strings, so ASCII bytes are
                // enough.
                pdf.Stream(content, "", Encoding.ASCII.GetBytes(_page.Content.ToString()));
                StringBuilder annots = new StringBuilder();
                foreach (string[] link in _page.Links)
                {
                    float[] anchor;
                    // Links whose target has no anchor in this pass get no annotation.
                    if (_anchors.TryGetValue(link[1], out anchor))
                        annots.Append("<< /Type /Annot /Subtype /Link /Border [0 0 0] /Rect [" + link[0] + "] /Dest " + Dest(pages, anchor) + " >> ");
                }
                StringBuilder images = new StringBuilder();
                foreach (Picture p in _page.Pictures.Values)
                    images.Append('/').Append(p.Resource).Append(' ').Append(pictures[p]).Append(" 0 R ");
                StringBuilder fonts = new StringBuilder();
                // Every page lists every face, used or not.
                for (int f = 0; f < faces.Length; f++)
                    fonts.Append('/').Append(_faces[f].Resource).Append(' ').Append(faces[f]).Append(" 0 R ");
                pdf.Object(pages[i], "<< /Type /Page /Parent " + pagesRoot + " 0 R /MediaBox [0 0 612 792] /Resources << /Font << " + fonts +
                    ">> /XObject << " + images + ">> >> /Contents " + content + " 0 R" + (annots.Length > 0 ? " /Annots [" + annots + "]" : "") + " >>");
                kids.Append(pages[i]).Append(" 0 R ");
            }
            pdf.Object(pagesRoot, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Length + " >>");

            // Fonts are written only after all page text, headers and footers included, is
            // encoded, so each subset has every glyph used.
            for (int i = 0; i < faces.Length; i++)
                _faces[i].Write(pdf, faces[i]);
            foreach (KeyValuePair<Picture, int> pair in pictures)
                pair.Key.Write(pdf, pair.Value);

            string outline = "";
            // Bookmarks need outline="true" and at least one mark.
            if (_root.GetAttribute("outline") == "true" && _marks.Count > 0)
                outline = " /Outlines " + Outline(pdf, pages) + " 0 R /PageMode /UseOutlines";
            pdf.Object(catalog, "<< /Type /Catalog /Pages " + pagesRoot + " 0 R" + outline + " >>");
            pdf.Object(info, "<< /Title " + PdfFile.Text(title) + " /Producer (Obmevel.Report) >>");
            return (pdf.Finish(catalog, info));
        }

        private static string Dest(int[] pages, float[] anchor)
        {
            // Opens the anchor's page at left 0 with the view top 20 pt above the anchor and zoom
            // unchanged: an anchor at 720 gives 740.
            return ("[" + pages[(int)anchor[0]] + " 0 R /XYZ 0 " + PdfFile.Num(anchor[1] + 20) + " null]");
        }

        /// <summary>
        /// Записывает дерево закладок по уровням тем и возвращает номер его корня
        /// </summary>
        private int Outline(PdfFile pdf, int[] pages)
        {
            int root = pdf.Reserve();
            int count = _marks.Count;
            // Index count stands for the root; first and last hold mark index + 1 so 0 means none,
            // while prev and next use -1.
            int[] numbers = new int[count], parents = new int[count], prev = new int[count], next = new int[count];
            int[] first = new int[count + 1], last = new int[count + 1], descendants = new int[count + 1];
            List<int> stack = new List<int>();                       // открытые предки (индексы)
            for (int i = 0; i < count; i++)
            {
                numbers[i] = pdf.Reserve();
                // The stack holds open ancestors; marks of equal or deeper level are closed, so
                // the parent is the nearest earlier lower-level mark. Levels 0, 1, 1, 0 put marks
                // 1 and 2 under mark 0 as siblings and mark 3 after mark 0 under the root.
                while (stack.Count > 0 && _marks[stack[stack.Count - 1]].Level >= _marks[i].Level)
                    stack.RemoveAt(stack.Count - 1);
                int parent = stack.Count > 0 ? stack[stack.Count - 1] : count;   // count - корень
                parents[i] = parent;
                prev[i] = last[parent] == 0 ? -1 : last[parent] - 1;
                next[i] = -1;
                if (prev[i] >= 0)
                    next[prev[i]] = i;
                if (first[parent] == 0)
                    first[parent] = i + 1;
                last[parent] = i + 1;
                // Each open ancestor and the root count this mark; a positive Count shows the item
                // expanded.
                foreach (int a in stack)
                    descendants[a]++;
                descendants[count]++;
                stack.Add(i);
            }
            for (int i = 0; i < count; i++)
            {
                float[] anchor;
                StringBuilder sb = new StringBuilder("<< /Title " + PdfFile.Text(_marks[i].Title) + " /Parent " +
                    (parents[i] == count ? root : numbers[parents[i]]) + " 0 R");
                if (prev[i] >= 0)
                    sb.Append(" /Prev ").Append(numbers[prev[i]]).Append(" 0 R");
                if (next[i] >= 0)
                    sb.Append(" /Next ").Append(numbers[next[i]]).Append(" 0 R");
                if (first[i] > 0)
                    sb.Append(" /First ").Append(numbers[first[i] - 1]).Append(" 0 R /Last ").Append(numbers[last[i] - 1])
                      .Append(" 0 R /Count ").Append(descendants[i]);
                // A mark whose id has no anchor, such as a topic without id, gets no destination.
                if (_anchors.TryGetValue(_marks[i].Id, out anchor))
                    sb.Append(" /Dest ").Append(Dest(pages, anchor));
                pdf.Object(numbers[i], sb.Append(" >>").ToString());
            }
            // The root spans the first and last top-level marks and counts all marks.
            pdf.Object(root, "<< /Type /Outlines /First " + numbers[first[count] - 1] + " 0 R /Last " + numbers[last[count] - 1] +
                " 0 R /Count " + count + " >>");
            return (root);
        }

        #endregion
    }
}
