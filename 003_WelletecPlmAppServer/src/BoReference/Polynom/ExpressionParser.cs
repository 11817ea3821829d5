/*
 * Parses one reference expression into a BoExpression: a class name, then a sequence of .Name or
 * .Name[Property] steps. Any other text raises a parser exception.
 */
using Welletec.Plm.Common;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.BoReference.Polynom
{
    internal class ExpressionParser : ParserBase
    {
        /// <summary>
        /// Names stop at '[', ']' or '.', while a bracketed property name stops only at brackets
        /// and so may contain dots.
        /// </summary>
        private static char[] NameExceptChars = ['[', ']', '.'];
        private static char[] PropertyNameExceptChars = ['[', ']'];

        public ExpressionParser(string buffer)
            : base(buffer)
        {
        }

        private bool ParseName(out string name)
        {
            var start = Position;
            Expected(() => OneOrMore(() => ParseAnyExcept(NameExceptChars)),
                "name expected");
            name = GetParsed(start);
            return true;
        }

        private bool ParsePropertyName(out string name)
        {
            var start = Position;
            Expected(() => OneOrMore(() => ParseAnyExcept(PropertyNameExceptChars)),
                "name expected");
            name = GetParsed(start);
            return true;
        }

        private bool ParseIndexExpression(out string name, out string value)
        {
            name = value = null;
            var start = Position;
			// start is passed to RestorePosition so that a failed match, such as .Name with no
			// following '[', can be retried by the plain .Name branch in Parse from the same dot.
			return RestorePosition(ParseChar('.') && ParseName(out name) && ParseChar('[') &&
                ParsePropertyName(out value) && Expected(() => ParseChar(']'), "] expected"), start);
        }

        /// <summary>
        /// For example, Item.Mass[Value].Unit gives ClassId Item, then NameValueAccessor(Mass,
        /// Value), then NameAccessor(Unit).
        /// </summary>
        public BoExpression Parse()
        {
            string classId;
            Expected(ParseName(out classId), "Class expected");
            var operations = new List<BoOperation>();
            while (!Eof)
            {
                string attr, value;
                if (ParseIndexExpression(out attr, out value))
                {
                    operations.Add(new NameValueAccessor(attr, value));
                }
                else if (ParseChar('.') && ParseName(out attr))
                {
                    operations.Add(new NameAccessor(attr));
                }
                else ThrowParserException(". or [ expected");
            }

			return new BoExpression
			{
				ClassId = classId,
				Operations = operations,
			};
		}
    }
}
