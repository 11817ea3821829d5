using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using System;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.ObjectsInfo;

/// <summary>
/// Фасад для работы с информацией об атрибутах типа "Текст".
/// </summary>
internal sealed class TextAttributeInfoFacade
{
    /// <summary>
    /// Экземпляр класса с реализацией интерфейса методов для работы с объектами.
    /// </summary>
    private readonly IObjectInfoContract _objectInfoSystem;

    /// <summary>
    /// Конструктор фасада для работы с информацией об атрибутах типа "Текст".
    /// </summary>
    /// <param name="objectInfoSystem">Экземпляр класса с реализацией интерфейса методов для работы с объектами.</param>
    /// <exception cref="ArgumentNullException">Экземпляр класса с реализацией интерфейса методов для работы с объектами не задан.</exception>
    public TextAttributeInfoFacade(
        IObjectInfoContract objectInfoSystem) =>
            _objectInfoSystem = objectInfoSystem ?? throw new ArgumentNullException(nameof(objectInfoSystem));

    /// <summary>
    /// Метод для получения информации об атрибуте объекта типа "Текст".
    /// </summary>
    /// <param name="objectId">Идентификатор объекта.</param>
    /// <param name="attributeName">Имя атрибута объекта.</param>
    /// <returns>Результат операции получения информации об атрибуте объекта типа "Текст" и статус код.</returns>
    public (Result<AttributeTextPlainValueDto> OperationResult, int StatusCode) GetObjectTextAttributeInfo(
        int objectId,
        string attributeName)
    {
        var captionOfError = $"Для объекта с идентификатором \"{objectId}\" не существует атрибута с именем \"{attributeName}\"";
        // Mode 3 of GetInfoAboutVersion lists the object's attributes. The name match is exact and
        // case-sensitive, and with duplicate names only the first one is checked.
        var attribute = _objectInfoSystem
            .GetInfoAboutVersion(null, null, null, objectId, 3)
            .ReadToEnumerable<V3_GetInfoAboutVersionMode3OutputDto>()
            .FirstOrDefault(x => x.Name == attributeName);
        if (attribute == null)
        {
            return (Result.Failure<AttributeTextPlainValueDto>(captionOfError), 404);
        }

        // The message is built before the type check, so it is formatted even when the attribute
        // turns out to be text.
        var typeError = $"Атрибут с именем \"{attributeName}\" имеет тип \"{attribute.AttrType}\". " +
            $"Ожидался тип \"{AttributeTypes.Text}\"";
        if (attribute.AttrType != AttributeTypes.Text)
        {
            return (Result.Failure<AttributeTextPlainValueDto>(typeError), 400);
        }

        // The attribute is known to exist at this point, so a failure here means its value could
        // not be read. It is still reported as 404, not 400.
        var attributeTextPlainValueDto = GetTextAttributeInfo(attributeName, objectId, 0);
        if (attributeTextPlainValueDto.IsFailure)
        {
            return (Result.Failure<AttributeTextPlainValueDto>(attributeTextPlainValueDto.Error), 404);
        }

        return (Result.Success(attributeTextPlainValueDto.Value), 200);
    }

    /// <summary>
    /// Метод для получения информации об атрибуте связи между объектами типа "Текст".
    /// </summary>
    /// <param name="linkId">Идентификатор связи между объектами.</param>
    /// <param name="attributeName">Имя атрибута связи между объектами.</param>
    /// <returns>Результат операции получения информации об атрибуте связи между объектами типа "Текст" и статус код.</returns>
    public (Result<AttributeTextPlainValueDto> OperationResult, int StatusCode) GetLinkTextAttributeInfo(
        int linkId,
        string attributeName)
    {
        var captionOfError = $"Для связи между объектами с идентификатором \"{linkId}\" не существует " +
            $"атрибута связи с именем \"{attributeName}\"";
        // The link attributes come from a separate contract call. As with objects, only the first
        // attribute with an exactly matching name is considered.
        var attributeLink = _objectInfoSystem
            .GetLinkAttributes2(linkId, 0)
            .ReadToEnumerable<GetLinkAttributes2OutputDto>()
            .FirstOrDefault(x => x.Name == attributeName);
        if (attributeLink == null)
        {
            return (Result.Failure<AttributeTextPlainValueDto>(captionOfError), 404);
        }

        var typeError = $"Атрибут связи с именем \"{attributeName}\" имеет тип \"{attributeLink.AttrType}\". " +
            $"Ожидался тип \"{AttributeTypes.Text}\"";
        if (attributeLink.AttrType != AttributeTypes.Text)
        {
            return (Result.Failure<AttributeTextPlainValueDto>(typeError), 400);
        }

        // Zero is passed as the object id so that GetTextAttributeInfo reads a link attribute.
        var attributeTextPlainValueDto = GetTextAttributeInfo(attributeName, 0, linkId);
        if (attributeTextPlainValueDto.IsFailure)
        {
            return (Result.Failure<AttributeTextPlainValueDto>(attributeTextPlainValueDto.Error), 404);
        }

        return (Result.Success(attributeTextPlainValueDto.Value), 200);
    }

    /// <summary>
    /// Метод для получения информации об атрибуте объекта/атрибуте связи между объектами типа "Текст".
    /// </summary>
    /// <param name="attributeName">Имя атрибута объекта/связи между объектами.</param>
    /// <param name="objectId">Идентификатор объекта.</param>
    /// <param name="linkId">Идентификатор связи между объектами.</param>
    /// <returns>Результат операции получения информации об атрибуте объекта/атрибуте связи между объектами типа "Текст" и статус код.</returns>
    /// <exception cref="InvalidOperationException">
    /// Невалидный идентификатор объекта или идентификатор связи между объектами.
    /// </exception>
    private Result<AttributeTextPlainValueDto> GetTextAttributeInfo(string attributeName, int objectId, int linkId)
    {
        // Negative identifiers are folded to zero so that the check below treats them the same as
        // "not given"; without this, a negative object id combined with a positive link id would
        // pass as a valid link request.
        if (objectId < 0)
        {
            objectId = 0;
        }

        if (linkId < 0)
        {
            linkId = 0;
        }

        // Exactly one of the two identifiers must be positive. Both public callers pass a literal
        // zero for the other id, so this throws only when the caller's own id is zero or negative,
        // e.g. objectId 0 from GetObjectTextAttributeInfo.
        if (objectId > 0 && linkId > 0 || objectId == 0 && linkId == 0)
        {
            throw new InvalidOperationException(
                "Либо идентификатор объекта имеет значение, а идентификатор связи между объектами нет, либо наоборот!");
        }

        string captionOfError;
        if (objectId > 0)
        {
            captionOfError = $"Для объекта с идентификатором \"{objectId}\" не удалось получить " +
                $"значение текстового атрибута с именем \"{attributeName}\"";
        }
        else
        {
            captionOfError = $"Для связи между объектами с идентификатором \"{linkId}\" не удалось получить " +
                $"значение текстового атрибута связи с именем \"{attributeName}\"";
        }

        // The same lookup serves objects and links; the zero in the unused identifier tells them
        // apart. Only the first returned row is used, and an empty result becomes a failure rather
        // than an exception.
        var attribute = _objectInfoSystem
            .GetAttrPlainTextValue(objectId, attributeName, linkId)
            .ReadToEnumerable<GetAttrPlainTextValueOutputDto>()
            .FirstOrDefault();
        if (attribute == null)
        {
            return Result.Failure<AttributeTextPlainValueDto>(captionOfError);
        }

        return Result.Success(new AttributeTextPlainValueDto
        {
            Id = attribute.Id,
            Name = attribute.Name,
            TextPlainValue = Encoding.UTF8.GetString(attribute.Text)
        });
    }
}
