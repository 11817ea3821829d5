using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Hier1.GetBOIndependentAttrBindingRules
    /// </summary>
    public class GetBOIndependentAttrBindingRulesOutputDto
    {
        //ID правила
        [Column("_ID")]
        public int Id { get; set; }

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
    }
}
