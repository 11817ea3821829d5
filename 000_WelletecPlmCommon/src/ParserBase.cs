namespace Welletec.Plm.Common;

/// <summary>
/// A hand-written recursive descent parser over a string. Each Parse* method consumes its text and
/// returns true, or consumes nothing and returns false. Keywords match case-insensitively.
/// </summary>
public abstract class ParserBase
{
   protected ParserBase(string buffer)
   {
      Buffer = buffer ?? "";
   }

   public string Buffer { get; }

   public int Position { get; protected set; }

   public bool Eof => Position >= Buffer.Length;

   private char Current => Buffer[Position];

   private static bool IsIdentChar(char c) => char.IsLetterOrDigit(c) || c == '_';

   /// <summary>
   /// Matches text ignoring case. With requireBounds the match must not sit inside a longer word:
   /// "go" matches in "go;" but not in "goto" or "ago".
   /// </summary>
   protected bool ParseStr(string text, bool requireBounds = false)
   {
      if (Position + text.Length > Buffer.Length
         || string.Compare(Buffer, Position, text, 0, text.Length, StringComparison.OrdinalIgnoreCase) != 0)
         return false;

      if (requireBounds)
      {
         int end = Position + text.Length;
         if (end < Buffer.Length && IsIdentChar(Buffer[end]) || Position > 0 && IsIdentChar(Buffer[Position - 1]))
            return false;
      }

      Position += text.Length;
      return true;
   }

   protected bool ParseChar(char c)
   {
      if (Eof || Current != c)
         return false;
      Position++;
      return true;
   }

   protected bool ParseAny()
   {
      if (Eof)
         return false;
      Position++;
      return true;
   }

   protected bool ParseAnyExcept(char[] chars)
   {
      if (Eof || Array.IndexOf(chars, Current) >= 0)
         return false;
      Position++;
      return true;
   }

   /// <summary> One line end: \r\n, \n or \r. </summary>
   protected bool ParseNewLine()
   {
      return ParseStr("\r\n") || ParseChar('\n') || ParseChar('\r');
   }

   /// <summary> One white-space char that is not a line end. </summary>
   protected bool ParseSpace()
   {
      if (Eof || Current == '\r' || Current == '\n' || !char.IsWhiteSpace(Current))
         return false;
      Position++;
      return true;
   }

   /// <summary> Skips white space, line ends included; true when there was any. </summary>
   protected bool SkipBlanks()
   {
      int start = Position;
      while (!Eof && char.IsWhiteSpace(Current))
         Position++;
      return Position > start;
   }

   /// <summary> A letter or '_' followed by letters, digits or '_'. </summary>
   protected bool ParseIdent(out string ident)
   {
      ident = null;
      if (Eof || !(char.IsLetter(Current) || Current == '_'))
         return false;
      int start = Position;
      while (!Eof && IsIdentChar(Current))
         Position++;
      ident = GetParsed(start);
      return true;
   }

   protected bool ParseDigits(ref int value)
   {
      int start = Position;
      while (!Eof && char.IsAsciiDigit(Current))
         Position++;
      if (Position == start)
         return false;
      value = int.Parse(GetParsed(start));
      return true;
   }

   /// <summary> A literal in the quote char, a doubled quote standing for one; gives the text without quotes. </summary>
   protected bool ParseStringLiteral(char quote, ref string literal)
   {
      int start = Position;
      if (!ParseChar(quote))
         return false;
      var sb = new System.Text.StringBuilder();
      while (true)
      {
         if (Eof)
         {
            Position = start;
            ThrowParserException("unterminated string literal");
         }
         if (ParseChar(quote))
         {
            if (!ParseChar(quote))
               break;
            sb.Append(quote);
         }
         else
            sb.Append(Buffer[Position++]);
      }
      literal = sb.ToString();
      return true;
   }

   protected bool Optional(bool parsed) => true;

   protected bool Expected(bool parsed, string message)
   {
      if (!parsed)
         ThrowParserException(message);
      return true;
   }

   protected bool Expected(Func<bool> parse, string message) => Expected(parse(), message);

   protected bool OneOrMore(Func<bool> parse)
   {
      if (!parse())
         return false;
      while (parse())
      {
      }
      return true;
   }

   /// <summary> Runs the rule and moves back to where it started if it fails. </summary>
   protected bool Group(Func<bool> parse)
   {
      int start = Position;
      return RestorePosition(parse(), start);
   }

   protected bool RestorePosition(bool success, int position)
   {
      if (!success)
         Position = position;
      return success;
   }

   protected string GetParsed(int start) => Buffer.Substring(start, Position - start);

   protected void ThrowParserException(string message)
   {
      throw new FormatException($"{message} (position {Position})");
   }
}
