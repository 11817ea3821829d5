/*
 * Declares three row models for type-information query results, each property bound by a Column
 * attribute to the result column of that name. The two mode 9 classes bind the same six columns;
 * the mode 13 class describes one attribute with its type, default, list, flags, state and access
 * level.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;


namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class GetInfoAboutTypeMode9OutputDto
    {
        [Column("_NAME")]

        public string Name { get; set; }

        [Column("_PRODUCTSOURCE")]

        public string ProductSource { get; set; }

        [Column("_STATESOURCE")]

        public string StateSource { get; set; }

        /// <summary>
        /// _CLASS_ID is read into an int, unlike the other five columns, which are strings.
        /// </summary>
        [Column("_CLASS_ID")]

        public int ClassId { get; set; }

        [Column("_CAPTION")]
        public string Caption { get; set; }

        [Column("_NODE")]
        public string Node { get; set; }
    }

    /// <summary>
    /// Same columns and property types as GetInfoAboutTypeMode9OutputDto, so a change to one should
    /// be made to both.
    /// </summary>
    public class V3_GetInfoAboutTypeMode9OutputDto
    {
        [Column("_NAME")]

        public string Name { get; set; }

        [Column("_PRODUCTSOURCE")]

        public string ProductSource { get; set; }

        [Column("_STATESOURCE")]

        public string StateSource { get; set; }


        [Column("_CLASS_ID")]

        public int ClassId { get; set; }


        [Column("_CAPTION")]

        public string Caption { get; set; }


        [Column("_NODE")]

        public string Node { get; set; }
    }

    public class V4_GetInfoAboutTypeMode13OutputDto
    {
        [Column("_ID")]

        public int Id { get; set; }
        [Column("_NAME")]

        public string Name { get; set; }
        /// <summary>
        /// _ATTRTYPE is read into the AttributeTypes enum rather than a raw number.
        /// </summary>
        [Column("_ATTRTYPE")]

        public AttributeTypes Type { get; set; }
        [Column("_DEFAULT")]

        public string DefaultValue { get; set; }
        [Column("_LIST")]

        public string List { get; set; }

        [Column("_ONLYLISTITEMS")]

        public int OnlyListItem { get; set; }
        [Column("_OBLIGATORY")]

        public int Obligatory { get; set; }
        [Column("_SYSTEM")]

        public int System { get; set; }

        [Column("_OBJECTATTRIBUTENAME")]

        public string ObjectAttributeName { get; set; }

        /// <summary>
        /// The two copy-on-create flags are read as short, while the other flag columns here are
        /// int.
        /// </summary>
        [Column("_COPY_ON_CREATE_VERSION")]

        public short CopyOnCreateVersion { get; set; }

        [Column("_COPY_ON_CREATE_COPY")]
        public short CopyOnCreateCopy { get; set; }

        [Column("_STATE_ID")]
        public int StateId { get; set; }

        [Column("_STATE_NAME")]
        public string StateName { get; set; }

        /// <summary>
        /// _ATTRACCESS is read into the AccessLevels enum.
        /// </summary>
        [Column("_ATTRACCESS")]
        public AccessLevels AccessLevelByRole { get; set; }
    }
}
