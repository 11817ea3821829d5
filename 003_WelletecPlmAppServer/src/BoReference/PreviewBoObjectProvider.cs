/*
 * Builds a preview of a business object of an integrated type, reading its data either from the
 * PLM database through DbLoodsmanSession procedures or from the external object store reached
 * through _polynomApi. PreviewBoObject picks the source. A version already found by reference goes
 * to PreviewFromDb; otherwise PreviewFromBo resolves the external object, picks a type binding and
 * reads the key, state, attributes and linked objects along the rule paths. Both sides recurse:
 * PreviewFromDb descends into child versions through BuildDbLink, and ParseLinkedObject calls
 * PreviewBoObject again for each linked external object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using AppServer.Contracts.DTO.ExternalObjects;
using Welletec.Plm.AppServer.BoReference.Models;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.AppServer.Polynom.Integration.Models;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Log;
using Welletec.Plm.DbAccess;
using Welletec.Polynom.Api;
using static Welletec.Plm.AppServer.Polynom.Integration.Models.BindingRule;
// A catalogue object stands for one object (1:1, a product) or for several (M:1, documents).
using AssociationType = Welletec.Plm.AppServer.WebApi.Enums.AssociationTypeWithPolynomEnum;

namespace Welletec.Plm.AppServer.BoReference
{
    /// <summary>
    /// Класс для получения объектов из различных источников для предпросмотра
    /// </summary>
    public class PreviewBoObjectProvider
    {
        private readonly DbSession _db;
        private readonly MetaCacheSystem _metaCache;
        private readonly BoReferenceSystem _boReference;
        private readonly MeasurementService _measurementService;
        private readonly PolynomApi _polynomApi;
        private readonly MetaDataSystem _metaDataSystem;

        private readonly Dictionary<int, PreviewBoObjectResult> _dbProcessed;
        private readonly Dictionary<(string, string), PreviewBoObjectResult> _boProcessed;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        internal PreviewBoObjectProvider(
            DbSession db,
            MetaCacheSystem metaCache,
            BoReferenceSystem boReference,
            MeasurementService measurementService,
            PolynomApi polynomApi,
            MetaDataSystem metaDataSystem
            )
        {
            _db = db;
            _metaCache = metaCache;
            _boReference = boReference;
            _measurementService = measurementService;
            _polynomApi = polynomApi;
            _metaDataSystem = metaDataSystem;
            _dbProcessed = new Dictionary<int, PreviewBoObjectResult>();
            // Keys are pairs of strings compared ordinally and case-insensitively on both parts,
            // so ("A","b") and ("a","B") address the same entry.
            _boProcessed = new Dictionary<(string, string), PreviewBoObjectResult>(ValueTupleComparer.Create(StringComparer.OrdinalIgnoreCase, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Получить предварительный просмотр о объекте
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <param name="location">Местоположение объекта в объектном хранилище</param>
        /// <param name="lockId">Номер копии</param>
        /// <param name="isInternalCall">Если true, то это вызов не из контроллера, а из метода внутри AppServer</param>
        /// <param name="versionId">Id версии объекта назначения. Нужен при поиске версии объекта в режиме MULTIPLE</param>
        public PreviewBoObjectResult PreviewBoObject(string type, string location, int lockId, bool isInternalCall = false, int versionId = 0)
        {
            // The association is read before the integration check. Its AssociationType drives
            // both the choice of source below and the lookup of the latest PLM version.
            var typeAssociation = _metaCache.TypeAssociations.GetTypeAssociation(type);
            if (!_metaCache.TypeAssociations.IsTypeIntegrated(type))
            {
                return Error.ThrowTypeHasNoPolynomIntegrationException(type);
            }

            // A versionId of 0 means any version found by type and location. A non-zero id narrows
            // the lookup to that version, which PreviewFromDb then reads with the caller's
            // location.
            var boQry = (versionId == 0) ?
                _boReference.FindVersionByRef(type, location) :
                _boReference.FindVersionByRef(type, location, versionId);
            bool boFound = boQry != null;

            //Для источников ссылок типа DOCUMENT определяем искать или нет связанный объект
            bool mayBeNotFound = !boFound || (typeAssociation.AssociationType == AssociationType.OneToMany && !isInternalCall);
            // The external store is read when no PLM version matches, or for a OneToMany type
            // called from outside. ParseLinkedObject passes isInternalCall true, so a OneToMany
            // child with a found version is read from the database instead. Example: OneToMany
            // with a version found and isInternalCall false goes to PreviewFromBo; the same call
            // with true goes to PreviewFromDb.
            if (mayBeNotFound)
            {
                // Only the result's Product is used on this path, to look for an existing PLM
                // product of the same type.
                var result = PreviewFromBo(type, location, out var usedTypeBinding);
                // A PLM product is looked up only for a OneToOne type with no pinned version and a
                // non-empty key value. Every other case returns the external preview as it is.
                if (versionId == 0 &&
                    typeAssociation.AssociationType == AssociationType.OneToOne &&
                    !string.IsNullOrEmpty(result.Product))
                {
                    // Versions of the product valid as of now are ordered by VersionNumbers, built
                    // from _db.StartVersionNumber and the _VERSION text, so the highest version
                    // comes first. FirstOrDefault yields null when the product has no versions.
                    var activeProductVersion = DbLoodsmanSession.PROC_GetProductVersions<List<DtoPROC_GetProductVersions>>(_db,
                            type, result.Product, DateTime.Now, showActualVersion: 0, query => query.List())
                        .ToList()
                        .OrderByDescending(x => new VersionNumbers(_db.StartVersionNumber, x._VERSION))
                        .FirstOrDefault();
                    // A missing version or a non-positive _ID_VERSION means there is nothing
                    // usable in PLM, so the external preview is returned.
                    if (activeProductVersion == null || activeProductVersion._ID_VERSION <= 0)
                    {
                        return result;
                    }

                    // Проверяем, с какой связью нужно интегрировать исходную деталь со сборкой
                    var boLocation = DbLoodsmanSession.PROC_GetVersionBOLocation<DtoPROC_GetVersionBOLocation>(_db,
                        activeProductVersion._ID_VERSION, query => query.SingleOrDefault());
                    // The database preview replaces the external one only when the version has a
                    // positive binding rule id and a non-blank stored location. The stored
                    // _OBJECT_LOCATION is passed on, not the location the caller gave.
                    if (boLocation != null &&
                        boLocation._BINDING_RULE_ID != null &&
                        boLocation._BINDING_RULE_ID > 0 &&
                        !string.IsNullOrWhiteSpace(boLocation._OBJECT_LOCATION))
                    {
                        return PreviewFromDb(activeProductVersion._ID_VERSION, type, activeProductVersion._PRODUCT, activeProductVersion._VERSION, boLocation._OBJECT_LOCATION, lockId);
                    }
                }

                // Reached for OneToMany types, for a pinned versionId, for an empty Product, or
                // when the latest version has no binding rule or no stored location.
                return result;
            }

            // A version was found and the type is OneToOne or the call is internal, so the PLM
            // data is used and the caller's location is kept in the result.
            return PreviewFromDb(boQry._ID_VERSION, type, boQry._PRODUCT, boQry._VERSION, location, lockId);
        }

        /// <summary>
        /// Получить предварительный просмотр версии из БД ПЛМ по идентификатору
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <param name="type">Тип объекта</param>
        /// <param name="product">Обозначение объекта</param>
        /// <param name="version">Версия объекта</param>
        /// <param name="location">Местоположение объекта в объектном хранилище</param>
        /// <param name="lockId">Номер копии</param>
        /// <param name="linkId">Идентификатор связи</param>
        /// <param name="linkType">Тип связи</param>
        private PreviewBoObjectResult PreviewFromDb(
            int versionId,
            string type,
            string product,
            string version,
            string location,
            int lockId,
            int linkId = 0,
            string linkType = null
        )
        {
            // Every query below runs inside this try. Any failure, including the missing-state
            // case, reaches the caller as the error built by ThrowCantGetBoDataFromDb, carrying
            // the inner exception's message when there is one.
            try
            {
                // Independent attribute references are looked up by type, product, version text
                // and lock, while dependent ones are looked up by versionId. Both lists go to
                // BuildDbAttribute, which uses them to attach binding rule ids and locations.
                var independentAttributes = DbLoodsmanSession.PROC_GetBOIndependentVersionAttributesReferences<List<DtoPROC_GetBOIndependentVersionAttributesReferences>>(_db,
                    type,
                    product,
                    version,
                    lockId,
                    query => query.List());

                var dependentAttributes = DbLoodsmanSession.PROC_GetBODependentAttrReferences<List<DtoPROC_GetBODependentAttrReferences>>(_db,
                    versionId,
                    lockId,
                    query => query.List());

                // Attributes are sorted by name and built with linkId 0, so BuildDbAttribute reads
                // blob values of the version itself rather than of a link.
                var attributes = DbLoodsmanSession
                    .PROC_GetInfoAboutVersion_3<List<DtoPROC_GetInfoAboutVersion_3>>(_db, versionId,
                        null, null, null, lockId, query => query.List())
                    .OrderBy(x => x._NAME)
                    .Select(x => BuildDbAttribute(versionId, 0, x._NAME, x._ATTRTYPE, x._VALUE, x._ID_UNIT, dependentAttributes, independentAttributes, lockId))
                    .ToArray();

                // The state of the version is read as of now. A null state, whether from no row or
                // from a null _STATE, is treated as lack of rights on the version.
                var state = DbLoodsmanSession.DA_GetInfoAboutVersion_15<DtoDA_GetInfoAboutVersion_15>(_db,
                        null, null, null, versionId, DateTime.Now, lockId,
                        query => query.SingleOrDefault(), null)
                    ?._STATE;
                if (state == null)
                {
                    throw Error.ThrowNoRightsOnObject(versionId);
                }

                // The state binding rule is copied into StateBindingRuleId further down, and only
                // when a row exists.
                var stateInfo = DbLoodsmanSession.PROC_GetBOStateReference<DtoPROC_GetBOStateReference>(_db, versionId, lockId, query => query.SingleOrDefault());

                var versionLocationInfo = DbLoodsmanSession.PROC_GetVersionBOLocation<DtoPROC_GetVersionBOLocation>(_db, versionId, query => query.SingleOrDefault());

                // The type binding rule id comes from the version's stored location row. When it
                // is absent, TypeBindingRuleId becomes 0 through GetValueOrDefault.
                var typeBindingRuleId = versionLocationInfo?._BINDING_RULE_ID;
                if (typeBindingRuleId == null)
                {
                    Logger.LogText(Tags.Debug, "Получение правила связывания", $"Для версии объекта [{versionId}] не найдено правило связывания типа.");
                }
                else
                {
                    // The stored id is matched against the type's configured bindings only so that
                    // a debug message is logged when it is not among them. The result still
                    // carries the stored id.
                    var typeBinding = _metaCache.TypeAssociations.GetTypeAssociation(type).TypeBindings?.SingleOrDefault(t => t.Id.Equals(typeBindingRuleId));
                    if (typeBinding == null)
                    {
                        Logger.LogText(Tags.Debug, "Получение правила связывания", $"Для версии объекта [{versionId}] не найдено правило связывания типа.");
                    }
                }

                var linkTypeNames = _metaDataSystem.GetInfoAboutType(type, 11)
                    .ReadToEnumerable<TypeInfoMode11>()
                    .Where(l => l.Direction <= 0)
                    .Select(l => l.Name)
                    .ToList();

                // linkType and linkId are set only when this call comes from BuildDbLink, so a
                // child preview carries the attributes of the link that leads to it.
                // GetLinkAttributes may yield a null entry, which the Where drops.
                var linkAttributes = GetLinkAttributes(versionId, linkType, lockId, linkId)
                    .Where(la => la != null);

                // A positive value identifies the checkout in which this version was deleted. Zero
                // or less leaves the property at its default.
                var checkoutWhereObjectWasDeleted = DbLoodsmanSession.DA_GetDeletedVersionLockId(_db, versionId);

                // Links keep only rows flagged _IS_BO_LINK == 1. Each one becomes a recursive
                // PreviewFromDb through BuildDbLink, so the result is a tree that follows mapped
                // links downward. LinkAttributes is materialised with ToArray here, so the lazy
                // iterator's queries run inside the try.
                var preview = new PreviewBoObjectResult
                {
                    VersionId = versionId,
                    TypeBindingRuleId = typeBindingRuleId.GetValueOrDefault(),
                    Type = type,
                    Product = product,
                    Version = version ?? string.Empty,
                    State = state,
                    Location = location,
                    Attributes = attributes,
                    Links = DbLoodsmanSession.PROC_GetLinksBOMapped<List<DtoPROC_GetLinksBOMapped>>(_db, versionId, lockId, query => query.List())
                        .Where(l => l._IS_BO_LINK == 1)
                        .Select(l => BuildDbLink(l, lockId)).ToArray(),
                    LinkAttributes = new List<PreviewObjectResultLinkAttribute>()
                        .Concat(linkAttributes)
                        .ToArray(),
                };

                if (stateInfo != null)
                {
                    preview.StateBindingRuleId = stateInfo._BINDING_RULE_ID;
                }

                if (checkoutWhereObjectWasDeleted > 0)
                {
                    preview.CheckoutWhereObjectWasDeleted = checkoutWhereObjectWasDeleted;
                }

                return preview;
            }
            catch (Exception ex)
            {
                throw Error.ThrowCantGetBoDataFromDb(ex.InnerException?.Message ?? ex.Message);
            }
        }

        #region Вспомогательные методы PreviewFromDb

        /// <summary>
        /// Получить атрибуты связей из базы
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <param name="linkType">Тип связи</param>
        /// <param name="linkId">Идентификатор связи</param>
        /// <param name="lockId">Номер копии</param>
        private IEnumerable<PreviewObjectResultLinkAttribute> GetLinkAttributes(int versionId, string linkType, int lockId, int linkId = 0)
        {
            // Without a link context there is nothing to attach, and the yielded null is removed
            // by the Where in PreviewFromDb. Because this is an iterator, none of its queries run
            // until the caller enumerates it.
            if (linkId == 0 || linkType == null)
            {
                yield return null;
            }

            // Dependent and independent references are fetched once per link and shared by every
            // attribute of that link.
            var dependentAttributes = DbLoodsmanSession.PROC_GetBODependentLinkAttrReferences<List<DtoPROC_GetBODependentLinkAttrReferences>>(_db,
                linkId,
                lockId,
                query => query.List());

            var independentAttributes = DbLoodsmanSession.PROC_GetBOIndependentLinkAttributesReferences<List<DtoPROC_GetBOIndependentLinkAttributesReferences>>(_db,
                linkId,
                lockId,
                query => query.List());

            // Each row is built with the child's versionId together with linkId, so blob values
            // are fetched for this pair of version and link.
            var attributes = DbLoodsmanSession.PROC_GetLinkAttributes2<List<DtoPROC_GetLinkAttributes2>>(_db,
                linkId, 0, lockId, query => query.List());

            foreach (var attr in attributes)
            {
                yield return BuildDbLinkAttribute(versionId, linkId, linkType, attr._NAME, attr._ATTRTYPE, attr._VALUE, attr._ID_UNIT, dependentAttributes, independentAttributes, lockId);
            }
        }

        /// <summary>
        /// Собрать ссылку связанного объекта на основании данных из базы
        /// </summary>
        /// <param name="link">Ссылка на связанный объект</param>
        /// <param name="lockId">Номер копии</param>
        private PreviewObjectResultLink BuildDbLink(DtoPROC_GetLinksBOMapped link, int lockId)
        {
            // Fetches the same link references as GetLinkAttributes, but builds the attributes
            // with versionId 0 and attaches them to this link entry. GetLinkAttributes attaches
            // them to the child's own preview instead.
            var dependentAttributes = DbLoodsmanSession.PROC_GetBODependentLinkAttrReferences<List<DtoPROC_GetBODependentLinkAttrReferences>>(_db,
                link._ID_LINK,
                lockId,
                query => query.List());

            var independentAttributes = DbLoodsmanSession.PROC_GetBOIndependentLinkAttributesReferences<List<DtoPROC_GetBOIndependentLinkAttributesReferences>>(_db,
                link._ID_LINK,
                lockId,
                query => query.List());

            // Идентификатор единицы измерения количества берем из связи через родителя
            var unit = _measurementService.FindUnit(link._ID_UNIT);
            // Each attribute is converted with its own _ID_UNIT inside BuildDbLinkAttribute. The
            // link's unit found above applies only to the quantities.
            var attributes = DbLoodsmanSession.PROC_GetLinkAttributes2<List<DtoPROC_GetLinkAttributes2>>(_db,
                    link._ID_LINK,
                    0,
                    lockId,
                    query => query.List()
                )
                .Select(x => BuildDbLinkAttribute(0, link._ID_LINK, link._LINK_TYPE, x._NAME, x._ATTRTYPE, x._VALUE, x._ID_UNIT, dependentAttributes, independentAttributes, lockId))
                .ToArray();

            // The child preview is built recursively with this link's id and type. Quantities are
            // stored in base units and converted with FromBase when the unit is known. If FindUnit
            // returns null, the raw base values are returned and Unit is null, while UnitId still
            // carries _ID_UNIT.
            return new PreviewObjectResultLink
            {
                Object = PreviewFromDb(link._ID_CHILD, link._TYPE_CHILD, link._PRODUCT_CHILD, link._VERSION_CHILD, link._CHILD_GUID, lockId, link._ID_LINK, link._LINK_TYPE),
                LinkType = link._LINK_TYPE,
                MinQuantity = unit?.Convert(link._MIN_QUANTITY, ConvertDirection.FromBase) ?? link._MIN_QUANTITY,
                MaxQuantity = unit?.Convert(link._MAX_QUANTITY, ConvertDirection.FromBase) ?? link._MAX_QUANTITY,
                Unit = unit?.Designation,
                ChildType = link._TYPE_CHILD,
                UnitId = link._ID_UNIT,
            };
        }

        /// <summary>
        /// Собрать атрибут на основании данных из базы
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <param name="linkId">Идентификатор связи</param>
        /// <param name="name">Имя атрибута</param>
        /// <param name="attrType">Тип атрибута</param>
        /// <param name="value">Значение атрибута</param>
        /// <param name="unitId">Идентификатор единицы измерения значения</param>
        /// <param name="dependentAttributes">Зависимые атрибуты</param>
        /// <param name="independentAttributes">Независимые атрибуты</param>
        /// <param name="lockId">Номер копии</param>
        private PreviewObjectResultAttribute BuildDbAttribute(
            int versionId,
            int linkId,
            string name,
            int attrType,
            string value,
            string unitId,
            List<DtoPROC_GetBODependentAttrReferences> dependentAttributes,
            List<DtoPROC_GetBOIndependentVersionAttributesReferences> independentAttributes,
            int lockId)
        {

            // BuildDbAttribute and BuildDbLinkAttribute follow the same steps. They differ only in
            // the result type, the types of the reference lists and the LinkType set at the end,
            // so a change to one usually belongs in both.
            var attr = new PreviewObjectResultAttribute
            {
                Name = name,
                Type = attrType
            };

            // Blob values are read separately by link id, version id and name, and sent as Base64.
            // Single requires exactly one row, and a null image becomes an empty string.
            if (MetaAttribute.IsBlob(attrType))
            {
                var attrValue = DbLoodsmanSession.PROC_GetImageValue<DtoPROC_GetImageValue>(_db, linkId, versionId, null, null, null, name, lockId,
                    query => query.Single())._IMAGE;
                attr.Value = Convert.ToBase64String(attrValue ?? Array.Empty<byte>());
            }
            else
            {
                // Non-blob values are stored in base units. ConvertFromBase returns the value to
                // display and the unit whose Designation is shown. UnitId is set only when unitId
                // is non-blank, so an empty id leaves the property at its default.
                var (val, unit) = new AttributeUnitConverter(_measurementService).ConvertFromBase(value, unitId);
                attr.Value = val;
                attr.Unit = unit?.Designation;
                if (!string.IsNullOrWhiteSpace(unitId))
                {
                    attr.UnitId = unitId;
                }
            }

            // Rules are matched by exact, case-sensitive name, and the first match wins if a list
            // holds duplicates.
            var dependentRule = dependentAttributes.FirstOrDefault(x => x._ATTRIBUTE_NAME == attr.Name);
            if (dependentRule != null)
            {
                attr.BindingRuleId = dependentRule._BINDING_RULE_ID;
            }

            // The independent rule is applied after the dependent one, so its id overwrites the
            // dependent id when it has one. Example: dependent rule 5 and independent rule 7 give
            // 7. An independent rule with no id keeps 5 but still sets Location.
            var independentRule = independentAttributes.FirstOrDefault(x => x._ATTRIBUTE_NAME == attr.Name);
            if (independentRule != null)
            {
                attr.Location = independentRule._OBJECT_LOCATION;
                if (independentRule._BINDING_RULE_ID.HasValue)
                {
                    attr.BindingRuleId = independentRule._BINDING_RULE_ID.Value;
                }
            }

            return attr;
        }

        /// <summary>
        /// Собрать атрибут связи на основании данных из базы
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <param name="linkId">Идентификатор связи</param>
        /// <param name="linkType">Тип связи</param>
        /// <param name="name">Имя атрибута</param>
        /// <param name="attrType">Тип атрибута</param>
        /// <param name="value">Значение атрибута</param>
        /// <param name="unitId">Идентификатор единицы измерения значения</param>
        /// <param name="dependentAttributes">Зависимые атрибуты</param>
        /// <param name="independentAttributes">Независимые атрибуты</param>
        /// <param name="lockId">Номер копии</param>
        private PreviewObjectResultLinkAttribute BuildDbLinkAttribute(
            int versionId,
            int linkId,
            string linkType,
            string name,
            int attrType,
            string value,
            string unitId,
            List<DtoPROC_GetBODependentLinkAttrReferences> dependentAttributes,
            List<DtoPROC_GetBOIndependentLinkAttributesReferences> independentAttributes,
            int lockId)
        {
            // Built the same way as BuildDbAttribute, using the reference lists of the link.
            var attr = new PreviewObjectResultLinkAttribute()
            {
                Name = name,
                Type = attrType
            };

            // From BuildDbLink, versionId is 0; from GetLinkAttributes, it is the child version.
            // The blob lookup key therefore depends on the caller.
            if (MetaAttribute.IsBlob(attrType))
            {
                var attrValue = DbLoodsmanSession.PROC_GetImageValue<DtoPROC_GetImageValue>(_db, linkId, versionId, null, null, null, name, lockId,
                    query => query.Single())._IMAGE;
                attr.Value = Convert.ToBase64String(attrValue ?? Array.Empty<byte>());
            }
            else
            {
                var (val, unit) = new AttributeUnitConverter(_measurementService).ConvertFromBase(value, unitId);
                attr.Value = val;
                attr.Unit = unit?.Designation;
                if (!string.IsNullOrWhiteSpace(unitId))
                {
                    attr.UnitId = unitId;
                }
            }

            // The dependent rule is applied first and the independent rule second, and the
            // independent id takes precedence when present.
            var dependentRule = dependentAttributes.FirstOrDefault(x => x._ATTRIBUTE_NAME == attr.Name);
            if (dependentRule != null)
            {
                attr.BindingRuleId = dependentRule._BINDING_RULE_ID;
            }

            var independentRule = independentAttributes.FirstOrDefault(x => x._ATTRIBUTE_NAME == attr.Name);
            if (independentRule != null)
            {
                attr.Location = independentRule._OBJECT_LOCATION;
                if (independentRule._BINDING_RULE_ID.HasValue)
                {
                    attr.BindingRuleId = independentRule._BINDING_RULE_ID.Value;
                }
            }

            // LinkType comes from the caller, not from the attribute row, so the attribute reports
            // the link it was requested for.
            attr.LinkType = linkType;
            return attr;
        }
        #endregion

        /// <summary>
        /// Получить свойства объекта из ЕСИ
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <param name="location">Местоположение объекта</param>
        /// <param name="typeBinding">Правило связывания, получаемое в рамках работы метода</param>
        internal PreviewBoObjectResult PreviewFromBo(string type, string location, out TypeBinding typeBinding)
        {
            // The catch blocks below translate all failures. Exceptions raised inside the try that
            // are not of the specific caught types, including those from Error helpers, end in the
            // final catch. They reach the caller wrapped by ThrowBoServerException with their
            // message.
            try
            {
                // The out binding stays null until GetAppropriateTypeBinding returns one.
                typeBinding = null;

                var typeAssociation = _metaCache.TypeAssociations.GetTypeAssociation(type);

                // This method is internal and does its own integration check, separately from
                // PreviewBoObject.
                if (!_metaCache.TypeAssociations.IsTypeIntegrated(type))
                {
                    throw Error.ThrowTypeHasNoPolynomIntegrationException(type);
                }

                // GetObject takes no location and is called directly after LocateObject on the
                // same _polynomApi instance, so the two calls stay together and in this order.
                var (boServerName, objectId) = _polynomApi.LocateObject(location);
                var polynomObject = _polynomApi.GetObject()?.ApiObject as IElement;
                // A location that resolves to nothing, or to an object that is not an IElement, is
                // reported as an invalid location.
                if (polynomObject == null)
                {
                    throw Error.ThrowInvalidLocation(location);
                }

                // Определяем подходящее правило связывания типа
                // Следующие атрибуты будем брать уже из него
                typeBinding = GetAppropriateTypeBinding(typeAssociation, polynomObject);

                // The key attribute becomes Product. An empty value is allowed only for OneToMany
                // types; a OneToOne type without it is an error.
                var product = GetCorrespondingKeyAttribute(type, typeAssociation.AssociationType, polynomObject, typeBinding);
                if (typeAssociation.AssociationType == AssociationType.OneToOne && product.IsNullOrEmpty())
                {
                    throw Error.ThrowCantGetKeyAttrValue(type, typeBinding.GroupName, typeBinding.ConceptName);
                }

                // The state comes from the chosen binding's state rule, or from the type's default
                // state. In the default case stateBindingRuleId stays null.
                var state = GetCorrespondingState(typeAssociation, polynomObject, typeBinding, out var stateBindingRuleId);

                // Каждый атрибут снабжаем описанием правила связывания, чтобы не дублировать отслеживание правил в транспортном классе
                var dependentAttributes = GetDependentAttributes(polynomObject, typeBinding);

                // Link attribute values are paired with their link names, so each one can later
                // report its LinkType.
                var dependentLinkAttributes = GetDependentLinkAttributes(polynomObject, typeBinding);

                // Each linked object is previewed through PreviewBoObject again, so this call can
                // recurse into other types.
                var linkedObjects = GetCorrespondingLinkedObjects(polynomObject, type, typeBinding);

                // Placeholders with null values, and ranges (for which the builders return null),
                // are dropped by the Where, so only values that are not blank reach the result.
                // Product and attribute values have the configured special characters replaced
                // through ReplaceNonPrintCharacters.
                var boObjResult = new PreviewBoObjectResult
                {
                    Type = type,
                    TypeBindingRuleId = typeBinding.Id,
                    Product = product.ReplaceNonPrintCharacters(_metaCache.SpecCharacters.Values),
                    State = state,
                    Location = location,
                    Attributes = dependentAttributes
                        .Select(attr => BuildBoAttribute(attr))
                        .Where(attr => attr != null && !string.IsNullOrWhiteSpace(attr.Value))
                        .ToArray(),
                    LinkAttributes = dependentLinkAttributes
                        .Select(attr => BuildBoLinkAttribute(attr))
                        .Where(attr => attr != null && !string.IsNullOrWhiteSpace(attr.Value))
                        .ToArray(),
                    Links = linkedObjects
                };

                // The state rule id is set only when the object's value was mapped by the state
                // rule.
                if (stateBindingRuleId != null)
                {
                    boObjResult.StateBindingRuleId = stateBindingRuleId.Value;
                }

                return boObjResult;
            }
            catch (BoServerCreationException ex)
            {
                // When the server cannot be created, the error names the first configured BO
                // server and the user: ServerUserID when set, otherwise UserStartedService.
                var firstServer = DbLoodsmanSession.CVI_GetBOServers<List<DtoCVI_GetBOServers>>(_db, query => query.List())
                    .FirstOrDefault();
                throw Error.ThrowBoServerCreationError(firstServer?._NAME, _db.ServerUserID.IsNullOrEmpty() ? _db.UserStartedService : _db.ServerUserID, ex.Message);
            }
            catch (BoObjectLookupException ex)
            {
                // Lookup failures keep their own message. Class lookup failures pass only the
                // class id.
                throw Error.ThrowBoObjectLookupError(ex.Message);
            }
            catch (BoClassLookupException ex)
            {
                throw Error.ThrowBoClassLookupError(ex.ClassId);
            }
            catch (TimeoutException)
            {
                // A timeout reports only the first configured server's name; the exception's
                // message is not passed on.
                var firstServer = DbLoodsmanSession.CVI_GetBOServers<List<DtoCVI_GetBOServers>>(_db, query => query.List())
                    .FirstOrDefault();
                throw Error.ThrowBoServerTimeoutException(firstServer?._NAME);
            }
            catch (Exception ex)
            {
                throw Error.ThrowBoServerException(ex.Message);
            }
        }

        #region Вспомогательные функции PreviewFromBo

        /// <summary>
        /// Выбрать из множества правил связывания типа наиболее подходящее
        /// </summary>
        /// <param name="typeAssociation">Типизатор</param>
        /// <param name="polynomObject">Объект ПОЛИНОМ:MDM, из которого необходимо получить данные по атрибутам</param>
        /// <returns>Необходимое правило связывания типа</returns>
        private TypeBinding GetAppropriateTypeBinding(TypeAssociation typeAssociation, IElement polynomObject)
        {
            // Bindings are tried in ascending Order and the first match wins. A null TypeBindings
            // list is treated as empty, which ends in the no-match error below.
            foreach (var typeBinding in typeAssociation.TypeBindings?.OrderBy(b => b.Order) ?? Enumerable.Empty<TypeBinding>())
            {
                // В случае, если группа и понятие в правиле связывания типа отсутствуют, то подходим любой объект
                var group = typeBinding.BindingRule.Group;
                var concept = typeBinding.BindingRule.Concept;
                // A binding with neither group nor concept matches any object, so at a low Order
                // it shadows every binding after it.
                if (group == null && concept == null)
                {
                    return typeBinding;
                }

                // Правило находится только если объект входит в группу и реализует заданное понятие
                var isConceptRealized = true;
                var isGroupContainObject = true;
                try
                {
                    // The concept is checked before the group. If the concept check throws, the
                    // group check is skipped, but the concept flag set to false still keeps the
                    // binding from matching. Concept errors arise only for a non-null concept, so
                    // concept.Name in the handlers is valid.
                    isConceptRealized = DoesObjectRealiseConcept(concept, polynomObject);
                    isGroupContainObject = DoesGroupContainObject(group, polynomObject);
                }
                catch (ConceptIsEmptyException)
                {
                    isConceptRealized = false;
                    Logger.LogException(new Exception($"У понятия не заполнен абсолютный код. Проверьте настройки правила связывания типа [{typeAssociation.Name}] для группы [{typeBinding.GroupName}] и понятия [{concept.Name}] в конфигурации."));
                }
                catch (ConceptNotFoundException ex)
                {
                    isConceptRealized = false;
                    Logger.LogException(new Exception($"Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору [{ex.AbsoluteCode}]. Проверьте настройки правила связывания типа [{typeAssociation.Name}] в конфигурации."));
                }
                catch (GroupNotFoundException ex)
                {
                    isGroupContainObject = false;
                    Logger.LogException(new Exception($"Не удалось найти группу, каталог или справочник ПОЛИНОМ:MDM по идентификатору [{ex.Location}]. Проверьте настройки правила связывания типа [{typeAssociation.Name}] в конфигурации."));
                }


                // Configuration errors are logged and the binding is skipped rather than failing
                // the preview. Example: binding Order 1 has group G, which does not contain the
                // object, and binding Order 2 has no group or concept, so binding 2 is returned.
                if (isConceptRealized && isGroupContainObject)
                {
                    return typeBinding;
                }
            }

            // Reached when no binding matches, including when the list of bindings is empty.
            throw Error.ThrowObjectDoesntMatchAnyTypeBindingRule(typeAssociation.Name);
        }

        /// <summary>
        /// Проверить, входит ли объект ПОЛИНОМ:MDM в группу
        /// </summary>
        /// <param name="group">Группа, в которую должен входить объект</param>
        /// <param name="propertyOwner">Объект для проверки</param>
        /// <exception cref="GroupNotFoundException"></exception>
        private bool DoesGroupContainObject(GroupObj group, IPropertyOwner propertyOwner)
        {
            // No group, or a group without a location, places no restriction on the object.
            if (group?.Location == null)
            {
                return true;
            }

            // The location must resolve to a scope that can contain objects. Anything else,
            // including null, raises GroupNotFoundException for the caller to log.
            if (!(_polynomApi.Locate(group.Location) is IPropertyOwnerScope groupScope))
            {
                throw new GroupNotFoundException("Не удалось найти группу, каталог или справочник ПОЛИНОМ:MDM по идентификатору", group.Location);
            }

            return groupScope.Contains(propertyOwner);
        }

        /// <summary>
        /// Проверить, подходит ли объект ПОЛИНОМ:MDM под понятие
        /// </summary>
        /// <param name="concept">Понятие, которому должен соответствовать объект</param>
        /// <param name="propertyOwner">Объект для проверки</param>
        /// <exception cref="ConceptNotFoundException"></exception>
        /// <exception cref="ConceptIsEmptyException"></exception>
        private bool DoesObjectRealiseConcept(ConceptObj concept, IPropertyOwner propertyOwner)
        {
            // No concept places no restriction on the object.
            if (concept == null)
            {
                return true;
            }

            // An empty absolute code is raised as its own exception, so callers can log a message
            // that differs from a code that is not found.
            if (concept.AbsoluteCode.IsNullOrEmpty())
            {
                throw new ConceptIsEmptyException("Абсолютный код понятия пустой.");
            }

            var polynomConcept = _polynomApi.Get<IConcept>(concept.AbsoluteCode);

            // A code that resolves to no concept is raised with that code, which callers include
            // in their log message.
            if (polynomConcept == null)
            {
                throw new ConceptNotFoundException("Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору", concept.AbsoluteCode);
            }

            return propertyOwner.Realizes(polynomConcept);
        }

        /// <summary>
        /// Определить значение основного ключевого атрибута (например, обозначения)
        /// </summary>
        /// <param name="type">Тип объекта, нужен для генерации исключения в случае ошибки</param>
        /// <param name="associationType">Тип типизатора, нужен для генерации исключения с правильным текстом в случае ошибки</param>
        /// <param name="typeBinding">Правило связывания типа объекта</param>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься значение обозначения</param>
        /// <returns>Значение ключевого атрибута</returns>
        private string GetCorrespondingKeyAttribute(string type, AssociationType? associationType, IElement polynomObject, TypeBinding typeBinding)
        {
            // Without a key rule, a OneToOne type cannot be identified and is an error, while a
            // OneToMany type simply has no Product.
            var keyRule = typeBinding.KeyAttrBindingRule;
            if (keyRule == null)
            {
                if (associationType == AssociationType.OneToOne)
                {
                    throw Error.ThrowKeyAttrBindingRuleNotFound(type, typeBinding.GroupName, typeBinding.ConceptName);
                }

                return null;
            }

            // The key property is found by following the rule's path, in the same way as dependent
            // attributes.
            var keyAttribute = GetCorrespondingProperty(polynomObject, keyRule);
            if (keyAttribute == null)
            {
                Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать значение ключевого атрибута типа по правилу связывания.");
                return null;
            }

            // ProcessPropertyValue turns the raw property into a BoAttributeValue. Only its Value
            // text is kept, and a null result gives null.
            var keyAttributeValue = _polynomApi.ProcessPropertyValue(keyAttribute);
            return keyAttributeValue?.Value;
        }

        /// <summary>
        /// Определить состояние объекта
        /// </summary>
        /// <param name="typeAssociation">Типизатор, нужен для генерации исключения в случае ошибки</param>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься состояние</param>
        /// <param name="typeBinding">Правило связывания типа объекта</param>
        /// <param name="stateBindingRuleId">Идентификатор правила связывания состояния, который был определен в рамках метода</param>
        /// <returns>Состояние объекта</returns>
        private string GetCorrespondingState(TypeAssociation typeAssociation, IElement polynomObject, TypeBinding typeBinding, out int? stateBindingRuleId)
        {
            // Every exception here, including the configuration errors and a missing type in
            // GetDefaultState, is rethrown through ThrowStateBindingRuleError with the association
            // name.
            try
            {
                stateBindingRuleId = null;
                var stateRule = typeBinding.StateAssociation;
                // No state rule means the type's default state applies. GetDefaultState finds that
                // state by typeAssociation.Id alone.
                if (stateRule == null)
                {
                    return GetDefaultState(typeAssociation, stateRule);
                }

                // A state rule without a binding rule is a configuration error rather than a case
                // for the default state.
                if (stateRule.BindingRule == null)
                {
                    throw Error.ThrowStateBindingRuleNotFound(typeAssociation.Name, typeBinding.GroupName, typeBinding.ConceptName);
                }

                // The state property is read directly from the object by its absolute code. Unlike
                // attribute rules, no path is followed.
                var stateAttribute = GetProperty(polynomObject, stateRule.BindingRule.Property.AbsoluteCode);
                var polynomState = _polynomApi.ProcessPropertyValue(stateAttribute);
                // StatesMap pairs each PLM state (Key) with the external values that map to it,
                // and the first pair whose values contain the object's value is taken. When
                // nothing matches, the default pair has a null Key. Example: {S1: [A, B], S2: [C]}
                // with value B gives S1.
                var loodsmanState = stateRule.StatesMap.FirstOrDefault(p => p.Value.Contains(polynomState?.Value));
                // An unreadable value or an unmapped value both fall back to the type's default
                // state, leaving stateBindingRuleId null.
                if (polynomState == null || loodsmanState.Key == null)
                {
                    Logger.LogText(Tags.Debug, "Поиск по правилу связывания",
                        $"Для состояния объекта ПОЛИНОМ:MDM [{polynomState?.Value}] не удалось подобрать состояние типа ЛОЦМАН:PLM по правилу связывания состояния.");
                    return GetDefaultState(typeAssociation, stateRule);
                }

                // The rule id is reported only when the state was actually mapped by it.
                stateBindingRuleId = stateRule.Id;
                return loodsmanState.Key;
            }
            catch (Exception ex)
            {
                throw Error.ThrowStateBindingRuleError(typeAssociation.Name, ex.Message);
            }
        }

        /// <summary>
        /// Определить состояние по умолчанию
        /// </summary>
        /// <param name="typeAssociation">Типизатор, по которому будем искать состояние по умолчанию</param>
        /// <param name="stateAssociation">Правило связывания состояния</param>
        /// <returns>Состояние по умолчанию</returns>
        private string GetDefaultState(TypeAssociation typeAssociation, StateAssociation stateAssociation)
        {
            // All types are listed and the one whose _ID equals typeAssociation.Id is picked.
            // SingleOrDefault throws if two types share the id, and no match raises the
            // type-not-found error.
            var type = DbLoodsmanSession.CVI_GetTypes<List<DtoCVI_GetTypes>>(_db, query => query.List())
                .SingleOrDefault(t => t._ID == typeAssociation.Id);
            if (type != null)
            {
                return type._STATE;
            }

            throw Error.ThrowTypeNotFound(typeAssociation.Name);
        }

        /// <summary>
        /// Получить информацию о зависимых атрибутах из ЕСИ по правилу связывания типа
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься атрибуты</param>
        /// <param name="typeBinding">Правило связывания типа объекта</param>
        /// <returns>Информация</returns>
        private List<BoAttributeValue> GetDependentAttributes(IElement polynomObject, TypeBinding typeBinding)
        {
            // The list has one entry per configured association, in configuration order. An
            // association without a value gets a placeholder with a null Value so its name is
            // kept, and PreviewFromBo later drops such entries.
            var attributesValues = new List<BoAttributeValue>();
            if (typeBinding.DependentAttrAssociations == null)
            {
                return attributesValues;
            }

            foreach (var attributeAssociation in typeBinding.DependentAttrAssociations)
            {
                var property = GetCorrespondingProperty(polynomObject, attributeAssociation.BindingRule);
                BoAttributeValue attrValue = null;
                if (property != null)
                {
                    attrValue = _polynomApi.ProcessPropertyValue(property, attributeAssociation.Name);
                }

                // A missing property and an empty value are handled alike: both produce the
                // placeholder.
                if (property == null || string.IsNullOrEmpty(attrValue?.Value))
                {
                    Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать значение атрибута типа по правилу связывания.");
                    attributesValues.Add(new BoAttributeValue
                    {
                        Name = attributeAssociation.Name,
                        Value = null,
                        IdUnit = null,
                    });
                    continue;
                }

                // The binding rule id is set on the value here, so BuildBoAttribute can carry it
                // into the result.
                attrValue.BindingRuleId = attributeAssociation.BindingRuleId;
                attributesValues.Add(attrValue);
            }

            return attributesValues;
        }

        /// <summary>
        /// Получить информацию о зависимых атрибутах связи из ЕСИ по правилу связывания типа
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься атрибуты</param>
        /// <param name="typeBinding">Правило связывания типа объекта</param>
        /// <returns>Информация</returns>
        private List<(string, BoAttributeValue)> GetDependentLinkAttributes(IElement polynomObject, TypeBinding typeBinding)
        {
            // Works like GetDependentAttributes, but each value is paired with the association's
            // LinkName, which BuildBoLinkAttribute uses as LinkType.
            var attributesValues = new List<(string, BoAttributeValue)>();
            if (typeBinding.DependentLinkAttrAssociations == null)
            {
                return attributesValues;
            }

            foreach (var attributeAssociation in typeBinding.DependentLinkAttrAssociations)
            {
                var property = GetCorrespondingProperty(polynomObject, attributeAssociation.BindingRule);
                BoAttributeValue attrValue = null;
                if (property != null)
                {
                    attrValue = _polynomApi.ProcessPropertyValue(property, attributeAssociation.Name);
                }

                // A missing property or an empty value produces a placeholder that keeps the link
                // name and the attribute name.
                if (property == null || string.IsNullOrEmpty(attrValue?.Value))
                {
                    Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать значение атрибута связи типа по правилу связывания.");
                    attributesValues.Add((attributeAssociation.LinkName, new BoAttributeValue
                    {
                        Name = attributeAssociation.Name,
                        IdUnit = null,
                        Value = null
                    }));
                    continue;
                }

                // The binding rule id is set here, so BuildBoLinkAttribute can carry it into the
                // result.
                attrValue.BindingRuleId = attributeAssociation.BindingRuleId;
                attributesValues.Add((attributeAssociation.LinkName, attrValue));
            }

            return attributesValues;
        }

        /// <summary>
        /// Получить свойство из ЕСИ по правилу связывания атрибута
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься свойство</param>
        /// <param name="bindingRule">Правило связывания типа атрибута</param>
        /// <returns>Свойство</returns>
        private IProperty GetCorrespondingProperty(IElement polynomObject, BindingRule bindingRule)
        {
            // Any failure, including a path part without a link, is rethrown through
            // ThrowAttrBindingRuleError with the rule property's name.
            try
            {
                IElement currentObject;
                // Ход по DM, если путь от ТДО/ТПД к свойству пуст
                if (bindingRule.Path.IsNullOrEmpty())
                {
                    // With no path, the property is read from the object itself, whatever the
                    // Affiliation.
                    return GetProperty(polynomObject, bindingRule.Property?.AbsoluteCode);
                }

                // Ход по пути, чтобы добраться от ТДО/ТДС до требуемого объекта в ПОЛИНОМ:MDM
                currentObject = polynomObject;
                // currentLink holds the link taken from the object where the latest step started,
                // so after the loop it is the link leading to the final object.
                ILink currentLink = null;
                foreach (var pathPart in bindingRule.Path)
                {
                    // Every path part must name a link; a part without one is a configuration
                    // error.
                    if (pathPart.Link == null)
                    {
                        throw Error.ThrowLinkDoesntSetInBindingRule();
                    }

                    // Особый случай, когда атрибут берется не со связанного объекта,
                    // а с документа :MDM, связанного с объектом непосредственно
                    // В этом случае нужно резко прервать цикл
                    if (pathPart.Link?.AbsoluteCode == "isDocument")
                    {
                        // For an "isDocument" part, the remaining path parts are not visited. The
                        // property is read from the matching document of the current object, and
                        // null is returned when there is none.
                        var document = GetCorrespondingDocument(currentObject, pathPart);
                        if (document == null)
                        {
                            return null;
                        }

                        return GetProperty(document, bindingRule.Property?.AbsoluteCode);
                    }

                    // The link is taken from the object the step starts at, before currentObject
                    // moves on.
                    currentLink = GetLink(currentObject, pathPart.Link?.AbsoluteCode);

                    // A step that finds no linked object ends the walk with null rather than an
                    // error.
                    currentObject = FindLinkedObject(currentObject, pathPart);
                    if (currentObject == null)
                    {
                        Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось найти подходящий связанный объект ПОЛИНОМ:MDM по правилу связывания.");
                        return null;
                    }
                }

                // Affiliation "Объект" reads the property from the final object; any other value
                // reads it from the link instance between the last two objects. Example: path [L1,
                // L2] from X reaches Y, then Z. The property comes from Z, or from Y's L2 link
                // instance for Z.
                var rightObject = bindingRule.Affiliation == "Объект"
                    ? currentObject
                    : currentLink.GetLinkInstance(currentObject);
                return GetProperty(rightObject, bindingRule.Property?.AbsoluteCode);
            }
            catch (Exception ex)
            {
                throw Error.ThrowAttrBindingRuleError(bindingRule.Property?.Name, ex.Message);
            }
        }

        /// <summary>
        /// Получить свойство объекта по определенному пути
        /// </summary>
        /// <param name="obj">Объект ПОЛИНОМ:MDM</param>
        /// <param name="propertyCode">Свойство</param>
        internal static IProperty GetProperty(IPropertyOwner obj, string propertyCode)
        {
            // A null object or property list yields null, so callers can pass the results of
            // failed lookups straight in.
            if (obj == null)
            {
                return null;
            }

            var properties = obj.Properties;
            if (properties == null)
            {
                return null;
            }

            // A property matches when its contract property source has the code, either on its
            // PropertySource or on itself, or when its Definition has the code. Because && binds
            // tighter than ||, the two halves are alternatives. The first match in Properties
            // order is returned.
            return properties.FirstOrDefault(item => item.ContractPropertySource != null && (item.ContractPropertySource.PropertySource.AbsoluteCode == propertyCode ||
                                            item.ContractPropertySource.AbsoluteCode == propertyCode) ||
                                            item.Definition != null && item.Definition.AbsoluteCode == propertyCode);
        }

        /// <summary>
        /// Найти подходящий связанный объект по элементу пути (связанным объектам из ветви)
        /// </summary>
        /// <param name="currentObject">Объект, из которого будет происходить ход по ветви</param>
        /// <param name="path">Элемент пути (связанного объекта из ветви)</param>
        /// <returns>Искомый связанный объект</returns>
        private IElement FindLinkedObject(IElement currentObject, PathObj path)
        {
            // 1. Если в правиле связывания указан результирующий понятие, требуется найти связанный объект с учетом его реализации
            // 2. Если понятие не указано, связанный объект только один
            var definition = _polynomApi.Get<ILinkDefinition>(path.Link?.AbsoluteCode);
            // The link is first looked up by the definition's Source end. With a concept, only
            // elements that realise it are considered; otherwise the first linked element is
            // taken.
            var currentSourceLink = currentObject.GetLink(definition?.Source);
            // The concept is resolved only when the path part has an absolute code for it.
            var concept = path?.Concept?.AbsoluteCode == null ? null : _polynomApi.Get<IConcept>(path.Concept.AbsoluteCode);

            var element = concept != null
                ? currentSourceLink?.LinkedItems.Where(l => l.LinkedElement.Realizes(concept))
                    .FirstOrDefault()?.LinkedElement
                : currentSourceLink?.LinkedItems.FirstOrDefault()?.LinkedElement;

            // When the Source end yields nothing, the Destination end is tried in the same way, so
            // a link can be walked from either side.
            if (element == null)
            {
                var currentDestinationLink = currentObject.GetLink(definition.Destination);
                element = concept != null
                    ? currentDestinationLink?.LinkedItems.Where(l => l.LinkedElement.Realizes(concept))
                        .FirstOrDefault()?.LinkedElement
                    : currentDestinationLink?.LinkedItems.FirstOrDefault()?.LinkedElement;
            }

            return element;
        }

        /// <summary>
        /// Найти связь по текущему объекту и коду определения связи ПОЛИНОМ:MDM
        /// </summary>
        /// <param name="currentObject">Текущий объект ПОЛИНОМ:MDM</param>
        /// <param name="linkAbsoluteCode">Абсолютный код определения связи</param>
        private ILink GetLink(IElement currentObject, string linkAbsoluteCode)
        {
            // The Source-side link is returned whenever the object has one; otherwise the
            // Destination-side link is returned, or null.
            var definition = _polynomApi.Get<ILinkDefinition>(linkAbsoluteCode);
            var currentSourceLink = currentObject.GetLink(definition?.Source);
            var currentDestinationLink = currentObject.GetLink(definition?.Destination);
            return currentSourceLink ?? currentDestinationLink;
        }

        /// <summary>
        /// Найти объект ПОЛИНОМ:MDM типа документ по элементу пути (связанного объекта из ветви)
        /// </summary>
        /// <param name="currentObject">Объект, из которого будет происходить ход по ветви</param>
        /// <param name="path">Элемент пути (связанного объекта из ветви)</param>
        /// <returns>Искомый объект ПОЛИНОМ:MDM типа документ</returns>
        private IDocument GetCorrespondingDocument(IElement currentObject, PathObj path)
        {
            // Documents are checked in AllDocuments order. Only the path part's concept selects
            // among them; its link code plays no part here.
            var allDocuments = currentObject.AllDocuments;
            foreach (var ownedDocument in allDocuments)
            {
                // 1. Если в правиле связывания указан результирующий понятие, требуется найти документ с учетом его реализации
                // (Поскольку документ может быть и не приколот, logicalDocument запрашиваем у ownedDocument,
                // чтобы атрибуты документа отдавались всегда)
                var document = ownedDocument.Document;
                // Without a concept, the first document is taken even if others exist.
                if (path.Concept == null)
                {
                    return document;
                }

                // Concept errors are logged and the document is treated as not matching, so the
                // search moves on to the next one.
                var isConceptRealized = false;
                try
                {
                    isConceptRealized = DoesObjectRealiseConcept(path.Concept, document);
                }
                catch (ConceptIsEmptyException)
                {
                    Logger.LogException(new Exception($"У понятия не заполнен абсолютный код. В конфигурации у документа {path.Link.Name} отсутствует абсолютный код понятия [{path.Concept.Name}]."));
                }
                catch (ConceptNotFoundException ex)
                {
                    Logger.LogException(new Exception($"Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору [{ex.AbsoluteCode}]. Проверьте настройки понятия [{path.Concept.Name}] документа [{path.Link.Name}] в конфигурации."));
                }

                if (isConceptRealized)
                {
                    return document;
                }
            }

            // Reached when the object has no documents or none of them realises the concept.
            Logger.LogText(Tags.Debug, "Поиск по правилу связывания", $"Не удалось подобрать документ ПОЛИНОМ:MDM, реализующий понятие {path.Concept?.Name}, согласно правилу связывания.");
            return null;
        }

        /// <summary>
        /// Собрать информацию об атрибуте для превью из ЕСИ
        /// </summary>
        /// <param name="attr">Атрибут из ЕСИ</param>
        private PreviewObjectResultAttribute BuildBoAttribute(BoAttributeValue attr)
        {
            // Range values are not shown as single attributes. The returned null is filtered out
            // by callers.
            if (attr.IsRange())
            {
                return default;
            }

            // Type comes from the metadata cache by attribute name, and Unit from the measurement
            // service by IdUnit. An unknown unit id leaves Unit null while UnitId keeps the id.
            var attribute = new PreviewObjectResultAttribute
            {
                Name = attr.Name,
                Value = attr.Value.ReplaceNonPrintCharacters(_metaCache.SpecCharacters.Values),
                Type = (int)_metaCache.Attributes[attr.Name].Type,
                Unit = _measurementService.FindUnit(attr.IdUnit)?.Designation,
                UnitId = attr.IdUnit
            };

            // BindingRuleId is set only when the value carries one, which GetDependentAttributes
            // ensures for found values.
            if (attr.BindingRuleId.HasValue)
            {
                attribute.BindingRuleId = attr.BindingRuleId.Value;
            }

            return attribute;
        }

        /// <summary>
        /// Собрать информацию об атрибуте для превью из ЕСИ
        /// </summary>
        /// <param name="input">Атрибут из ЕСИ и имя связи, к которой он относится</param>
        private PreviewObjectResultLinkAttribute BuildBoLinkAttribute((string, BoAttributeValue) input)
        {
            // The tuple pairs a link name with its value, as built by GetDependentLinkAttributes
            // or by GetIndependentLinkAttribute.
            var (linkName, attr) = input;
            // Ranges return null and are filtered out by callers, as in BuildBoAttribute.
            if (attr.IsRange())
            {
                return default;
            }

            var attribute = new PreviewObjectResultLinkAttribute
            {
                Name = attr.Name,
                Value = attr.Value.ReplaceNonPrintCharacters(_metaCache.SpecCharacters.Values),
                Type = (int)_metaCache.Attributes[attr.Name].Type,
                Unit = _measurementService.FindUnit(attr.IdUnit)?.Designation,
                UnitId = attr.IdUnit,
                LinkType = linkName
            };

            if (attr.BindingRuleId.HasValue)
            {
                attribute.BindingRuleId = attr.BindingRuleId.Value;
            }

            return attribute;
        }

        #endregion

        /// <summary>
        /// Получить независимый атрибут типа объекта из ЕСИ
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <param name="attrName">Имя атрибута</param>
        /// <param name="location">Местоположение объекта</param>
        internal PreviewObjectResultAttribute GetIndependentAttr(string type, string attrName, string location)
        {
            // Reads one independent attribute on demand, outside PreviewFromBo, by locating the
            // external object in the same two-call order.
            var typeAssociation = _metaCache.TypeAssociations.GetTypeAssociation(type);
            var (serverName, objectId) = _polynomApi.LocateObject(location);
            var polynomObject = _polynomApi.GetObject().ApiObject as IElement;
            // Associations are matched by exact name and the first one wins. No match raises
            // ThrowAttrBindingRuleNotFound.
            var attrAssociation = typeAssociation.IndependentAttrAssociations
                .Where(a => a.Name == attrName)
                .FirstOrDefault();
            if (attrAssociation != null)
			{
                return GetIndependentAttribute(attrAssociation, polynomObject, location);
            }

            throw Error.ThrowAttrBindingRuleNotFound(type, attrName);
        }

        /// <summary>
        /// Получить независимый атрибут связи типа объекта из ЕСИ
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <param name="attrName">Имя атрибута</param>
        /// <param name="location">Местоположение объекта</param>
        internal PreviewObjectResultLinkAttribute GetIndependentLinkAttr(string type, string attrName, string location)
        {
            var typeAssociation = _metaCache.TypeAssociations.GetTypeAssociation(type);
            var (serverName, objectId) = _polynomApi.LocateObject(location);
            var polynomObject = _polynomApi.GetObject().ApiObject as IElement;
            // The ?. lets a type with no independent link associations fall through to the
            // not-found error.
            var attrAssociation = typeAssociation.IndependentLinkAttrAssociations?
                .Where(a => a.Name == attrName)
                .FirstOrDefault();
            if (attrAssociation != null)
            {
                return GetIndependentLinkAttribute(attrAssociation, polynomObject, location);
            }

            throw Error.ThrowAttrBindingRuleNotFound(type, attrName);
        }

        /// <summary>
        /// Получить независимый атрибут объекта из ЕСИ по типизатору
        /// </summary>
        /// <param name="association">Типизатор</param>
        /// <param name="polynomObject">Объект ПОЛИНОМ:MDM</param>
        /// <param name="location">Местоположение объекта</param>
        private PreviewObjectResultAttribute GetIndependentAttribute(IndependentAttrAssociation association, IElement polynomObject, string location)
        {
            // Определяем подходящее правило связывания независимого атрибута
            var attributeBinding = GetAppropriateAttrBinding(association, polynomObject);
            // В случае ошибки возвращаем имя атрибута без значения
            var defaultValue = new PreviewObjectResultAttribute
			{
				Name = association.Name,
				Type = (int)_metaCache.Attributes[association.Name].Type,
				Unit = null,
				Value = null,
				UnitId = null
			};
			// With no matching binding, only the name and type are returned.
			if (attributeBinding == null)
			{
				return defaultValue;
			}

            PreviewObjectResultAttribute independentAttribute = null;
            // The property is found by following the chosen binding's path, as for dependent
            // attributes.
            var property = GetCorrespondingProperty(polynomObject, attributeBinding.BindingRule);
            BoAttributeValue attrValue = _polynomApi.ProcessPropertyValue(property, association.Name);
            if (property != null)
            {
                // BuildBoAttribute returns null for a range, which the check below treats like a
                // missing value.
                independentAttribute = BuildBoAttribute(attrValue);
            }

            // A missing property, a range or an empty value all yield the default, which keeps
            // Name and Type so the caller still sees the attribute.
            if (property == null || string.IsNullOrEmpty(independentAttribute?.Value))
            {
                Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать значение атрибута типа по правилу связывания.");
                return defaultValue;
            }

            // The binding rule id and the object's location are added only to a value that was
            // actually found.
            independentAttribute.BindingRuleId = attributeBinding.BindingRuleId;
            independentAttribute.Location = location;
            return independentAttribute;
        }

        /// <summary>
        /// Получить независимый атрибут связи объекта из ЕСИ по типизатору
        /// </summary>
        /// <param name="association">Типизатор</param>
        /// <param name="polynomObject">Объект ПОЛИНОМ:MDM</param>
        /// <param name="location">Местоположение объекта</param>
        private PreviewObjectResultLinkAttribute GetIndependentLinkAttribute(IndependentLinkAttrAssociation association, IElement polynomObject, string location)
        {
            // Определяем подходящее правило связывания независимого атрибута
            var attributeBinding = GetAppropriateAttrBinding(association, polynomObject);
            // В случае ошибки возвращаем имя атрибута без значения
            var defaultValue = new PreviewObjectResultLinkAttribute
            {
                Name = association.Name,
                Type = (int)_metaCache.Attributes[association.Name].Type,
                Unit = null,
                Value = null,
                LinkType = association.LinkName
            };
            // With no matching binding, the name, type and link name are returned without a value.
            if (attributeBinding == null)
            {
                return defaultValue;
            }

            PreviewObjectResultLinkAttribute independentAttribute = null;
            var property = GetCorrespondingProperty(polynomObject, attributeBinding.BindingRule);
            BoAttributeValue attrValue = _polynomApi.ProcessPropertyValue(property, association.Name);
            if (property != null)
            {
                // The association's LinkName is paired with the value, so the result reports that
                // link as LinkType.
                independentAttribute = BuildBoLinkAttribute((association.LinkName, attrValue));
            }

            // A missing property, a range or an empty value yield the default that keeps the link
            // name.
            if (property == null || string.IsNullOrEmpty(independentAttribute?.Value))
            {
                Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать значение атрибута связи типа по правилу связывания.");
                return defaultValue;
            }

            independentAttribute.BindingRuleId = attributeBinding.BindingRuleId;
            independentAttribute.Location = location;
            return independentAttribute;
        }

        /// <summary>
        /// Выбрать из множества правил связывания независимого атрибута объекта наиболее подходящее 
        /// </summary>
        /// <param name="association">Типизатор</param>
        /// <param name="polynomObject">Объект ПОЛИНОМ:MDM, из которого необходимо получить данные по атрибутам</param>
        /// <returns>Необходимое правило связывания независимого атрибута</returns>
        private IndependentAttrBinding GetAppropriateAttrBinding(IndependentAttrAssociation association, IElement polynomObject)
        {
            // Selects the binding like GetAppropriateTypeBinding, over the association's
            // BindingRules. No match returns null instead of throwing, so the caller can fall back
            // to an empty value.
            foreach (var attributeBinding in association.BindingRules.OrderBy(b => b.Order))
            {
                // В случае, если группа и понятие в правиле связывания типа отсутствуют, то подходим любой объект
                var group = attributeBinding.BindingRule.Group;
                var concept = attributeBinding.BindingRule.Concept;
                // A rule with neither group nor concept matches any object and stops the search.
                if (group == null && concept == null)
				{
                    return attributeBinding;
				}

                // Правило находится только если объект входит в группу и реализует заданное понятие
                var isConceptRealized = true;
                var isGroupContainObject = true;
                try
                {
                    // The concept is checked before the group, and a concept error skips the group
                    // check while leaving the concept flag false.
                    isConceptRealized = DoesObjectRealiseConcept(concept, polynomObject);
                    isGroupContainObject = DoesGroupContainObject(group, polynomObject);
                }
                catch (ConceptIsEmptyException)
                {
                    isConceptRealized = false;
                    Logger.LogException(new Exception($"У понятия не заполнен абсолютный код. Проверьте настройки правила связывания независимого атрибута [{association.Name}] для группы [{group?.Name}] и понятия [{concept.Name}] в конфигурации."));
                }
                catch (ConceptNotFoundException ex)
                {
                    isConceptRealized = false;
                    Logger.LogException(new Exception($"Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору [{ex.AbsoluteCode}]. Проверьте настройки правила связывания независимого атрибута [{association.Name}] в конфигурации."));
                }
                catch (GroupNotFoundException ex)
                {
                    isGroupContainObject = false;
                    Logger.LogException(new Exception($"Не удалось найти группу, каталог или справочник ПОЛИНОМ:MDM по идентификатору [{ex.Location}]. Проверьте настройки правила связывания независимого атрибута [{association.Name}] в конфигурации."));
                }

                if (isConceptRealized && isGroupContainObject)
                {
                    return attributeBinding;
                }
            }

            Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать правило связывания независимого атрибута " + association.Name + ".");
            return null;
        }

        /// <summary>
        /// Получить информацию о связанных объектах из ЕСИ по правилу связывания типа
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься связанные объекты</param>
        /// <param name="type">Тип БО Ивк, нужен для генерации исключения в случае ошибки</param>
        /// <param name="typeBinding">Правило связывания типа объекта</param>
        /// <returns>Информация о связанных объектах</returns>
        private PreviewObjectResultLink[] GetCorrespondingLinkedObjects(IElement polynomObject, string type, TypeBinding typeBinding)
        {
            // Link entries from all associations of the binding are concatenated in association
            // order.
            var linkObjects = new List<PreviewObjectResultLink>();

            foreach (var linkAssociation in typeBinding.LinkAssociations)
            {
                linkObjects.AddRange(GetLinkedObjects(polynomObject, type, linkAssociation));
            }

            return linkObjects.ToArray();
        }

        /// <summary>
        /// Получить информацию о связанных объектах
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься связанные объекты</param>
        /// <param name="type">Тип БО Ивк, нужен для генерации исключения в случае ошибки</param>
        /// <param name="linkAssociation">Привязка отношения к отношению ПОЛИНОМ:MDM</param>
        /// <returns>Отношения</returns>
        private List<PreviewObjectResultLink> GetLinkedObjects(IElement polynomObject, string type, LinkAssociation linkAssociation)
        {
            // The rule's last path part must name a link. A null or empty path fails here too,
            // which guarantees that GetLastLink takes at least one step.
            var rule = linkAssociation.BindingRule;
            var link = rule.Path?.LastOrDefault()?.Link;
            if (link == null)
            {
                throw Error.ThrowLinkInPathDoesntSetInBindingRule();
            }

            // lastLink is the link leaving the object reached before the final step. Every item on
            // it becomes a link entry, not only the item FindLinkedObject picked. Example: path
            // [L1] from X gives X's L1 link, and all its items are returned.
            var lastLink = GetLastLink(polynomObject, rule);
            if (lastLink != null)
            {
                var result = new List<PreviewObjectResultLink>();
                result.AddRange(lastLink.LinkedItems.Select(l => ParseLinkedObject(l, lastLink, type, linkAssociation)));
                
                return result;
            }

            return new List<PreviewObjectResultLink>();
        }

        /// <summary>
        /// Найти последнюю связь в пути
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, от которого начинается путь</param>
        /// <param name="bindingRule">Правило связывания</param>
        private ILink GetLastLink(IElement polynomObject, BindingRule bindingRule)
        {
            // Ход по пути, чтобы добраться до объекта, от которого идет последняя связь в пути
            var currentObject = polynomObject;
            // As in GetCorrespondingProperty, currentLink is taken before each step, so after the
            // loop it is the link into the final object.
            ILink currentLink = null;
            foreach (var pathPart in bindingRule.Path)
            {
                if (pathPart.Link == null)
                {
                    throw Error.ThrowLinkDoesntSetInBindingRule();
                }

                // Помимо всего прочего с помощью этой ссылки не получится получить связанные БО, только документы
                if (pathPart.Link?.AbsoluteCode == "isDocument")
                {
                    // Documents cannot be link targets here, so an "isDocument" part is a
                    // configuration error rather than a shortcut as in GetCorrespondingProperty.
                    throw Error.ThrowLinkInPathCouldNotBeDocument();
                }

                currentLink = GetLink(currentObject, pathPart.Link?.AbsoluteCode);

                // A step that finds no linked object makes the whole association contribute no
                // links.
                currentObject = FindLinkedObject(currentObject, pathPart);
                if (currentObject == null)
                {
                    Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось найти подходящий связанный объект ПОЛИНОМ:MDM по правилу связывания.");
                    return null;
                }
            }

            return currentLink;
        }

        /// <summary>
        /// Спарсить связанный объект
        /// </summary>
        /// <param name="linkable">Объект ПОЛИНОМ:MDM</param>
        /// <param name="link">Ссылка ПОЛИНОМ:MDM</param>
        /// <param name="type">Тип объкта БО Ивк</param>
        /// <param name="linkAssociation">Привязка отношения к отношению ПОЛИНОМ:MDM</param>
        /// <returns>Объект ЕСИ и информация о количестве</returns>
        private PreviewObjectResultLink ParseLinkedObject(ILinkable linkable, ILink link, string type, LinkAssociation linkAssociation)
        {
            // The linkable is used as an IElement, both for choosing the quantity rule and for its
            // own location.
            var polynomObject = linkable as IElement;
            var linkName = linkAssociation.LinkName;

            // Из типизатора связи берем привязку, чтобы правильно парсить количество
            var quantityAssociation = GetAppropriateQuantityAssociation(linkAssociation, polynomObject);
            Measurements.Unit defaultUnit = null;
            string unitId = null;
            double? minQuantity = null;
            double? maxQuantity = null;
            // Links that are not quantities keep NaN for min and max and have no unit. For
            // quantity links, a missing rule or attribute is an error.
            if (linkAssociation.IsQuantity)
            {
                if (quantityAssociation?.BindingRule == null)
                {
                    throw Error.ThrowLinkQuantityBindingRuleNotFound();
                }

                // GetQuantityAttribute returns a placeholder with null values when nothing is
                // found, and GetQuantity then falls back to 1 for both bounds.
                var quantityAttribute = GetQuantityAttribute(quantityAssociation, polynomObject, link);
                if (quantityAttribute == null)
                {
                    throw Error.ThrowObjectDoesntMatchAnyQuantityBindingRule(linkName);
                }

                // Определяем единицу измерения количества
                unitId = quantityAttribute.IdUnit;
                // The unit comes from the quantity value itself, and an unknown id leaves Unit
                // null.
                defaultUnit = _measurementService.FindUnit(unitId);

                // Собираем минимум и максимум
                var (minValue, maxValue) = GetValueBoundaries(quantityAttribute);
                minQuantity = minValue;
                maxQuantity = maxValue;
            }

            // The child is previewed through PreviewBoObject with lockId 0 and isInternalCall
            // true, so a OneToMany child that already exists in PLM is read from the database. The
            // recursion repeats for the child's own links.
            return new PreviewObjectResultLink
            {
                LinkType = linkName,
                ChildType = linkAssociation.ChildType,
                MinQuantity = minQuantity ?? double.NaN,
                MaxQuantity = maxQuantity ?? double.NaN,
                Unit = defaultUnit?.Designation,
                UnitId = unitId,
                Object = PreviewBoObject(linkAssociation.ChildType, polynomObject.GetBOSimpleLocation(), 0, true)
            };
        }

        /// <summary>
        /// Определить минимальное и максимальное количество связанных объектов по правилу связывания
        /// </summary>
        /// <param name="quantityAttribute">Атрибут количества</param>
        private static (double, double) GetValueBoundaries(BoAttributeValue quantityAttribute)
        {
            // Tolerances are added as given, so a negative lower tolerance lowers the minimum.
            // Example: Value "2", LowerTolerance -0.1 and UpperTolerance 0.2 give (1.9, 2.2);
            // missing tolerances add 0.
            GetQuantity(quantityAttribute, out var minValue, out var maxValue);

            minValue += quantityAttribute.LowerTolerance ?? 0.0;
            maxValue += quantityAttribute.UpperTolerance ?? 0.0;

            return (minValue, maxValue);
        }

        internal static void GetQuantity(BoAttributeValue attribute, out double minValue, out double maxValue)
        {
            // Both bounds start at 1, which stands when nothing else supplies a value.
            maxValue = minValue = 1;
            // A single parseable Value sets both bounds; double.TryParse uses the current
            // culture's number format. Otherwise MinQuantity and MaxQuantity are used separately.
            // Example: Value null, MinQuantity null and MaxQuantity 5 give (1, 5).
            if (!string.IsNullOrWhiteSpace(attribute.Value) &&
                double.TryParse(attribute.Value, out var singleValue))
            {
                maxValue = minValue = singleValue;
            }
            else
            {
                minValue = attribute.MinQuantity ?? minValue;
                maxValue = attribute.MaxQuantity ?? maxValue;
            }
        }

        /// <summary>
        /// Выбрать из множества правил связывания количественного атрибута связи наиболее подходящее
        /// </summary>
        /// <param name="linkAssociation">Сопоставление связи</param>
        /// <param name="polynomObject">Объект ПОЛИНОМ:MDM, из которого необходимо получить данные по количественному атрибуту</param>
        private QuantityAttrAssociation GetAppropriateQuantityAssociation(LinkAssociation linkAssociation, IElement polynomObject)
        {
            // Without quantity rules, null is returned, which ParseLinkedObject turns into an
            // error only for quantity links.
            if (linkAssociation.QuantityAttrAssociations == null)
            {
                Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Правила связывания количественного атрибута для связи " + linkAssociation.LinkName + " отсутствуют.");
                return null;
            }

            // A rule counts only if its property can actually be resolved on this object. Any
            // exception during resolution is swallowed and counts as not found.
            bool CheckPropertyExistance(IElement element, QuantityAttrAssociation association)
            {
                try
                {
                    var prop = GetCorrespondingProperty(element, association.BindingRule);
                    if (prop != null)
                    {
                        return true;
                    }
                }
                catch
                {
                }

                return false;
            }

            foreach (var quantityAttributeBinding in linkAssociation.QuantityAttrAssociations.OrderBy(b => b.Order))
            {
                // В случае, если группа и понятие в правиле связывания атрибута отсутствуют, то подходим любой объект
                var group = quantityAttributeBinding.BindingRule.Group;
                var concept = quantityAttributeBinding.BindingRule.Concept;
                // A rule whose group is absent or has neither location nor name, and which has no
                // concept, applies to any object.
                if ((group == null || group.Location == null && group.Name == null) && concept == null)
                {
                    // A catch-all rule is taken only when its property resolves. Otherwise the
                    // loop continues to the checks below, which pass for it but repeat the same
                    // property test.
                    var exists = CheckPropertyExistance(polynomObject, quantityAttributeBinding);
                    if (exists)
                    {
                        return quantityAttributeBinding;
                    }
                }

                // Проверяем удовлетворяем ли объект требованиям группы и понятия
                var isConceptRealized = true;
                var isGroupContainObject = true;
                try
                {
                    // The concept is checked before the group. A group with a name but no location
                    // passes the group check.
                    isConceptRealized = DoesObjectRealiseConcept(concept, polynomObject);
                    isGroupContainObject = DoesGroupContainObject(group, polynomObject);
                }
                catch (ConceptIsEmptyException)
                {
                    isConceptRealized = false;
                    Logger.LogException(new Exception($"У понятия не заполнен абсолютный код. Проверьте настройки правила связывания количественного атрибута [{quantityAttributeBinding.Name}] для группы [{group?.Name}] и понятия [{concept.Name}] в конфигурации."));
                }
                catch (ConceptNotFoundException ex)
                {
                    isConceptRealized = false;
                    Logger.LogException(new Exception($"Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору [{ex.AbsoluteCode}]. Проверьте настройки правила связывания количественного атрибута для связи {linkAssociation.LinkName} в конфигурации."));
                }
                catch (GroupNotFoundException ex)
                {
                    isGroupContainObject = false;
                    Logger.LogException(new Exception($"Не удалось найти группу, каталог или справочник ПОЛИНОМ:MDM по идентификатору [{ex.Location}]. Проверьте настройки правила связывания количественного атрибута для связи {linkAssociation.LinkName} в конфигурации."));
                }

                // Group and concept alone are not enough: the rule must also resolve a property,
                // otherwise the next rule in Order is tried.
                if (isConceptRealized && isGroupContainObject)
                {
                    var exists = CheckPropertyExistance(polynomObject, quantityAttributeBinding);
                    if (exists)
                    {
                        return quantityAttributeBinding;
                    }
                }
            }

            // Reached when no rule both matches and resolves a property.
            Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать правило связывания количественного атрибута для связи " + linkAssociation.LinkName + ".");
            return null;
        }

        /// <summary>
        /// Определить значение количественного атрибута по правилу связывания
        /// </summary>
        /// <param name="association">Количественная привязка</param>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься атрибуты</param>
        /// <param name="link">Ссылка на связанный объект</param>
        /// <returns>Значение количественного атрибута</returns>
        private BoAttributeValue GetQuantityAttribute(QuantityAttrAssociation association, IElement polynomObject, ILink link)
        {
            var bindingRule = association.BindingRule;
            // A placeholder with every value null is returned when nothing can be read, so callers
            // always receive an object.
            var attributeValue = new BoAttributeValue
            {
                Name = association.Name,
                Value = null,
                IdUnit = null,
                MaxQuantity = null,
                MinQuantity = null,
                LowerTolerance = null,
                UpperTolerance = null,
            };

            if (bindingRule == null)
            {
                return attributeValue;
            }

            // A rule with no path and Affiliation "Связь" reads the property from the link
            // instance of the given link for this object. Every other rule goes through
            // GetCorrespondingProperty, starting at the object.
            var property = bindingRule.Path.IsNullOrEmpty() && bindingRule.Affiliation == "Связь"
                ? GetLinkProperty(polynomObject, link, bindingRule)
                : GetCorrespondingProperty(polynomObject, bindingRule);
            BoAttributeValue attrValue = null;
            if (property != null)
            {
                attrValue = _polynomApi.ProcessPropertyValue(property, association.Name);
            }

            // A missing property or an empty value both give the placeholder, which GetQuantity
            // reads as 1 to 1.
            if (property == null || string.IsNullOrEmpty(attrValue?.Value))
            {
                Logger.LogText(Tags.Debug, "Поиск по правилу связывания", "Не удалось подобрать значение атрибута типа по правилу связывания.");
                return attributeValue;
            }

            return attrValue;
        }

        /// <summary>
        /// Достать свойство, относящееся к связи
        /// </summary>
        /// <param name="polynomObject">ПОЛИНОМ:MDM объект, из которого будет парситься атрибуты</param>
        /// <param name="link">Ссылка на связанный объект</param>
        /// <param name="bindingRule">Правило связывания</param>
        private static IProperty GetLinkProperty(IElement polynomObject, ILink link, BindingRule bindingRule)
        {
            // The link instance is looked up on the given link for this object, and the property
            // is read from it. GetProperty returns null when the instance is null.
            var linkInstance = link.GetLinkInstance(polynomObject);

            return GetProperty(linkInstance, bindingRule.Property?.AbsoluteCode);
        }
    }
}
