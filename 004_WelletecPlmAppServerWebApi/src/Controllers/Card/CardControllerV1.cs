using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Card;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Card
{
	/// <summary>
	/// Unversioned "api/Card" route, served for 1.0 only; CardControllerV2 reuses these actions
	/// under a versioned route. Each action passes input fields to ICardContract and returns its
	/// int or rows unchanged, so the meaning of each number is set by the contract.
	/// </summary>
	[Tags("Card")]
	[Route("api/Card")]
	[ApiVersion("1.0")]
	public class CardControllerV1 : ApiController
	{
		private readonly ICardContract _cardSystem;

        public CardControllerV1(ICardContract cardSystem)
		{
			_cardSystem = cardSystem;
		}

        /// <summary>
        /// Удаление карточки
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-card")]
        public int DelCard(DelCardInputDto objectParams)
        {
            return (int)_cardSystem.DelCard(objectParams.Name);
        }
        /// <summary>
        /// Удаление всех атрибутов из карточки
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-card-all-attr")]
        public Int32 DelCardAllAttr(DelCardAllAttrInputDto objectParams)
        {
            return (int)_cardSystem.DelCardAllAttr(objectParams.Name);
        }
        /// <summary>
        /// Удаление группы из всех видов документов?
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-card-type-all-user-group")]
        public Int32 DelCardTypeAllUsergroup(DelCardTypeAllUsergroupInputDto objectParams)
        {
            // Same card and type pair as del-card-type-user-group but without a group name.
            return (int)_cardSystem.DelCardTypeAllUsergroup(objectParams.CardName, objectParams.TypeName);
        }
        /// <summary>
        /// Удаление вида документа из карточки
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-card-type-user-group")]
        public Int32 DelCardTypeUsergroup(DelCardTypeUsergroupInputDto objectParams)
        {
            // All three names must match an existing link for the contract to remove it.
            return (int)_cardSystem.DelCardTypeUsergroup(objectParams.CardName, objectParams.TypeName, objectParams.GroupName);
        }
        /// <summary>
        /// Получение вида и группы документов?
        /// </summary>
		[TestCoverage("1.0", "2.0", "3.0")]
		[HttpGet("get-all-card-group-types")]
        public IEnumerable<GetAllCardGroupTypesOutputDto> GetAllCardGroupTypes(int cardId)
        {
			// ReadToEnumerable maps the contract's rows onto the output DTO; the rows are not
			// filtered here.
			return _cardSystem.GetAllCardGroupTypes(cardId).ReadToEnumerable<GetAllCardGroupTypesOutputDto>();
        }
        /// <summary>
        /// Получение списка всех карточек
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-all-cards")]
        public IEnumerable<GetAllCardsOutputDto> GetAllCards()
        {
			// A separate contract call from get-cards below, with its own output shape.
			return _cardSystem.GetAllCards().ReadToEnumerable<GetAllCardsOutputDto>();
        }
        /// <summary>
        /// Получение списка атрибутов карточки
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-card-attributes")]
        public IEnumerable<GetCardAttributesOutputDto> GetCardAttributes(int cardId)
        {
			return _cardSystem.GetCardAttributes(cardId).ReadToEnumerable<GetCardAttributesOutputDto>();
        }
        /// <summary>
        /// Получение списка компонентов карточек
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-card-components")]
        public IEnumerable<GetCardComponentsOutputDto> GetCardComponents(int cardId)
        {
			return _cardSystem.GetCardComponents(cardId).ReadToEnumerable<GetCardComponentsOutputDto>();
        }
        /// <summary>
        /// Получение списка карточек
        /// </summary>
		[TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-cards")]
        public IEnumerable<GetCardsOutputDto> GetCards()
        {
			return _cardSystem.GetCards().ReadToEnumerable<GetCardsOutputDto>();
        }
        /// <summary>
        /// Получение списка типов и групп карточки
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-card-type-groups")]
        public IEnumerable<GetCardTypeGroupsOutputDto> GetCardTypeGroups(int cardId, int typeId)
        {
			return _cardSystem.GetCardTypeGroups(cardId, typeId).ReadToEnumerable<GetCardTypeGroupsOutputDto>();
        }
        /// <summary>
        /// Получить уникальные виды документов, привязанных к типам документа
        /// </summary>
        /// <param name="cardId">Идентификатор карточки или 0</param>
        /// <param name="doc">Задействованность карточки во всех системах=1 (фильтром будет служить поле Задействованность карточки в текущем подключении на вкладке Настройки карточки)</param>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-card-types")]
        public IEnumerable<GetCardTypesOutputDto> GetCardTypes(int cardId, int doc)
        {
			// The doc parameter is forwarded as-is; its allowed values are described in the
			// parameter notes above.
			return _cardSystem.GetCardTypes(cardId, doc).ReadToEnumerable<GetCardTypesOutputDto>();
        }
        /// <summary>
        /// Получение виды документов карточек
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-type-cards")]
        public IEnumerable<GetTypeCardsOutputDto> GetTypeCards(int inIdType)
        {
			return _cardSystem.GetTypeCards(inIdType).ReadToEnumerable<GetTypeCardsOutputDto>();
        }
        /// <summary>
        /// Получение списка карточек типов пользовательских групп.
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-type-group-card")]
        public IEnumerable<GetTypeGroupCardOutputDto> GetTypeGroupCard(int typeId, int userGroupId)
        {
			return _cardSystem.GetTypeGroupCard(typeId, userGroupId).ReadToEnumerable<GetTypeGroupCardOutputDto>();
        }
        /// <summary>
        /// Добавление новой карточки
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-card")]
        public int NewCard(NewCardInputDto objectParams)
        {
            // Write actions identify cards by name, while the read actions above take numeric ids.
            return (int)_cardSystem.NewCard(objectParams.Name, objectParams.TxtComponents);
        }
        /// <summary>
        /// Добавить атрибут в карточку
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-card-attribute")]
        public int NewCardAttribute(NewCardAttributeInputDto objectParams)
        {
            return (int)_cardSystem.NewCardAttribute(objectParams.CardName, objectParams.StAttrName, objectParams.TxtComponent);
        }
        /// <summary>
        /// Создает возможность применения данного типа документов с группой пользователей,
        /// к определенной карточке
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-card-type-user-group")]
        public int NewCardTypeUserGroup(NewCardTypeUserGroupInputDto objectParams)
        {
            // Takes the same three names that del-card-type-user-group uses to remove the link.
            return (int)_cardSystem.NewCardTypeUserGroup(objectParams.CardName, objectParams.TypeName, objectParams.GroupName);
        }
        /// <summary>
        /// Переименовать карточку
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("rename-card")]
        public int RenameCard(RenameCardInputDto objectParams)
        {
            return (int)_cardSystem.RenameCard(objectParams.Name, objectParams.StNewName);
        }
        /// <summary>
        /// Обновить карточку
        /// </summary>
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("update-card")]
        public int UpdateCard(UpdateCardInputDto objectParams)
        {
            // Takes both the current Name and NewName, so a rename and a component change go in
            // one call; rename-card changes only the name.
            return (int)_cardSystem.UpdateCard(objectParams.Name, objectParams.NewName, objectParams.TxtComponents);
        }
	}
}
