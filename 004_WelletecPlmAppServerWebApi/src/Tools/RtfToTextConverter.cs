using RtfPipe;
using RtfPipe.Tokens;
using System.Text;
using TextToken = RtfPipe.TextToken;

namespace Welletec.Plm.AppServer.WebApi.Tools
{
    /// <summary>
    /// Turns RTF into plain text. Null, empty, or text not starting with the RTF header is returned
    /// unchanged, so plain text passes through as is.
    /// </summary>
    internal static class RtfToTextConverter
    {
        private const string RtfHeader = @"{\rtf";

        public static string Convert(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
            {
                return rtf;
            }
            if (!rtf.StartsWith(RtfHeader))
            {
                return rtf;
            }

            var document = new Parser(rtf).Parse();
            var text = new StringBuilder();
            // The hidden state follows the last IsHidden token seen, so text after a token that
            // turns hiding off is shown again.
            bool hidden = false;
            foreach (var documentContent in document.Contents)
            {
                if (documentContent is IsHidden isHidden)
                {
                    hidden = isHidden.Value;
                }
                else if (documentContent is TextToken textToken)
                {
                    if (hidden)
                    {
                        continue;
                    }
                    text.Append(textToken.Value);
                }
                else if (documentContent is LineBreak || documentContent is ParagraphBreak || documentContent is SectionBreak || documentContent is PageBreak ||
                    documentContent is RowBreak || documentContent is NestedRowBreak || documentContent is CellBreak || documentContent is NestedCellBreak)
                {
                    // Each kind of line, paragraph, section, page, row or cell break becomes
                    // exactly one newline.
                    text.AppendLine();
                }
            }
            // Trim drops the newlines that leading or trailing breaks leave behind.
            return text.ToString().Trim();
        }
    }
}
