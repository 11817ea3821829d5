/*
 * Lists the configuration entities an import can handle, each with a fixed integer value and a
 * Russian display text read through DescriptionAttribute. Values run without gaps from 0 to 69 and
 * are written out explicitly, so reordering members does not change them. Several texts repeat,
 * among them business objects, users and input templates, so a display text alone does not
 * identify a member.
 */
using System.ComponentModel;

namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// Импортируемые сущности конфигурации
    /// </summary>
    public enum ImpEntity
    {
        /// <summary>
        /// BO and TypesBO (7) carry the same text, so code that maps a display text back to a
        /// member cannot tell them apart.
        /// </summary>
        [Description("Бизнес-объекты")]
        BO = 0,
        [Description("Атрибуты")]
        Attrs = 1,
        [Description("Единицы измерения значений атрибутов")]
        AttrMeasure = 2,
        [Description("Шаблоны ввода значений атрибутов")]
        AttrInputTemplates = 3,
        [Description("Состояния")]
        States = 4,
        [Description("Связи")]
        Links = 5,
        /// <summary>
        /// Members 6 to 22 follow Types and, going by their texts, cover type hierarchy, type
        /// attributes, states, state access, signatures, transitions, links and input templates of
        /// types.
        /// </summary>
        [Description("Типы")]
        Types = 6,
        [Description("Бизнес-объекты")]
        TypesBO = 7,
        [Description("Иерархия типов")]
        SubTypes = 8,
        [Description("Атрибуты типа")]
        TAttrs = 9,
        [Description("Состояния типа")]
        TStates = 10,
        [Description("Доступ к состояниям")]
        TACLState = 11,
        [Description("Цифровая подпись")]
        TSignRoleState = 12,
        [Description("Последующие состояния")]
        TNextStates = 13,
        [Description("Доступ к переходам")]
        TNextStatesACL = 14,
        [Description("Цифровые подписи для переходов")]
        TNextStatesSignRole = 15,
        [Description("Связи типа")]
        TLinks = 16,
        [Description("Атрибуты связей")]
        TLAttrs = 17,
        [Description("Шаблоны ввода")]
        TLATemplates = 18,
        [Description("Единицы измерения связей")]
        TLMeasure = 19,
        /// <summary>
        /// TInputTemplates, TLATemplates, DLATemplates and InputTemplates all share the text for
        /// input templates, while TKeyInputTemplates and TTypeInputTemplates carry texts that read
        /// as continuations of it.
        /// </summary>
        [Description("Шаблоны ввода")]
        TInputTemplates = 20,
        [Description("Ключевого атрибута типа")]
        TKeyInputTemplates = 21,
        [Description("Атрибутов типа")]
        TTypeInputTemplates = 22,
        /// <summary>
        /// Members 23 to 37 cover documents in the same way types are covered above: hierarchy,
        /// attributes, codes, states, access, signatures, transitions and links.
        /// </summary>
        [Description("Документы")]
        Docs = 23,
        [Description("Иерархия документов")]
        SubDocs = 24,
        [Description("Атрибуты документов")]
        DAttrs = 25,
        [Description("Коды документов")]
        DCodes = 26,
        [Description("Состояния документов")]
        DStates = 27,
        [Description("Доступ к состояниям")]
        DACLState = 28,
        [Description("Цифровая подпись")]
        DSignRoleState = 29,
        [Description("Последующие состояния")]
        DNextStates = 30,
        [Description("Доступ к переходам")]
        DNextStatesACL = 31,
        [Description("Цифровые подписи для переходов")]
        DNextStatesSignRole = 32,
        [Description("Связи документов")]
        DLinks = 33,
        [Description("Атрибуты связей")]
        DLAttrs = 34,
        [Description("Шаблоны ввода")]
        DLATemplates = 35,
        [Description("Определяемые атрибуты")]
        DeterAttrs = 36,
        [Description("Определяемые связи")]
        DeterLinks = 37,
        [Description("Профили")]
        Profiles = 38,
        [Description("Характеры работы")]
        SignRoles = 39,
        [Description("Параметры цифровой подписи")]
        PSignRoles = 40,
        /// <summary>
        /// Users, GUsers and NotifyParamsUsers all show the same text for users; GUsers follows
        /// Groups, whose text means roles, and NotifyParamsUsers follows the notification settings.
        /// </summary>
        [Description("Пользователи")]
        Users = 41,
        [Description("Пользовательские календари")]
        UsersCalendar = 42,
        [Description("Роли")]
        Groups = 43,
        [Description("Пользователи")]
        GUsers = 44,
        [Description("Характеры работы ролей")]
        GSignRoles = 45,
        [Description("Организационная структура")]
        Units = 46,
        [Description("Настройка уведомлений")]
        NotifyParams = 47,
        [Description("Пользователи")]
        NotifyParamsUsers = 48,
        [Description("Базовый календарь")]
        BaseCalendar = 49,
        [Description("Бизнес-логика и планирование")]
        BP = 50,
        [Description("Типовые бизнес-процессы")]
        BPType = 51,
        [Description("Условия перехода")]
        BPCondition = 52,
        [Description("Автоматические операции")]
        BPAuto = 53,
        [Description("Атрибуты бизнес-процессов")]
        BPAttrs = 54,
        [Description("Атрибуты заданий")]
        SuprAttrs = 55,
        [Description("Наборы свойств")]
        ViewParams = 56,
        [Description("Карточки")]
        Cards = 57,
        [Description("Параметры сортировки")]
        Sorts = 58,
        [Description("Отчеты")]
        Reports = 59,
        [Description("Хранимые процедуры")]
        Querys = 60,
        [Description("Прокси")]
        Proxies = 61,
        [Description("Трансляторы")]
        PTranslators = 62,
        [Description("Использование")]
        PUseCase = 63,
        [Description("Преобразования")]
        Transformations = 64,
        [Description("Шаблоны ввода")]
        InputTemplates = 65,
        [Description("Нумераторы")]
        Numerators = 66,
        [Description("Серверные события")]
        ServerEvents = 67,
        [Description("Обработчики")]
        Handlers = 68,
        /// <summary>
        /// EventHandlers is the last member at 69; a member appended after it gets 70 either way,
        /// and explicit values keep every existing number stable.
        /// </summary>
        [Description("Обрабатываемые ситуации")]
        EventHandlers = 69
    }
}
