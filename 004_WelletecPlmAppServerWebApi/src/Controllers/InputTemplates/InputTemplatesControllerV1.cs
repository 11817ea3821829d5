using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.InputTemplates;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;


namespace Welletec.Plm.AppServer.WebApi.Controllers.InputTemplates
{
    /// <summary>
    /// Контроллер для работы с шаблонами ввода атрибутов
    /// </summary>
    [Tags("InputTemplates")]
    [Route("api/v{version:apiVersion}/InputTemplates")]
    [ApiVersion("1.0")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class InputTemplatesControllerV1 : ApiController
    {
        private readonly IInputTemplatesContract _inputTemplatesSystem;

        /// <summary>
        /// The contract is taken from the DI container; if IInputTemplatesContract is not
        /// registered, every request to this controller fails when the controller is created.
        /// </summary>
        public InputTemplatesControllerV1(IInputTemplatesContract inputTemplatesSystem) => _inputTemplatesSystem = inputTemplatesSystem;
        
        /// <summary>
        /// добавить шаблон ввода для атрибутов
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-attr-template")]
        public int AddAttrTemplate(AddAttrTemplateInputDto objectParams)
        {
            // The template is bound to a single attribute. IsActive is passed through unchanged,
            // and the int from the contract is cast and returned although the summary marks it
            // unused.
            return (int)_inputTemplatesSystem.AddAttrTemplate(objectParams.AttrId, objectParams.TemplateId, objectParams.IsActive);
        }
        
        /// <summary>
        /// добавить шаблон ввода для атрибутов ключа
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-key-attr-template")]
        public int AddKeyAttrTemplate(AddKeyAttrTemplateInputDto objectParams)
        {
            // Keyed by TypeId alone, for the key attributes of that type; no attribute id is
            // given.
            return (int)_inputTemplatesSystem.AddKeyAttrTemplate(objectParams.TypeId, objectParams.TemplateId, objectParams.IsActive);
        }
        
        /// <summary>
        /// добавить шаблон ввода для атрибута в разрезе типа
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-type-attr-template")]
        public int AddTypeAttrTemplate(AddTypeAttrTemplateInputDto objectParams)
        {
            return (int)_inputTemplatesSystem.AddTypeAttrTemplate(objectParams.TypeId, objectParams.AttrId, objectParams.TemplateId, objectParams.IsActive);
        }
        /// <summary>
        /// добавить шаблон ввода для атрибута в разрезе типа
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-types-link-attr-template")]
        public void AddTypesLinkAttrTemplate(AddTypesLinkAttrTemplateInputDto objectParams)
        {
            // Unlike the other add routes, this binding is addressed by the names of parent,
            // child, link, attribute and template, not by ids. The action returns an empty body.
            _inputTemplatesSystem.AddTypesLinkAttrTemplate(objectParams.ParentName, objectParams.ChildName, objectParams.LinkName, objectParams.AttrName, objectParams.TemplateName, objectParams.IsActive);
        }

        /// <summary>
        /// Удалить шаблон ввода для атрибутов
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>Не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-attr-template")]
        public int DelAttrTemplate(DelAttrTemplateInputDto objectParams)
        {
            // Matches on the attribute and template pair only; IsActive is not sent.
            return (int)_inputTemplatesSystem.DelAttrTemplate(objectParams.AttrId, objectParams.TemplateId);
        }
        
        /// <summary>
        /// Удалить шаблон ввода для атрибутов
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>Не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-key-attr-template")]
        public int DelKeyAttrTemplate(DelKeyAttrTemplateInputDto objectParams)
        {
            return (int)_inputTemplatesSystem.DelKeyAttrTemplate(objectParams.TypeId, objectParams.TemplateId);
        }
        /// <summary>
        /// Удалить шаблон ввода для атрибутов
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>Не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-template")]
        public int DelTemplate(DelTemplateInputDto objectParams)
        {
            // Takes only the template id, whereas the other del routes also take an attribute or
            // type id.
            return (int)_inputTemplatesSystem.DelTemplate(objectParams.Id);
        }
        
        /// <summary>
        /// Удалить шаблон ввода для атрибутов
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>Не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-type-attr-template")]
        public int DelTypeAttrTemplate(DelTypeAttrTemplateInputDto objectParams)
        {
            // TypeId, AttrId and TemplateId are three ints passed by position in the same order as
            // add-type-attr-template. A swap still compiles.
            return (int)_inputTemplatesSystem.DelTypeAttrTemplate(objectParams.TypeId, objectParams.AttrId, objectParams.TemplateId);
        }

        /// <summary>
        /// Удалить шаблон ввода для атрибутов
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>Не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-types-link-attr-template")]
        public void DelTypesLinkAttrTemplate(DelTypesLinkAttrTemplateInputDto objectParams)
        {
            // Uses the same five names as add-types-link-attr-template, without IsActive.
            _inputTemplatesSystem.DelTypesLinkAttrTemplate(objectParams.ParentName, objectParams.ChildName, objectParams.LinkName, objectParams.AttrName, objectParams.TemplateName);
        }

        /// <summary>
        /// Получить шаблоны ввода для использования в шаблонах использования
        /// </summary>
        /// <param name="attrId">идентификатор атрибута</param>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-attr-templates")]
        public IEnumerable<InputTemplatesGetAttrTemplatesOutputDto> GetAttrTemplates(int attrId)
        {
            return _inputTemplatesSystem.GetAttrTemplates(attrId).ReadToEnumerable<InputTemplatesGetAttrTemplatesOutputDto>();
        }
        /// <summary>
        /// Получить список шаблонов ввода
        /// </summary>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-input-templates")]
        public IEnumerable<InputTemplatesGetInputTemplatesOutputDto> GetInputTemplates()
        {
            return _inputTemplatesSystem.GetInputTemplates()
                .ReadToEnumerable<InputTemplatesGetInputTemplatesOutputDto>();
        }
        
        /// <summary>
        /// Получить шаблоны ввода для использования в шаблонах использования
        /// </summary>
        /// <param name="typeId">идентификатор типа</param>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-key-attr-templates")]
        public IEnumerable<InputTemplatesGetKeyAttrTemplatesOutputDto> GetKeyAttrTemplates(int typeId)
        {
            return _inputTemplatesSystem.GetKeyAttrTemplates(typeId).ReadToEnumerable<InputTemplatesGetKeyAttrTemplatesOutputDto>();
        }
        /// <summary>
        /// Получить шаблоны ввода для использования в шаблонах использования в разрезе типа
        /// </summary>
        /// <param name="typeId">идентификатор типа</param>
        /// <param name="attrId">идентификатор атрибута</param>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-type-attr-templates")]
        public IEnumerable<InputTemplatesGetTypeAttrTemplatesOutputDto> GetTypeAttrTemplates(int typeId, int attrId)
        {
            // The parameter names typeId and attrId are the query keys clients send, so renaming
            // either changes the public interface.
            return _inputTemplatesSystem.GetTypeAttrTemplates(typeId, attrId).ReadToEnumerable<InputTemplatesGetTypeAttrTemplatesOutputDto>();
        }

        /// <summary>
        /// Получить шаблоны ввода для использования в шаблонах использования в разрезе типа
        /// </summary>
        /// <param name="typeLinksId">идентификатор типов ссылок</param>
        /// <param name="attributeId">идентификатор атрибута</param>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-type-link-attr-templates")]
        public IEnumerable<GetTypeLinkAttrTemplatesOutputDto>GetTypeLinkAttrTemplates(int typeLinksId, int attributeId)
        {
            // Reads by typeLinksId and attributeId, while the add and delete routes for link
            // templates take names, so a client needs the ids from elsewhere.
            return _inputTemplatesSystem.GetTypeLinkAttrTemplates(typeLinksId, attributeId).ReadToEnumerable<GetTypeLinkAttrTemplatesOutputDto>();
        }
        /// <summary>
        /// создать новый шаблон ввода
        /// </summary>
        /// <param name="objectParams">Параметры</param>
        /// <returns>Идентификатор нового шаблона</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-template")]
        public int NewTemplate(NewTemplateInputDto objectParams)
        {
            // Returns the new template's id cast to int; Mask is passed as received, with no check
            // here.
            return (int)_inputTemplatesSystem.NewTemplate(objectParams.Name, objectParams.Mask, objectParams.Description);
        }

        /// <summary>
        /// Обновить информацию о шаблоне
        /// </summary>
        /// <param name="objectParams">параметры</param>
        /// <returns>Не используется</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("update-template")]
        public int UpdateTemplate(UpdateTemplateInputDto objectParams)
        {
            // Bound to POST, not PUT. All four values are passed on every call, so no partial
            // update is made here.
            return (int)_inputTemplatesSystem.UpdateTemplate(objectParams.Id, objectParams.Name, objectParams.Mask, objectParams.Description);
        }
    }
}
