/*
 * Extracts plain text from an RTF string with RtfPipe: non-RTF input passes through unchanged,
 * hidden text is dropped, break tokens become newlines, and the result is trimmed.
 */
using System.Text;
using RtfPipe;
using RtfPipe.Tokens;

namespace Welletec.Plm.AppServer.WebApi.Tools;

internal static class RtfToTextConverter
{
	private const string RtfHeader = @"{\rtf";

	public static string Convert(string rtf)
	{
		if (string.IsNullOrEmpty(rtf))
			return rtf;

		if (!rtf.StartsWith(RtfHeader))
			return rtf;
		
		var document = new Parser(rtf).Parse();
		var sb = new StringBuilder();
		var isHidden = false;

		// Only direct children of the root group are visited; tokens inside nested groups match no
		// case and are skipped.
		foreach (var token in ((Group)document).Contents)
		{
			switch (token)
			{
				case IsHidden si:
					isHidden = si.Value;
					break;
				case TextToken textToken:
					if (!isHidden)
						sb.Append(textToken.Value);
					break;
				case LineBreak or ParagraphBreak or SectionBreak or PageBreak or RowBreak or NestedRowBreak or CellBreak or NestedCellBreak:
					sb.AppendLine();
					break;
			}
		}

		return sb.ToString().Trim();
	}
}
