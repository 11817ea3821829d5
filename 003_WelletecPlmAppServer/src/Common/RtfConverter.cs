using System.Linq;
using System.Text;
using RtfPipe.Tokens;

namespace Welletec.Plm.AppServer.Common
{
    /// <summary> Конвертер из RTF с тегами в текст </summary>
    internal static class RtfConverter
    {
        /// <summary> Все RTF файлы должны начинаться с этого ключевого слова </summary>
        private const string RtfHeader = @"{\rtf";

        /// <summary> Чтение из бинарного представления rtf </summary>
        public static string ConvertToText(byte[] rtf)
        {
            if (rtf == null)
                return string.Empty;
            // Bytes are decoded as Windows-1251 (Cyrillic) before parsing, so RTF from other
            // single-byte code pages will read wrongly.
            return ConvertToText(Encoding.GetEncoding(1251).GetString(rtf));
        }

        /// <summary> Чтение из текстового представления rtf </summary>
        public static string ConvertToText(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
                return rtf;

            // Anything that is not RTF, such as plain text already stored in the field, is
            // returned unchanged rather than parsed.
            var isRtf = rtf.StartsWith(RtfHeader);
            if (!isRtf)
                return rtf;

            var reader = new RtfPipe.Parser(rtf);
            var rtfDocument = reader.Parse();
            var text = new StringBuilder();
            var isHidden = false;

            // Only the top-level tokens of the document are walked. Nested groups reach the output
            // only through the group branch below.
            foreach (var token in ((RtfPipe.Group)rtfDocument).Contents)
            {
                // пропускаем текст, если он внутри тегов скрытия
                if (token is IsHidden isHiddenToken)
                {
                    // The hidden flag stays set until the next IsHidden token, so every text token
                    // and group between the two is dropped.
                    isHidden = isHiddenToken.Value;
                    continue;
                }
                if (token is RtfPipe.TextToken textToken)
                {
                    if (isHidden)
                        continue;

                    text.Append(textToken.Value);
                    continue;
                }
                // Every kind of break becomes a newline, so table cells and rows come out one per
                // line.
                if (token is LineBreak or ParagraphBreak or SectionBreak
                    or PageBreak or RowBreak or NestedRowBreak
                    or CellBreak or NestedCellBreak)
                {
                    text.AppendLine();
                    continue;
                }

                // Для шаблонов, созданных в Loodsman 10+ существует особенность кодировки Unicode символов.
                // В rtf файле происходит разбиение группы Unicode символов на несколько, между которыми добавляется тег fs{0|1|2}.

                if (token is not RtfPipe.Group {Destination: null or {Name: "fs"}} group)
                    continue;

                if (isHidden)
                    continue;

                // Only the group's direct text tokens are taken. Text in deeper groups is not
                // read, which is enough to rejoin Unicode runs split by the font-size groups.
                var textTokens = group.Contents.Where(x => x.Type == RtfPipe.TokenType.Text).Select(x => x as RtfPipe.TextToken).ToList();
                var txts = textTokens.Select(x => x.Value).ToList();

                foreach (var txt in txts)
                {
                    // Whitespace-only fragments inside such groups are dropped, because the split
                    // can leave separator spaces between the pieces.
                    if (!string.IsNullOrWhiteSpace(txt))
                        text.Append(txt);
                }
            }

            // Trimming removes the leading and trailing newlines that breaks at the document edges
            // produce.
            return text.ToString().Trim();
        }
    }
}
