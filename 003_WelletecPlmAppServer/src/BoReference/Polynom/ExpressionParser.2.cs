/*
 * Parses path expressions of the form Class followed by any number of .Name or .Name[Value] steps
 * into a BoExpression, using ParserBase's scanning helpers. Example: "Part.Dims[Length].Value"
 * gives ClassId "Part", then NameValueAccessor(Dims, Length) and NameAccessor(Value).
 */
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.BoReference.Polynom;

internal class ExpressionParser : ParserBase
{
    public ExpressionParser(string buffer) : base(buffer)
    {
    }

    private bool ParseName(out string name)
    {
        var start = Position;
        Expected(() => OneOrMore(() => ParseAnyExcept(NameExceptChars)), "name expected");
        name = GetParsed(start);
        return true;
    }

    private bool ParsePropertyName(out string name)
    {
        var start = Position;
        Expected(() => OneOrMore(() => ParseAnyExcept(PropertyNameExceptChars)), "name expected");
        name = GetParsed(start);
        return true;
    }

    /// <summary>
    /// Plain names stop at '[', ']' and '.', while bracketed values stop only at brackets, so a
    /// value such as "a.b" is read whole.
    /// </summary>
    private static char[] NameExceptChars = { '[', ']', '.' };
    private static char[] PropertyNameExceptChars = { '[', ']' };

    private bool ParseIndexExpression(out string name, out string value)
    {
        name = value = null;

        // The bracketed form is tried first from a saved position; on a mismatch the position is
        // restored so the plain .Name branch can reread the same dot. Once '[' has matched, a
        // missing ']' is reported instead.
        var savedPos = Position;
        var success = ParseChar('.')
                      && ParseName(out name)
                      && ParseChar('[') && ParsePropertyName(out value) && Expected(() => ParseChar(']'), "] expected");

        return RestorePosition(success, savedPos);
    }

    public BoExpression Parse()
    {
        Expected(ParseName(out var classId), "Class expected");
        var operations = new System.Collections.Generic.List<BoOperation>();

        while (!Eof)
        {
            if (ParseIndexExpression(out var name, out var propName))
                operations.Add(new NameValueAccessor(name, propName));
            else if (ParseChar('.')
                     && ParseName(out name))
                operations.Add(new NameAccessor(name));
            else
                ThrowParserException(". or [ expected");
        }

        return new BoExpression { ClassId = classId, Operations = operations };
    }
}
