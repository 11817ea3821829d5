using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // c83edcd0-1737-40f0-8708-cb4cf842a04b
    // Получает правила привязки типа к бизнес-обозревателю
    class DtoBO_GetBOTypeBindingRules
    {
        /// <summary>
        /// Rules bound to one document type. _ORDER gives the sort position, so keep the row order
        /// when applying them.
        /// </summary>
        [Column] public int _ID { get; set; } //Ключ типа документов
        [Column] public int _ORDER { get; set; } //Порядок сортировки
        [Column] public string _GROUP_NAME { get; set; } //Строковый идентификатор группы
        [Column] public string _CONCEPT_NAME { get; set; } //Строковый идентификатор понятия
        /// <summary>
        /// The rule is kept as a raw string and read later by whatever applies it.
        /// </summary>
        [Column] public string _BINDING_RULE { get; set; } //Значение атрибута
        [Column] public string _CLASS_NODE { get; set; } //Класс объекта класификатора
    }
}
