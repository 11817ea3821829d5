/*
 * Holds the in-memory Model, which is an ordered list of MObjects plus model-level properties. It
 * also holds the property-name constants used across the model, small helper extensions, and
 * ModelReader, which rebuilds a Model from the binary format ModelWriter produces. The reader
 * reads model properties, then each object as a file index followed by its properties, then each
 * link as parent and child file indexes followed by its properties. Counts and lengths are
 * little-endian 32-bit integers, and strings are UTF-16; a negative count or length throws
 * InvalidDataException.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Welletec.Plm.CommonModel;

public class Model
{
    /// <summary>
    /// The list is in creation order; MObject.Index and the positions ModelWriter writes both
    /// depend on it.
    /// </summary>
    private List<MObject> _objects = new();

    public IReadOnlyList<MObject> Objects => _objects;

    public PropertyCollection Properties { get; } = new();

    /// <summary>
    /// Appends, so an object's position equals the Index computed in its constructor.
    /// </summary>
    internal void AddObject(MObject obj) => _objects.Add(obj);

    /// <summary>
    /// Drops the objects and the model properties; the removed MObjects keep their own links.
    /// </summary>
    public void Clear()
    {
        _objects.Clear();
        Properties.Clear();
    }
}

/// <summary>
/// Property names and standard values used as keys in PropertyCollection. Lookups there ignore
/// case, so the casing of these keys does not affect matching.
/// </summary>
public static class CommonModelNames
{
    public const string TRUE = "TRUE";
    public const string FALSE = "FALSE";
    public const string TYPE = "TYPE";
    public const string PRODUCT = "PRODUCT";
    public const string VERSION = "VERSION";
    public const string STATE = "STATE";
    public const string ACCESSLEVEL = "ACCESSLEVEL";
    public const string LOCK_ID = "LOCK_ID";
    public const string LOCKED = "LOCKED";
    public const string LOCK_NAME = "LOCK_NAME";
    public const string LOCK_FULLNAME = "LOCK_FULLNAME";
    public const string CHANGE_GROUP = "CHANGE_GROUP";
    public const string CHANGE_VARIANT = "CHANGE_VARIANT";
    public const string NAME = "NAME";
    public const string ACTIVE = "ACTIVE";
    public const string CHANGE_TYPE = "CHANGE_TYPE";
    public const string DEFAULT = "DEFAULT";
    public const string INVERSE = "INVERSE";
    public const string REQ_RETURN = "REQ_RETURN";
    public const string REQ_BLOBS = "REQ_BLOBS";
    public const string GET_CHANGE_GROUPS = "GET_CHANGE_GROUPS";
    public const string DISPLAYNAME = "DISPLAYNAME";
    public const string DOCUMENT = "DOCUMENT";
    public const string SKIP = "SKIP";
    public const string SVDATETIME = "SVDATETIME";
    public const string SVREVID = "SVREVID";
    public const string SVEXT = "SVEXT";
    public const string FILENAME = "FILENAME";
    public const string FILEPATH = "FILEPATH";
    public const string MODIFIED = "MODIFIED";
    public const string UTC_FILEDATE = "UTC_FILEDATE";
    public const string EXCLUDED = "EXCLUDED";
    public const string QUANTITY_MIN = "QUANTITY_MIN";
    public const string QUANTITY_MAX = "QUANTITY";
    public const string MAIN_OBJECT = "MAIN_OBJECT";
    public const string CHANGE_AFFECTS_ON_LINK = "CHANGE_AFFECTS_ON";
    public const string CHANGE_CONTAINS_LINK = "CHANGE_CONTAINS";
    public const string DOCUMENT_FILE_LINK = "Document-File link";
    public const string DOCUMENT_PREVIEWFILE_LINK = "Document-PreviewFile Link";
    public const string ORIGINAL_ATTR_VALUE_PREFIX = "ORIGINAL_";
    /// <summary>
    /// Resolves to ORIGINAL_PRODUCT at compile time.
    /// </summary>
    public const string ORIGINAL_PRODUCT = ORIGINAL_ATTR_VALUE_PREFIX + PRODUCT;

    public const string EFFECTIVITY_OBJECT_TYPE = "DynamicStructure";
    public const string EFFECTIVITY_PARAMS_LINK_NAME = "Parameters";
    public const string STATE_CONDITION = "StateCondition";
    public const string ANY_VALUE = "ANY_VALUE";
    public const string RULE_ID = "RULE_ID";
    public const string FINAL_PRODUCT_ID = "FINAL_PRODUCT_ID";
    public const string PATH_IN_TREE = "PATH_IN_TREE";
    public const string FIXED_CONTEXT_ID = "FIXED_CONTEXT_ID";
    public const string RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS = "RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS";
    public const string FIX_STRUCTURE = "FIX_STRUCTURE";
    public const string USE_INTEGRATION_CONTEXT = "USE_INTEGRATION_CONTEXT";
    public const string STRUCTURE_CONFLICT = "STRUCTURE_CONFLICT";
    public const string VERSION_CONFLICT = "VERSION_CONFLICT";
    public const string PATH_TO_OBJECT = "PATH_TO_OBJECT";
    public const string VERSION_IN_MODEL = "VERSION_IN_MODEL";
    public const string VERSION_IN_TREE = "VERSION_IN_TREE";
    public const string NO_VERSIONS_SELECTED = "Версия не подобрана";
    public const string NO_VERSIONS_PASSED = "NO_VERSIONS_PASSED";

    public const string INSERT_IDS = "Идентификаторы вставок";
    public const string PLACEMENT = "Placement";
    public const string PRESENTATION_IDS = "Идентификаторы представлений";
    public const string PRESENTATION_ID = "Идентификатор представления";
    public const string EXT_FILE = "Тип файла";
    public const string LINK_PREVIEW_FILENAME = "Link-PreviewFilename";

    /// <summary>
    /// The comparison is ordinal and ignores case; null or any other text gives false.
    /// </summary>
    public static bool IsTrue(string prop)
    {
        return string.Equals(prop, TRUE, System.StringComparison.OrdinalIgnoreCase);
    }
}

public static class ModelExtensions
{
    /// <summary>
    /// Goes through MObject.AddLink, so the null and same-model checks still apply, then stores
    /// linkType as the link's TYPE property.
    /// </summary>
    public static Link AddLink(this MObject parent, MObject child, string linkType)
    {
        var link = parent.AddLink(child);
        link.Type = linkType;
        return link;
    }

    /// <summary>
    /// Throws on a null receiver. Callers here put a constant first, so a missing property, which
    /// reads as null, simply compares false.
    /// </summary>
    internal static bool EqualsIgnoreCase(this string first, string second) =>
        first.Equals(second, System.StringComparison.OrdinalIgnoreCase);
}

internal class ModelReader : System.IDisposable
{
    public readonly BinaryReader _reader;

    /// <summary>
    /// Encoding.Unicode only affects BinaryReader's own char and string methods; strings are
    /// decoded separately in ReadString.
    /// </summary>
    public ModelReader(Stream strm)
    {
        _reader = new BinaryReader(strm, Encoding.Unicode);
    }

    public void Dispose() => _reader.Dispose();

    public Model Read()
    {
        var model = new Model();
        LoadAttributes(model.Properties);
        var objectCount = ReadCount();
        // Maps the index stored in the file to the new object. This index can differ from
        // MObject.Index, which follows creation order. A repeated file index makes Dictionary.Add
        // throw.
        var objects = new Dictionary<int, MObject>();
        for (var i = 0; i < objectCount; i++)
        {
            var index = ReadInt();
            var obj = new MObject(model);
            LoadAttributes(obj.Properties);
            objects.Add(index, obj);
        }

        var linkCount = ReadCount();
        for (var i = 0; i < linkCount; i++)
        {
            var srcIndex = ReadInt();
            var dstIndex = ReadInt();
            // A link whose index matches no object read above throws KeyNotFoundException.
            var edge = objects[srcIndex].AddLink(objects[dstIndex]);
            LoadAttributes(edge.Properties);
        }

        return model;
    }

    /// <summary>
    /// Reads plain properties and then blob properties, in the same order ModelWriter writes them.
    /// </summary>
    private void LoadAttributes(PropertyCollection properties)
    {
        var propertyCount = ReadCount();
        for (var i = 0; i < propertyCount; i++)
        {
            var name = ReadString();
            var value = ReadString();
            // Object initializers run in textual order, so the stream supplies read-only,
            // mandatory, unit and nature in that sequence after the name and value.
            var property = new Property(name)
            {
                Value = value,
                ReadOnly = ReadBool(),
                Mandatory = ReadBool(),
                IDUnit = ReadString(),
                IDNature = ReadString(),
            };
            // On a repeated name the first occurrence wins. Later duplicates are still read in
            // full so that the stream stays aligned.
            if (!properties.Contains(name))
            {
                properties.Add(property);
            }
        }

        var blobPropertyCount = ReadCount();
        for (var i = 0; i < blobPropertyCount; i++)
        {
            var name = ReadString();
            var blobType = ReadInt();
            var blobValue = ReadBlobValue();
            // A blob for a name already read as a plain property is merged into that property,
            // which keeps its value. If the existing property already counts as a blob, the new
            // blob data is read but discarded.
            if (properties.TryGetValue(name, out var prop))
            {
                if (!prop.IsBlob)
                {
                    prop.BlobType = blobType;
                    prop.BlobValue = blobValue;
                }
            }
            else
            {
                properties.Add(new Property(name) {BlobType = blobType, BlobValue = blobValue});
            }
        }
    }

    /// <summary>
    /// Any nonzero value counts as true; ModelWriter writes -1 for true.
    /// </summary>
    private bool ReadBool() => _reader.ReadInt32() != 0;

    private int ReadInt() => _reader.ReadInt32();

    private int ReadCount()
    {
        var count = ReadInt();
        if (count < 0)
        {
            throw new InvalidDataException("invalid count");
        }

        return count;
    }

    private byte[] ReadBytes(int count)
    {
        if (count < 0)
        {
            throw new InvalidDataException("invalid length");
        }

        var stream = _reader.BaseStream;
        // On a seekable stream, a length larger than the remaining data throws before any buffer
        // is allocated; e.g. with 100 bytes left, a count of 200 throws EndOfStreamException.
        if (stream.CanSeek && count > stream.Length - stream.Position)
        {
            throw new EndOfStreamException();
        }

        return _reader.ReadBytes(count);
    }

    private string ReadString()
    {
        var count = ReadInt();
        // The length counts UTF-16 code units, so the byte count is twice the length. The cap at
        // int.MaxValue / 2 keeps count * 2 from overflowing. For example, a length of 3 reads 6
        // bytes.
        if (count < 0 || count > int.MaxValue / 2)
        {
            throw new InvalidDataException("invalid string length");
        }

        // A zero length yields an empty string, so a null that ModelWriter wrote as 0 comes back
        // as empty.
        return count == 0 ? string.Empty : Encoding.Unicode.GetString(ReadBytes(count * 2));
    }

    /// <summary>
    /// Reads a type tag and then the value. Only the empty or null tags, one-dimensional byte
    /// arrays, and strings are accepted, which matches what ModelWriter emits.
    /// </summary>
    private object ReadBlobValue()
    {
        var varType = (VarEnum)ReadInt();
        if (varType == VarEnum.VT_EMPTY || varType == VarEnum.VT_NULL)
        {
            return null;
        }

        // The array header is four ints: the dimension count, an unused int, the element count,
        // and another unused int. ModelWriter writes 1, 1, length, 0.
        if ((varType & VarEnum.VT_ARRAY) == VarEnum.VT_ARRAY)
        {
            var dim = ReadInt();
            ReadInt();
            var length = ReadInt();
            ReadInt();
            if (dim != 1)
            {
                throw new System.Exception("type not supported");
            }

            // XOR clears the array flag and leaves the element type, which must be unsigned byte.
            if ((varType ^ VarEnum.VT_ARRAY) != VarEnum.VT_UI1)
            {
                throw new System.Exception("type not supported");
            }

            return ReadBytes(length);
        }
        
        if (varType == VarEnum.VT_BSTR)
        {
            return ReadString();
        }

        throw new System.Exception("type not supported");
    }
}
