/*
 * Writes a Model in the binary layout that ModelReader reads: model attributes, objects indexed by
 * position, links as parent and child index pairs, and, only when any exist, entries tagged with
 * their link's position. Integers are 32-bit little-endian, and strings are length-prefixed
 * UTF-16LE.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Welletec.Plm.CommonModel
{
    internal class ModelWriter: IDisposable
    {
        private readonly BinaryWriter _writer;

        public ModelWriter(Stream strm)
        {
            _writer = new BinaryWriter(strm, Encoding.Unicode);
        }

        public void Dispose()
        {
            _writer.Dispose();
        }

        public void Write(Model model)
        {
            WriteAttributes(model.Properties);
            // Keys are MObject references, so each link end must be in model.Objects or the lookup
            // throws KeyNotFoundException.
            var objIndexes = new Dictionary<MObject, int>(model.Objects.Count);
            WriteInt(model.Objects.Count);
            for (var i = 0; i < model.Objects.Count; i++)
            {
                var obj = model.Objects[i];
                WriteInt(i);
                WriteAttributes(obj.Properties);
                objIndexes.Add(obj, i);
            }
            int linkCount = model.Objects.Sum(x => x.Links.Count);
            // Flattening the objects in order, then each object's Links in order, fixes the link
            // numbering that entries use: object 0 with links a and b and object 1 with link c
            // give a=0, b=1, c=2.
            List<MLink> links = model.Objects.SelectMany(x => x.Links).ToList();
            WriteInt(linkCount);
            for (int i = 0; i < linkCount; i++)
            {
                int parentIndex = objIndexes[links[i].Parent];
                int childIndex = objIndexes[links[i].Child];
                WriteInt(parentIndex);
                WriteInt(childIndex);
                WriteAttributes(links[i].Properties);
            }
            int entryCount = model.Objects.SelectMany(x => x.Links).SelectMany(x => x.Entries).Count();
            // With no entries nothing is written, and the reader takes the end of the stream as
            // zero entries.
            if (entryCount > 0)
            {
                WriteInt(entryCount);
                foreach (var entry in model.Objects.SelectMany(x => x.Links).SelectMany(x => x.Entries))
                {
                    // FindIndex compares by reference and returns the link's position in the
                    // flattened list.
                    WriteInt(links.FindIndex(x => x == entry.Link));
                    WriteAttributes(entry.Properties);
                }
            }
            _writer.Flush();
        }

        private void WriteAttributes(PropertyCollection properties)
        {
            // Each property goes into one section: a non-blob with its value, flags, unit and
            // nature, or a blob with its name, BlobType and tagged value, so a blob's text Value
            // and flags are not stored.
            var attributes = properties.Values.Where(x => !x.IsBlob);
            WriteInt(attributes.Count());
            foreach (var attr in attributes)
            {
                WriteString(attr.Name);
                WriteString(attr.Value);
                WriteBool(attr.ReadOnly);
                WriteBool(attr.Mandatory);
                WriteString(attr.IDUnit);
                WriteString(attr.IDNature);
            }
            var blobAttributes = properties.Values.Where(x => x.IsBlob);
            WriteInt(blobAttributes.Count());
            foreach (var attr in blobAttributes)
            {
                WriteString(attr.Name);
                WriteInt(attr.BlobType);
                WriteBlobValue(attr.BlobValue);
            }
        }

        private void WriteBool(bool value)
        {
            // True is written as -1, and the reader takes any nonzero value as true.
            WriteInt(value ? -1 : 0);
        }

        private void WriteInt(int value)
        {
            _writer.Write(value);
        }

        private void WriteString(string value)
        {
            // Null and empty both write length 0, so both read back as "".
            int length = value?.Length ?? 0;
            _writer.Write(length);
            if (length > 0)
            {
                _writer.Write(Encoding.Unicode.GetBytes(value!));
            }
        }

        private void WriteVarEnum(VarEnum varType)
        {
            WriteInt((int)varType);
        }

        private void WriteBlobValue(object value)
        {
            if (value == null)
            {
                WriteVarEnum(VarEnum.VT_EMPTY);
            }
            else if (value == DBNull.Value)
            {
                WriteVarEnum(VarEnum.VT_NULL);
            }
            else if (value is Array)
            {
                // Only byte arrays are supported, and any other array type throws.
                byte[] array = value as byte[];
                if (array == null)
                {
                    throw new System.Exception("unsupported type");
                }
                WriteVarEnum(VarEnum.VT_UI1 | VarEnum.VT_ARRAY);
                // Writes the array header: 1, 1, the element count and 0. ModelReader checks the
                // first value and uses the count.
                WriteInt(1);
                WriteInt(1);
                WriteInt(array.Length);
                WriteInt(0);
                _writer.Write(array);
            }
            else if (value is string)
            {
                WriteVarEnum(VarEnum.VT_BSTR);
                WriteString((string)value);
            }
            else
            {
                throw new System.Exception("unsupported type");
            }
        }
    }
}
