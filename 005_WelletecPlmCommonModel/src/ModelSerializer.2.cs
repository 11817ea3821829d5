/*
 * Converts a Model to the binary format and back; ModelSerializer wraps streams and byte arrays
 * around ModelWriter and ModelReader. The writer emits model properties, then each object's
 * position and properties, then each link as parent and child positions plus its properties. Each
 * property section is a plain list followed by a blob list. Positions come from the Objects list,
 * so a round trip rebuilds the objects in the same order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Welletec.Plm.CommonModel;

public static class ModelSerializer
{
    public static Model Deserialize(byte[] bytes)
    {
        using var strm = new MemoryStream(bytes);
        return Deserialize(strm);
    }

    public static Model Deserialize(Stream strm)
    {
        // Disposing the reader also closes strm, because the BinaryReader is not created with
        // leaveOpen.
        using var reader = new ModelReader(strm);
        return reader.Read();
    }

    public static void Serialize(Stream strm, Model model)
    {
        // Disposing the writer flushes and closes strm as well.
        using var writter = new ModelWriter(strm);
        writter.Write(model);
    }

    public static byte[] Serialize(Model model)
    {
        using var strm = new MemoryStream();
        Serialize(strm, model);
        // MemoryStream.ToArray still works after the writer's disposal has closed the stream.
        return strm.ToArray();
    }
}

internal class ModelWriter : System.IDisposable
{
    private readonly BinaryWriter _writer;

    public ModelWriter(Stream strm)
    {
        _writer = new BinaryWriter(strm, Encoding.Unicode);
    }

    public void Dispose() => _writer.Dispose();

    public void Write(Model model)
    {
        WriteAttributes(model.Properties);
        // Maps each object to its position so that links can be written as index pairs.
        var indexes = new Dictionary<MObject, int>(model.Objects.Count);
        WriteInt(model.Objects.Count);
        for (var i = 0; i < model.Objects.Count; i++)
        {
            var obj = model.Objects[i];
            WriteInt(i);
            WriteAttributes(obj.Properties);
            indexes.Add(obj, i);
        }

        // The count precedes the links, so it is computed up front as the total of every object's
        // outgoing Links. The loop below writes each link once, from its parent.
        WriteInt(model.Objects.Sum(x => x.Links?.Count ?? 0));
        foreach (var edge in model.Objects
                     .SelectMany(x => (IEnumerable<Link>) x.Links))
        {
            WriteInt(indexes[edge.Parent]);
            WriteInt(indexes[edge.Child]);
            WriteAttributes(edge.Properties);
        }

        _writer.Flush();
    }

    /// <summary>
    /// Properties whose IsBlob is false go into the plain list, and their BlobType and BlobValue
    /// are not written.
    /// </summary>
    private void WriteAttributes(PropertyCollection properties)
    {
        var attributes = properties.Values.Where(x => !x.IsBlob);
        WriteInt(attributes.Count());
        foreach (var attribute in attributes)
        {
            WriteString(attribute.Name);
            WriteString(attribute.Value);
            WriterBool(attribute.ReadOnly);
            WriterBool(attribute.Mandatory);
            WriteString(attribute.IDUnit);
            WriteString(attribute.IDNature);
        } 
         
        var blobAttributes = properties.Values.Where(x => x.IsBlob);
        WriteInt(blobAttributes.Count());
        foreach (var attribute in blobAttributes)
        {
            WriteString(attribute.Name);
            WriteInt(attribute.BlobType);
            WriteBlobValue(attribute.BlobValue);
        }
    }

    /// <summary>
    /// True is written as -1 and false as 0.
    /// </summary>
    private void WriterBool(bool value) => WriteInt(value ? -1 : 0);

    private void WriteInt(int value) => _writer.Write(value);

    private void WriteString(string value)
    {
        // Writes the UTF-16 code-unit count followed by twice that many bytes; null and empty
        // strings both write 0 and no bytes.
        var count = value?.Length ?? 0;
        _writer.Write(count);
        if (count > 0)
        {
            _writer.Write(Encoding.Unicode.GetBytes(value));
        }
    }

    private void WriteVarEnum(VarEnum varType) => WriteInt((int)varType);

    /// <summary>
    /// Null is written as the empty tag and DBNull as the null tag; both read back as null. A byte
    /// array is written as a one-dimensional array header plus its bytes, and a string as a tagged
    /// string. Any other type throws.
    /// </summary>
    private void WriteBlobValue(object value)
    {
        if (value == null)
        {
            WriteVarEnum(VarEnum.VT_EMPTY);
            return;
        }
        if (value == System.DBNull.Value)
        {
            WriteVarEnum(VarEnum.VT_NULL);
            return;
        }
        if (value is System.Array)
        {
            if (value is not byte[] bytes)
            {
                throw new System.Exception("unsupported type");
            }

            WriteVarEnum(VarEnum.VT_ARRAY | VarEnum.VT_UI1);
            WriteInt(1);
            WriteInt(1);
            WriteInt(bytes.Length);
            WriteInt(0);
            _writer.Write(bytes);
            return;
        }

        if (value is string)
        {
            WriteVarEnum(VarEnum.VT_BSTR);
            WriteString((string)value);
            return;
        }

        throw new System.Exception("unsupported type");
    }
}
