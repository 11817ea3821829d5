/*
 * Defines the request and result shapes for fetching spec info by type id and key attribute. A
 * request names a Consumer and a list of type and key pairs. Each result row returns spec bytes,
 * an error code, and the type id and key attribute it answers.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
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
    
    /// <summary>
    /// Unlike the other spec-info rows, this one has no _ID column, so the echoed TypeId and
    /// KeyAttribute are what tie a row to a requested pair. SpecInfo has no Column tag; only
    /// SpecInfoBytes has one.
    /// </summary>
    public class GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto
    {
        /// <summary>
        /// Строка состава
        /// </summary>
        [Column("_SPEC_INFO")]
        [JsonIgnore]
        public byte[] SpecInfoBytes { get; set; }

        /// <summary>
        /// Строка состава
        /// </summary>
        public string SpecInfo { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [Column("_ERR_CODE")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Ид типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int TypeId { get; set; }

        /// <summary>
        /// Ключевой атрибут
        /// </summary>
        [Column("_KEY_ATTR")]
        public string KeyAttribute { get; set; }
    }
}
