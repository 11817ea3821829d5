/*
 * One attribute-definition result row: id, name, attribute type, default value, list, and the
 * system, access, list-only, obligatory and copy-on-create flags, each bound to a result column.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode12OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_DEFAULT")]
        public string? Default { get; set; }
        [Column("_LIST")]
        public string? List { get; set; }
        [Column("_SYSTEM")]
        public int System { get; set; }
        /// <summary>
        /// AccessLevel is a plain int here, while V3_GetInfoAboutTypeMode12OutputDto reads the same
        /// column into AccessLevels.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_ONLYLISTITEMS")]
        public int OnlyListItems { get; set; }
        [Column("_OBLIGATORY")]
        public int Obligatory { get; set; }
        [Column("_OBJECTATTRIBUTENAME")]
        public string ObjectAttributeName { get; set; }
        /// <summary>
        /// Both copy-on-create columns are read as short, while the other flag columns are int.
        /// </summary>
        [Column("_COPY_ON_CREATE_VERSION")]
        public short CopyOnCreateVersion { get; set; }
        [Column("_COPY_ON_CREATE_COPY")]
        public short CopyOnCreateCopy { get; set; }
    }
    
}
