/*
 * Rebuilds a Model from the binary layout that ModelWriter produces: model attributes, then
 * objects, then links as parent and child indexes, then an optional block of link entries.
 * Integers are 32-bit little-endian, and each string is a UTF-16 code-unit count followed by
 * UTF-16LE bytes. Objects and links are found through dictionaries keyed by the file's indexes, so
 * each link must come after the objects it names.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Welletec.Plm.CommonModel
{
    internal class ModelReader: IDisposable
    {
        public readonly BinaryReader _reader;

        public ModelReader(Stream strm)
        {
            _reader = new BinaryReader(strm, Encoding.Unicode);
        }

        public void Dispose()
        {
            _reader.Dispose();
        }

        public Model Read()
        {
            Model result = new Model();
            LoadAttributes(result.Properties);
            int objectCount = ReadInt();
            // A repeated index in the file makes Add throw ArgumentException, and a link that
            // names an unknown index throws KeyNotFoundException.
            Dictionary<int, MObject> objs = new Dictionary<int, MObject>(objectCount);
            for (int i = 0; i < objectCount; i++)
            {
                int index = ReadInt();
                // The constructor appends to result.Objects, so Index follows read order, not the
                // stored index.
                MObject obj = new MObject(result);
                LoadAttributes(obj.Properties);
                objs.Add(index, obj);
            }
            int linkCount = ReadInt();
            Dictionary<int, MLink> links = new Dictionary<int, MLink>(linkCount);
            for (int i = 0; i < linkCount; i++)
            {
                int parentIndex = ReadInt();
                int childIndex = ReadInt();
                // Calling AddLink in file order rebuilds each parent's Links in written order, and
                // children's ReverseLinks follow that same order.
                MLink link = objs[parentIndex].AddLink(objs[childIndex]);
                links.Add(i, link);
                LoadAttributes(link.Properties);
            }
            // The writer emits this block only when entries exist, so reaching the end of the
            // stream here means there are none.
            if (!Eof())
            {
                int entryCount = ReadInt();
                for (int i = 0; i < entryCount; i++)
                {
                    int linkIndex = ReadInt();
                    LinkEntry entry = links[linkIndex].AddEntry();
                    LoadAttributes(entry.Properties);
                }
            }
            return result;
        }

        private bool Eof()
        {
            // Reads Length and Position, so the stream must be seekable.
            return _reader.BaseStream.Position == _reader.BaseStream.Length;
        }

        private void LoadAttributes(PropertyCollection properties)
        {
            int attributeCount = ReadInt();
            for (int i = 0; i < attributeCount; i++)
            {
                string name = ReadString();
                string value = ReadString();
                Property attr = new Property(name) { Value = value };
                attr.ReadOnly = ReadBool();
                attr.Mandatory = ReadBool();
                attr.IDUnit = ReadString();
                attr.IDNature = ReadString();
                // When names repeat, ignoring letter case, the first one read is kept.
                if (!properties.Contains(name))
                {
                    properties.Add(attr);
                }
            }
            int blobCount = ReadInt();
            for (int i = 0; i < blobCount; i++)
            {
                string name = ReadString();
                int type = ReadInt();
                object value = ReadBlobValue();
                // A name already loaded as a non-blob gets this blob type and value added; if it
                // is already a blob, the new value is dropped.
                if (properties.TryGetValue(name, out var attr))
                {
                    // attr уже может быть загружен, поэтому будем переопределять его содержимое
                    if(!attr.IsBlob)
                    {
                        attr.BlobType = type;
                        attr.BlobValue = value;
                    }
                }
                else
                {
                    properties.Add(new Property(name) { BlobType = type, BlobValue = value }); 
                }
            }
        }

        private bool ReadBool()
        {
            return _reader.ReadInt32() != 0;
        }

        private int ReadInt()
        {
            return _reader.ReadInt32();
        }

        private string ReadString()
        {
            // Length counts UTF-16 code units, so 3 means 6 bytes; 0 returns an empty string, so a
            // null written by ModelWriter comes back as "".
            var length = ReadInt();
            if (length != 0)
            {
                var bytes = _reader.ReadBytes(length * 2);
                return Encoding.Unicode.GetString(bytes);
            }
            return string.Empty;
        }

        private object ReadBlobValue()
        {
            // The value carries its own VarEnum tag, separate from the BlobType int read just
            // before it.
            VarEnum type = (VarEnum)ReadInt();
            if (type == VarEnum.VT_EMPTY || type == VarEnum.VT_NULL)
            {
                return null;
            }
            else if ((type & VarEnum.VT_ARRAY) == VarEnum.VT_ARRAY)
            {
                // Reads the dimension count, a discarded int, the element count and another
                // discarded int; only one-dimensional byte arrays pass.
                int dim = ReadInt();
                ReadInt();
                int size = ReadInt();
                ReadInt();
                if (dim != 1)
                {
                    throw new System.Exception("type not supported");
                }
                VarEnum baseType = type ^ VarEnum.VT_ARRAY;
                if (baseType != VarEnum.VT_UI1)
                {
                    throw new System.Exception("type not supported");
                }
                return _reader.ReadBytes(size);
            }
            else if (type == VarEnum.VT_BSTR)
            {
                return ReadString();
            }
            else
            {
                throw new System.Exception("type not supported");
            }
        }
    }
}
