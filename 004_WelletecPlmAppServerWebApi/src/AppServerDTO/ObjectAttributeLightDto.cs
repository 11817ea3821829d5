/*
 * Gives a reduced attribute shape with an owner id; the object form and the link form differ only
 * in the column name that the owner id carries.
 */
using Welletec.Plm.Common.Mapping;
using System.Numerics;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class ObjectAttributeLightDto
    {
        [Column("_ID_VERSION")]
        public virtual int idOwner { get; set; }

        [Column("_ID")]
        public int id { get; set; }

        [Column("_NAME")]
        public string name { get; set; }

        [Column("_VALUE")]
        public string? value { get; set; }

        [Column("_ID_UNIT")]
        public string idUnit { get; set; }

        [Column("_UNIT")]
        public string unit { get; set; }
    }

    /// <summary>
    /// Overriding idOwner lets the link form tag it with _ID_LINK instead of _ID_VERSION while it
    /// keeps every other property.
    /// </summary>
    public class LinkAttributeLightDto : ObjectAttributeLightDto
    {
        [Column("_ID_LINK")]
        public override int idOwner { get; set; }
    }
}
