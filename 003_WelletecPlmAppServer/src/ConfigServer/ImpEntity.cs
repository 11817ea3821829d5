/*
 * Lists configuration entity kinds, each with a System.ComponentModel Description whose Russian
 * text serves as its caption. The members come in groups: business objects, attributes, states and
 * links; types with their T-prefixed parts; documents with their D-prefixed parts; then users,
 * roles and units; notifications and calendars; business processes; and views, reports and
 * server-side extensions. Captions are not unique. Code that must tell entities apart has to use
 * the member, not its caption text.
 */
using System.ComponentModel;

namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// No member sets a value, so BO is 0 and each later member is one higher. Inserting or
    /// reordering members renumbers every member after the change.
    /// </summary>
    public enum ImpEntity
    {
        [Description("Бизнес-объекты")]
        BO,

        [Description("Атрибуты")]
        Attrs,

        [Description("Единицы измерения значений атрибутов")]
        AttrMeasure,

        [Description("Шаблоны ввода значений атрибутов")]
        AttrInputTemplates,

        [Description("Состояния")]
        States,

        [Description("Связи")]
        Links,

        [Description("Типы")]
        Types,

        /// <summary>
        /// Same caption as BO; only the member tells the two apart.
        /// </summary>
        [Description("Бизнес-объекты")]
        TypesBO,

        [Description("Иерархия типов")]
        SubTypes,

        [Description("Атрибуты типа")]
        TAttrs,

        [Description("Состояния типа")]
        TStates,

        [Description("Доступ к состояниям")]
        TACLState,

        [Description("Цифровая подпись")]
        TSignRoleState,

        [Description("Последующие состояния")]
        TNextStates,

        [Description("Доступ к переходам")]
        TNextStatesACL,

        [Description("Цифровые подписи для переходов")]
        TNextStatesSignRole,

        [Description("Связи типа")]
        TLinks,

        [Description("Атрибуты связей")]
        TLAttrs,

        [Description("Шаблоны ввода")]
        TLATemplates,

        [Description("Единицы измерения связей")]
        TLMeasure,

        /// <summary>
        /// Caption shared with TLATemplates, DLATemplates and InputTemplates.
        /// </summary>
        [Description("Шаблоны ввода")]
        TInputTemplates,

        /// <summary>
        /// This caption and the next are genitive phrases with no head noun, so they read as
        /// qualifiers of the input-template caption on TInputTemplates.
        /// </summary>
        [Description("Ключевого атрибута типа")]
        TKeyInputTemplates,

        [Description("Атрибутов типа")]
        TTypeInputTemplates,

        [Description("Документы")]
        Docs,

        [Description("Иерархия документов")]
        SubDocs,

        [Description("Атрибуты документов")]
        DAttrs,

        [Description("Коды документов")]
        DCodes,

        [Description("Состояния документов")]
        DStates,

        /// <summary>
        /// From here through DNextStatesSignRole the captions repeat those of TACLState through
        /// TNextStatesSignRole word for word.
        /// </summary>
        [Description("Доступ к состояниям")]
        DACLState,

        [Description("Цифровая подпись")]
        DSignRoleState,

        [Description("Последующие состояния")]
        DNextStates,

        [Description("Доступ к переходам")]
        DNextStatesACL,

        [Description("Цифровые подписи для переходов")]
        DNextStatesSignRole,

        [Description("Связи документов")]
        DLinks,

        /// <summary>
        /// Caption matches TLAttrs.
        /// </summary>
        [Description("Атрибуты связей")]
        DLAttrs,

        [Description("Шаблоны ввода")]
        DLATemplates,

        [Description("Определяемые атрибуты")]
        DeterAttrs,

        [Description("Определяемые связи")]
        DeterLinks,

        [Description("Профили")]
        Profiles,

        [Description("Характеры работы")]
        SignRoles,

        [Description("Параметры цифровой подписи")]
        PSignRoles,

        [Description("Пользователи")]
        Users,

        [Description("Пользовательские календари")]
        UsersCalendar,

        [Description("Роли")]
        Groups,

        /// <summary>
        /// Caption matches Users and NotifyParamsUsers.
        /// </summary>
        [Description("Пользователи")]
        GUsers,

        [Description("Характеры работы ролей")]
        GSignRoles,

        [Description("Организационная структура")]
        Units,

        [Description("Настройка уведомлений")]
        NotifyParams,

        [Description("Пользователи")]
        NotifyParamsUsers,

        [Description("Базовый календарь")]
        BaseCalendar,

        [Description("Бизнес-логика и планирование")]
        BP,

        [Description("Типовые бизнес-процессы")]
        BPType,

        [Description("Условия перехода")]
        BPCondition,

        [Description("Автоматические операции")]
        BPAuto,

        [Description("Атрибуты бизнес-процессов")]
        BPAttrs,

        [Description("Атрибуты заданий")]
        SuprAttrs,

        [Description("Наборы свойств")]
        ViewParams,

        [Description("Карточки")]
        Cards,

        [Description("Параметры сортировки")]
        Sorts,

        [Description("Отчеты")]
        Reports,

        [Description("Хранимые процедуры")]
        Querys,

        [Description("Прокси")]
        Proxies,

        [Description("Трансляторы")]
        PTranslators,

        [Description("Использование")]
        PUseCase,

        [Description("Преобразования")]
        Transformations,

        [Description("Шаблоны ввода")]
        InputTemplates,

        [Description("Нумераторы")]
        Numerators,

        [Description("Серверные события")]
        ServerEvents,

        [Description("Обработчики")]
        Handlers,

        /// <summary>
        /// Appending members after this one leaves every existing numeric value unchanged.
        /// </summary>
        [Description("Обрабатываемые ситуации")]
        EventHandlers
    }
}
