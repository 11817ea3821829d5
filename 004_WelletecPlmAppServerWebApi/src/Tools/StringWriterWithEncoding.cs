/*
 * A StringWriter whose Encoding reports the encoding passed in, instead of StringWriter's default
 * UTF-16.
 */
using System.IO;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Tools
{
    public class StringWriterWithEncoding : StringWriter
    {
        public StringWriterWithEncoding(Encoding encoding)
        {
            Encoding = encoding;
        }

        public override Encoding Encoding { get; }
    }
}
