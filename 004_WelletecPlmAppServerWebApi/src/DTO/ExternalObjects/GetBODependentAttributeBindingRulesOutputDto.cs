using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Hier1.GetBODependentAttributeBindingRules
    /// </summary>
    public class GetBODependentAttributeBindingRulesOutputDto
    {
        // ID
        [Column("_ID")]
        public int Id { get; set; }

        // ID конкатенации с ID атрибута
        [ColumnNullable("_TYPE_AND_ATTRIBUTE_ID")]
        public int? TypeAndAttributeId { get; set; }

        // ID конкатенации с ID типа
        [ColumnNullable("_TYPE_AND_TYPE_ID")]
        public int? TypeAndTypeId { get; set; }

        // ID конкатенации с ID ссылочного атрибута
        [ColumnNullable("_TYPE_AND_LINK_ATTR_ID")]
        public int? TypeAndLinkAttrId { get; set; }

        //ID родителя
        [ColumnNullable("_PARENT_ID")]
        public int? ParentId { get; set; }

        // Имя папки
        [Column("_PARENT_NAME")]
        public string? ParentName { get; set; }

        // ID ссылочного атрибута
        [ColumnNullable("_LINK_ID")]
        public int? LinkId { get; set; }

        // Имя ссылочного атрибута
        [Column("_LINK_NAME")]
        public string? LinkName { get; set; }

        //ID атрибута
        [Column("_ATTRIBUTE_ID")]
        public int AttributeId { get; set; }

        // Имя атрибута
        [Column("_ATTRIBUTE_NAME")]
        public string AttributeName { get; set; }

        // 0 - группа атрибутов доступна только для чтения, 1 - для записи (доступно только если правило привязки, хоть и редактируемого, однако активного атрибута, из той же группы, вычисляет значение редактируемого направления)
        [Column("_ALLOW_EDIT")]
        public bool AllowEdit { get; set; }

        // Концепция привязки
        [Column("_BINDING_RULE")]
        public string BindingRule { get; set; }
    }
}
