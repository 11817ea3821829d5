/*
 * Holds a named attribute value being compared; the name is fixed at construction, while the
 * value, the blob type (default 0) and the status stay settable.
 */
namespace Welletec.Plm.AppServer.MainSystem.Compared;

public class PdmAttribute
{
    public PdmAttribute(string name, AttrValue attrValue, int blobType = 0)
    {
        Name    = name;
        Value   = attrValue;
        BlobType = blobType;
    }

    public string Name { get; }
    public AttrValue Value { get; set; }
    public int BlobType { get; set; }
    public int Status { get; set; }
}
