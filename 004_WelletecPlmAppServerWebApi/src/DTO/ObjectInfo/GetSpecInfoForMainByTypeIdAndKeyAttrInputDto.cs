/*
 * Request body that names a consumer and lists mains, each given by a type id and a key attribute.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetSpecInfoForMainByTypeIdAndKeyAttrInputDto
{
    public string Consumer { get; set; }
    public TypeIdAndKeyAttribute[] Mains { get; set; }
}

public class TypeIdAndKeyAttribute
{
    public int IdType { get; set; }
    public string KeyAttribute { get; set; }
}
