using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Card;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;

/// <summary>
/// Контроллер для вызова методов настроек карточного файла.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class CardController : ApiController
{
    /// <summary>
    /// Every card endpoint forwards to this contract and returns its result as an int status.
    /// </summary>
    private readonly ICardContract _cardSystem;

    /// <summary>
    /// Конструктор контроллера <see cref="CardController"/>.
    /// </summary>
    /// <param name="cardSystem">Контракт для доступа к методам настроек карточного файла.</param>
    public CardController(ICardContract cardSystem)
    {
        _cardSystem = cardSystem;
    }

    /// <summary>
    /// Удаление карточного файла.
    /// </summary>
    /// <param name="objectParams">Валидное имя карточного файла.</param>
    [TestCoverage]
    [HttpDelete("del-card")]
    public int DelCard(DelCardInputDto objectParams)
    {
        // The card is addressed by name, not by id. The contract's result is cast to int and
        // returned as the response body.
        return (int)_cardSystem.DelCard(objectParams.Name);
    }

    /// <summary>
    /// Удаление всех парных характеристик по имени карточного файла.
    /// </summary>
    /// <param name="objectParams">Валидное имя карточного файла.</param>
    [TestCoverage]
    [HttpDelete("del-card-all-attr")]
    public int DelCardAllAttr(DelCardAllAttrInputDto objectParams)
    {
        // Only the card's paired attributes are removed; the card itself stays.
        return (int)_cardSystem.DelCardAllAttr(objectParams.Name);
    }

    /// <summary>
    /// Запрещение типу отчета или документа использовать карточный файл для всех типов пользователей.
    /// </summary>
    /// <param name="objectParams">1. Валидное имя карточного файла, 2. Валидное имя типа документа или отчета.</param>
    [TestCoverage]
    [HttpDelete("del-card-type-all-user-group")]
    public int DelCardTypeAllUsergroup(DelCardTypeAllUsergroupInputDto objectParams)
    {
        // This removes the type's permission for every user group at once. The per-group variant
        // below takes a group name in addition.
        return (int)_cardSystem.DelCardTypeAllUsergroup(objectParams.CardName, objectParams.TypeName);
    }

    /// <summary>
    /// Запрещение типу отчета или документа использовать карточный файл для указанной группы пользователей.
    /// </summary>
    /// <param name="objectParams">1. Валидное имя карточного файла, 2. Валидное имя типа документа или отчета, 3. Валидное имя группы пользователей.</param>
    [TestCoverage]
    [HttpDelete("del-card-type-user-group")]
    public int DelCardTypeUsergroup(DelCardTypeUsergroupInputDto objectParams)
    {
        // Names are passed unchanged; resolving them to ids is left to the contract.
        return (int)_cardSystem.DelCardTypeUsergroup(objectParams.CardName, objectParams.TypeName, objectParams.GroupName);
    }

    /// <summary>
    /// Выдача ссылки на таблицу разрешенных типов документов для указанного карточного файла для всех типов пользователей.
    /// </summary>
    /// <param name="cardId">Идентификатор карточного файла.</param>
    /// <returns>TABL Таблица с колонками (kod_Группы_Пользователей dataItem, имя_Типа String , kw integer)</returns>
    /// <response code="200">обработка запроса</response>
    [TestCoverage]
    [HttpGet("get-all-card-group-types")]
    public IEnumerable<GetAllCardGroupTypesOutputDto> GetAllCardGroupTypes(int cardId)
    {
        // Reads use numeric ids, while the write and delete endpoints take names.
        var result = _cardSystem.GetAllCardGroupTypes(cardId);
        return result.ReadToEnumerable<GetAllCardGroupTypesOutputDto>();
    }

    /// <summary>
    /// Выдача всех параметров из таблицы параметров карточного файла.
    /// </summary>
    /// <returns>TABL Таблица с колонками (Наименование карточного файла String, Тип карточного файла integer,Количество типов объектов, разрешенных для карточки integer).</returns>
    /// <response code="200">карточный файл успешно найден</response>
    [TestCoverage]
    [HttpGet("get-all-cards")]
    public IEnumerable<GetAllCardsOutputDto> GetAllCards()
    {
        var result = _cardSystem.GetAllCards();
        return result.ReadToEnumerable<GetAllCardsOutputDto>();
    }

    /// <summary>
    /// Выдача всех парных характеристик из воркспейса по id карточного файла.
    /// </summary>
    /// <returns>TABL Таблица с колонками (_card_id_ CardId, _attr_name_ String, _component_ String).</returns>
    /// <response code="200">карточный файл успешно найден</response>
    [TestCoverage]
    [HttpGet("get-card-attributes")]
    public IEnumerable<GetCardAttributesOutputDto> GetCardAttributes(int cardId)
    {
        var result = _cardSystem.GetCardAttributes(cardId);
        return result.ReadToEnumerable<GetCardAttributesOutputDto>();
    }

    /// <summary>
    /// Выдача всех парных атрибутов из карточного файла.
    /// </summary>
    /// <param name="cardId">Идентификатор карточного файла.</param>
    /// <returns>TABL Таблица с колонками (_card_id_ CardId, _component_ String).</returns>
    /// <response code="200">обработка запроса</response>
    [TestCoverage]
    [HttpGet("get-card-components")]
    public IEnumerable<GetCardComponentsOutputDto> GetCardComponents(int cardId)
    {
        var result = _cardSystem.GetCardComponents(cardId);
        return result.ReadToEnumerable<GetCardComponentsOutputDto>();
    }

    /// <summary>
    /// Выдача всех параметров из таблицы параметров карточного файла.
    /// </summary>
    [TestCoverage]
    [HttpGet("get-cards")]
    public IEnumerable<GetCardsOutputDto> GetCards()
    {
        // The same mapping applies as for get-all-cards, but the rows go to GetCardsOutputDto, so
        // the column set may differ.
        var result = _cardSystem.GetCards();
        return result.ReadToEnumerable<GetCardsOutputDto>();
    }

    /// <summary>
    /// Выдача списка карточных файлов.
    /// </summary>
    /// <returns>
    /// CARD_ID               - Идентификатор карточного файла,
    /// NAME                  - Наименование карточного файла,
    /// USER_GROUP_COUNT integer - Количество классов объектов, разрешенных для карточки.
    /// </returns>
    /// <response code="200">обработка запроса</response>
    [TestCoverage]
    [HttpGet("get-card-type-groups")]
    public IEnumerable<GetCardTypeGroupsOutputDto> GetCardTypeGroups(int cardId, int typeId)
    {
        // Both the card id and the type id are needed; the rows list user groups for that pair.
        var result = _cardSystem.GetCardTypeGroups(cardId, typeId);
        return result.ReadToEnumerable<GetCardTypeGroupsOutputDto>();
    }

    /// <summary>
    /// Выдача таблицы классов разрешенных типов документов и отчетов для указанного карточного файла.
    /// </summary>
    /// <param name="cardId">COD_OBJECT carrayV, Штрихкод типа документа или отчета для получения таблицы разрешенных классов документов</param>
    /// <param name="doc">O_CLASS integer indirect, if 1 выдать классы объектов иначе массив документов</param>
    /// <returns>
    /// CARD_ID - Идентификатор карточного файла,
    /// TYPE_ID - Идентификатор типа документа или отчета,
    /// USER_GROUP_ID - Идентификатор группы пользователей,
    /// USER_GROUP_NAME - Наименование группы пользователей
    /// </returns>
    /// <response code="200">обработка запроса</response>
    [TestCoverage]
    [HttpGet("get-card-types")]
    public IEnumerable<GetCardTypesOutputDto> GetCardTypes(int cardId, int doc)
    {
        // doc chooses between object classes (1) and documents (any other value), according to the
        // parameter description. The value is passed to the contract as is.
        var result = _cardSystem.GetCardTypes(cardId, doc);
        return result.ReadToEnumerable<GetCardTypesOutputDto>();
    }

    /// <summary>
    /// Выдача списка карточных файлов, разрешенных для заданного типа документа или отчета.
    /// </summary>
    /// <param name="inIdType">COD_TYPE cardinal,id типа документа или отчета</param>
    /// <returns>
    /// CARD_ID - Идентификатор карточного файла,
    /// NAME - Наименование карточного файла
    /// </returns>
    [TestCoverage]
    [HttpGet("get-type-cards")]
    public IEnumerable<GetTypeCardsOutputDto> GetTypeCards(int inIdType)
    {
        var result = _cardSystem.GetTypeCards(inIdType);
        return result.ReadToEnumerable<GetTypeCardsOutputDto>();
    }

    /// <summary>
    /// Выдача информации о типе документа для заданного типа документа или отчета и задонной группы пользователей.
    /// </summary>
    /// <param name="typeId"> ID_TYPE   Идентификатор типа документа или отчета.</param>
    /// <param name="userGroupId"> ID_USER_GROUP Идентификатор группы пользователей.</param>
    /// <returns>CARD_ID --      Идентификатор карточного файла,
    /// TYPE_ID    --      Идентификатор типа документа.
    /// USER_GROUP_ID -- Идентификатор группы пользователей
    /// USER_GROUP_NAME -- Наименование группы пользователей
    /// </returns>
    [TestCoverage]
    [HttpGet("get-type-group-card")]
    public IEnumerable<GetTypeGroupCardOutputDto> GetTypeGroupCard(int typeId, int userGroupId)
    {
        var result = _cardSystem.GetTypeGroupCard(typeId, userGroupId);
        return result.ReadToEnumerable<GetTypeGroupCardOutputDto>();
    }

    /// <summary>
    /// Вставка в базу нового карточного файла.
    /// </summary>
    /// <param name="objectParams">1. Валидное имя карточного файла, 2. Компонент парной характеристики</param>
    [TestCoverage]
    [HttpPost("new-card")]
    public int NewCard(NewCardInputDto objectParams)
    {
        // TxtComponents is passed as one value alongside the name; this action does not split or
        // check it.
        return (int)_cardSystem.NewCard(objectParams.Name, objectParams.TxtComponents);
    }

    /// <summary>
    /// Создание новой парной характеристики в существующем карточном файле.
    /// </summary>
    /// <param name="objectParams">1. Имя карточного файла, 2. Имя атрибута, 3. Компонента парной характеристики.</param>
    [TestCoverage]
    [HttpPost("new-card-attribute")]
    public int NewCardAttribute(NewCardAttributeInputDto objectParams)
    {
        // The card must already exist and is found by name; the attribute is added to it.
        return (int)_cardSystem.NewCardAttribute(objectParams.CardName, objectParams.StAttrName, objectParams.TxtComponent);
    }

    /// <summary>
    /// Создание нового правила для типа документа или отчета и группы пользователя.
    /// </summary>
    /// <param name="objectParams">1. Имя карточного файла, 2. Полный путь к типу документа или отчета, 3. Полный путь к группе пользователей</param>
    [TestCoverage]
    [HttpPost("new-card-type-user-group")]
    public int NewCardTypeUserGroup(NewCardTypeUserGroupInputDto objectParams)
    {
        // The type and group are given as full paths, not as plain names.
        return (int)_cardSystem.NewCardTypeUserGroup(objectParams.CardName, objectParams.TypeName, objectParams.GroupName);
    }

    /// <summary>
    /// Изменение имени карточного файла.
    /// </summary>
    /// <param name="objectParams">1. Валидное имя карточного файла, 2. Новое имя карточного файла.</param>
    [TestCoverage]
    [HttpPost("rename-card")]
    public int RenameCard(RenameCardInputDto objectParams)
    {
        // The card is found by its current name, and StNewName replaces it.
        return (int)_cardSystem.RenameCard(objectParams.Name, objectParams.StNewName);
    }

    /// <summary>
    /// Обновление карточного файла.
    /// </summary>
    /// <param name="objectParams">1. Валидное имя карточного файла, 2. Новое имя карточного файла, 3. Компонент парной характеристики.</param>
    [TestCoverage]
    [HttpPost("update-card")]
    public int UpdateCard(UpdateCardInputDto objectParams)
    {
        // Name locates the card, and NewName with TxtComponents holds the values to apply. This
        // goes through POST, not PUT.
        return (int)_cardSystem.UpdateCard(objectParams.Name, objectParams.NewName, objectParams.TxtComponents);
    }
}
