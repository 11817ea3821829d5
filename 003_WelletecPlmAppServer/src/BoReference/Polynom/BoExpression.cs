/*
 * Parsed form of one reference expression: a class id followed by ordered steps, each either a
 * plain name or a name paired with a bracketed value.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.BoReference.Polynom
{
    internal class BoExpression
    {
        public string ClassId { get; set; }
        public List<BoOperation> Operations { get; set; }
    }

    internal abstract class BoOperation
    {
    }

    internal class NameAccessor : BoOperation
    {
        public NameAccessor(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal class NameValueAccessor : BoOperation
    {
        public NameValueAccessor(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }
}
