using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Hier1.GetBOIndependentAttributesWithBR
    /// </summary>
    public class GetBOIndependentAttributesWithBROutputDto
    {
        // ID конкатенации с ID атрибута
        [ColumnNullable("_TYPE_AND_ATTRIBUTE_ID")]
        public int? TypeAndAttributeId { get; set; }

        // ID конкатенации с ID типа
        [ColumnNullable("_TYPE_AND_TYPE_ID")]
        public int? TypeAndTypeId { get; set; }

        // ID конкатенации с ID ссылочного атрибута
        [ColumnNullable("_TYPE_AND_LINK_ATTR_ID")]
        public int? TypeAndLinkAttrId { get; set; }

        // ID ссылочного атрибута
        [Column("_LINK_ID")]
        public int LinkId { get; set; }

        // Имя ссылочного атрибута
        [Column("_LINK_NAME")]
        public string LinkName { get; set; }

        //ID родителя
        [ColumnNullable("_PARENT_ID")]
        public int? ParentId { get; set; }

        // Псевдоним папки
        [Column("_PARENT_NAME")]
        public string ParentName { get; set; }

        // ID атрибута
        [Column("_ATTRIBUTE_ID")]
        public int AttributeId { get; set; }

        // Псевдоним  атрибута
        [Column("_ATTRIBUTE_NAME")]
        public string AttributeName { get; set; }

        // 0 - группа атрибутов доступна только для чтения, 1 - для записи (доступно только если правило привязки, хоть и редактируемого, однако активного атрибута, из той же группы, вычисляет значение редактируемого направления)
        [Column("_ALLOW_EDIT")]
        public bool AllowEdit { get; set; }

        // Порядковый номер правила
        [Column("_ORDER")]
        public int Order { get; set; }

        //Псевдоним группы атрибутов
        [Column("_GROUP_NAME")]
        public string GroupName { get; set; }

        // Редактируемый атрибут
        [Column("_CONCEPT_NAME")]
        public string ConceptName { get; set; }

        // Правила вычисления редактируемого атрибута
        [Column("_BINDING_RULE")]
        public string BindingRule { get; set; }


        // ID
        [ColumnNullable("_BINDING_RULE_ID")]
        public int? BindingRuleId { get; set; }
    }
}
