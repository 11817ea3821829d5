using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.InputTemplates;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
  /// <summary>
  /// Web Api для СКД "Шаблоны ввода".
  /// </summary>
  /// <remarks>
  /// Здесь мы можем:
  /// привязать шаблон ввода к атрибуту, ключевому атрибуту типа, атрибуту типа, атрибуту связи типов
  /// отвязать шаблон ввода от атрибута, ключевого атрибута типа, атрибута типа, атрибута связи типов
  /// получить списки шаблонов ввода, в том числе привязанных к атрибутам
  /// создать, обновить, удалить шаблон ввода
  /// </remarks>
  [Route("api/v{version:apiVersion}/[controller]")]
  [ApiController]
  [ApiVersion("1.0")]
  [ApiVersion("2.0")]
  public class InputTemplatesController : ApiController
  {
    /// <summary>
    /// Unlike the other two controllers, this one is routed under a version segment and declares
    /// versions 1.0 and 2.0. Every action here is reachable under both, because no action restricts
    /// its version.
    /// </summary>
    readonly IInputTemplatesContract _inputTemplatesSystem;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="InputTemplatesController" />.
    /// </summary>
    /// <param name="inputTemplatesSystem">Экземпляр класса подсистемы сервера InputTemplates с реализацией IInputTemplatesContract.</param>
    public InputTemplatesController(IInputTemplatesContract inputTemplatesSystem)
    {
      _inputTemplatesSystem = inputTemplatesSystem;
    }

    /// <summary>
    /// Привязать атрибут к шаблону ввода.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("add-attr-template")]
    [TestCoverage]
    public int AddAttrTemplate(AddAttrTemplateInputDto objectParams)
    {
      // The attribute is passed by id, while the types-link variants below pass everything by
      // name. IsActive is stored with the binding. The contract result is cast to int so the
      // client gets it as the response body.
      return (int)_inputTemplatesSystem.AddAttrTemplate(objectParams.AttrId, objectParams.TemplateId, objectParams.IsActive);
    }

    /// <summary>
    /// Привязать ключевой атрибут к шаблону ввода.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("add-key-attr-template")]
    [TestCoverage]
    public int AddKeyAttrTemplate(AddKeyAttrTemplateInputDto objectParams)
    {
      // The key attribute is identified by TypeId alone; there is no attribute id. A type
      // therefore has one key-attribute slot for templates.
      return (int)_inputTemplatesSystem.AddKeyAttrTemplate(objectParams.TypeId, objectParams.TemplateId, objectParams.IsActive);
    }

    /// <summary>
    /// Привязать атрибут типа к шаблону ввода.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("add-type-attr-template")]
    [TestCoverage]
    public int AddTypeAttrTemplate(AddTypeAttrTemplateInputDto objectParams)
    {
      // A type attribute is addressed by the TypeId plus AttrId pair. Deleting uses that pair plus
      // TemplateId.
      return (int)_inputTemplatesSystem.AddTypeAttrTemplate(objectParams.TypeId, objectParams.AttrId, objectParams.TemplateId, objectParams.IsActive);
    }

    /// <summary>
    /// Привязать к шаблону ввода атрибута типа связи.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("add-types-link-attr-template")]
    [TestCoverage]
    public void AddTypesLinkAttrTemplate(AddTypesLinkAttrTemplateInputDto objectParams)
    {
      // Parent type, child type and link name together identify the types link, and AttrName picks
      // the attribute on it. All values are names. The call returns nothing, so the client only
      // learns of success through the status code.
      _inputTemplatesSystem.AddTypesLinkAttrTemplate(objectParams.ParentName, objectParams.ChildName, objectParams.LinkName, objectParams.AttrName, objectParams.TemplateName, objectParams.IsActive);
    }

    /// <summary>
    /// Отвязать от шаблона ввода атрибут.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("del-attr-template")]
    [TestCoverage]
    public int DelAttrTemplate(DelAttrTemplateInputDto objectParams)
    {
      // The DTO is bound from a DELETE request. Only the binding of this attribute to this
      // template is removed; the template itself stays.
      return (int)_inputTemplatesSystem.DelAttrTemplate(objectParams.AttrId, objectParams.TemplateId);
    }

    /// <summary>
    /// Отвязать шаблон ввода от ключевого атрибута типа.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("del-key-attr-template")]
    [TestCoverage]
    public int DelKeyAttrTemplate(DelKeyAttrTemplateInputDto objectParams)
    {
      return (int)_inputTemplatesSystem.DelKeyAttrTemplate(objectParams.TypeId, objectParams.TemplateId);
    }

    /// <summary>
    /// Удалить шаблон ввода.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("del-template")]
    [TestCoverage]
    public int DelTemplate(DelTemplateInputDto objectParams)
    {
      // This removes the template itself by Id, unlike the del-*-template actions, which only
      // remove bindings.
      return (int)_inputTemplatesSystem.DelTemplate(objectParams.Id);
    }

    /// <summary>
    /// Отвязать шаблон ввода от атрибута типа.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("del-type-attr-template")]
    [TestCoverage]
    public int DelTypeAttrTemplate(DelTypeAttrTemplateInputDto objectParams)
    {
      return (int)_inputTemplatesSystem.DelTypeAttrTemplate(objectParams.TypeId, objectParams.AttrId, objectParams.TemplateId);
    }

    /// <summary>
    /// Отвязать от шаблона ввода атрибута типа связи.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpDelete("del-types-link-attr-template")]
    [TestCoverage]
    public void DelTypesLinkAttrTemplate(DelTypesLinkAttrTemplateInputDto objectParams)
    {
      // The delete must repeat all five names used when the binding was added, including
      // TemplateName, to pick which binding to remove.
      _inputTemplatesSystem.DelTypesLinkAttrTemplate(objectParams.ParentName, objectParams.ChildName, objectParams.LinkName, objectParams.AttrName, objectParams.TemplateName);
    }

    /// <summary>
    /// Получить список шаблонов ввода, привязанных к атрибуту.
    /// GET: api/v{version}/InputTemplates/get-attr-templates.
    /// </summary>
    /// <param name="attrId">Уникальный идентификатор атрибута.</param>
    /// <returns>Список шаблонов ввода.</returns>
    [HttpGet("get-attr-templates")]
    [TestCoverage]
    public IEnumerable<InputTemplatesGetAttrTemplatesOutputDto> GetAttrTemplates(int attrId)
    {
      return _inputTemplatesSystem.GetAttrTemplates(attrId).ReadToEnumerable<InputTemplatesGetAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Получить список шаблонов ввода.
    /// GET: api/v{version}/InputTemplates/get-input-templates.
    /// </summary>
    /// <returns>Список шаблонов ввода.</returns>
    [HttpGet("get-input-templates")]
    [TestCoverage]
    public IEnumerable<InputTemplatesGetInputTemplatesOutputDto> GetInputTemplates()
    {
      return _inputTemplatesSystem.GetInputTemplates().ReadToEnumerable<InputTemplatesGetInputTemplatesOutputDto>();
    }

    /// <summary>
    /// Получить список шаблонов ввода, привязанных к ключевому атрибуту типа.
    /// GET: api/v{version}/InputTemplates/get-key-attr-templates.
    /// </summary>
    /// <param name="typeId">Уникальный идентификатор типа.</param>
    /// <returns>Список шаблонов ввода.</returns>
    [HttpGet("get-key-attr-templates")]
    [TestCoverage]
    public IEnumerable<InputTemplatesGetKeyAttrTemplatesOutputDto> GetKeyAttrTemplates(int typeId)
    {
      return _inputTemplatesSystem.GetKeyAttrTemplates(typeId).ReadToEnumerable<InputTemplatesGetKeyAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Получить список шаблонов ввода, привязанных к атрибуту типа.
    /// GET: api/v{version}/InputTemplates/get-type-attr-templates.
    /// </summary>
    /// <param name="typeId">Уникальный идентификатор типа.</param>
    /// <param name="attrId">Уникальный идентификатор атрибута.</param>
    /// <returns>Список шаблонов ввода.</returns>
    [HttpGet("get-type-attr-templates")]
    [TestCoverage]
    public IEnumerable<InputTemplatesGetTypeAttrTemplatesOutputDto> GetTypeAttrTemplates(int typeId, int attrId)
    {
      return _inputTemplatesSystem.GetTypeAttrTemplates(typeId, attrId).ReadToEnumerable<InputTemplatesGetTypeAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Получить список шаблонов ввода, привязанных к атрибуту связи типов.
    /// GET: api/v{version}/InputTemplates/get-type-link-attr-templates.
    /// </summary>
    /// <param name="typeLinksId">Уникальный идентификатор связи типов.</param>
    /// <param name="attributeId">Уникальный идентификатор атрибута типа.</param>
    /// <returns>Список шаблонов ввода.</returns>
    [HttpGet("get-type-link-attr-templates")]
    [TestCoverage]
    public IEnumerable<GetTypeLinkAttrTemplatesOutputDto> GetTypeLinkAttrTemplates(int typeLinksId, int attributeId)
    {
      // Here the link and attribute are given by ids, whereas the add and delete actions for links
      // take names.
      return _inputTemplatesSystem.GetTypeLinkAttrTemplates(typeLinksId, attributeId).ReadToEnumerable<GetTypeLinkAttrTemplatesOutputDto>();
    }

    /// <summary>
    /// Создать шаблон ввода.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("new-template")]
    [TestCoverage]
    public int NewTemplate(NewTemplateInputDto objectParams)
    {
      // No Id is passed in. The value the contract returns is cast to int and handed back, and the
      // update and delete actions need an Id.
      return (int)_inputTemplatesSystem.NewTemplate(objectParams.Name, objectParams.Mask, objectParams.Description);
    }

    /// <summary>
    /// Обновить шаблон ввода.
    /// </summary>
    /// <param name="objectParams">Параметры метода.</param>
    [HttpPost("update-template")]
    [TestCoverage]
    public int UpdateTemplate(UpdateTemplateInputDto objectParams)
    {
      // Id selects the template. Name, Mask and Description are all passed, so the caller must
      // supply current values for any field it does not mean to change.
      return (int)_inputTemplatesSystem.UpdateTemplate(objectParams.Id, objectParams.Name, objectParams.Mask, objectParams.Description);
    }
  }
}
