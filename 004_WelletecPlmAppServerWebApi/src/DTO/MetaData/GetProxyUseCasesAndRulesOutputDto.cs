/*
 * Holds one row describing a proxy use case together with its rule settings. Every property is a
 * plain get/set value tagged with a Column attribute from the common mapping library, which names
 * the underscore-prefixed source column it pairs with. The class has no logic, so the shape of
 * each row rests entirely on these column names and the property types.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetProxyUseCasesAndRulesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_PROXY")]
        public int IdProxy { get; set; }

        [Column("_PROXYNAME")]
        public string ProxyName { get; set; }

        [Column("_ID_DOCUMENT")]
        public int IdDocument { get; set; }

        [Column("_DOCNAME")]
        public string DocName { get; set; }

        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        [Column("_PARENTNAME")]
        public string ParentName { get; set; }

        [Column("_DESCRIPTION")]
        public string Description { get; set; }

        [Column("_EXTENSION")]
        public string Extension { get; set; }

        /// <summary>
        /// Translator fields come in pairs, an int id plus a name, one pair for the input side and
        /// one for the output side.
        /// </summary>
        [Column("_ID_INTRANSLATOR")]
        public int IdInputTranslator { get; set; }

        [Column("_NAME_INTRANSLATOR")]
        public string NameInputTranslator { get; set; }

        [Column("_ID_OUTRANSLATOR")]
        public int IdOutputTranslator { get; set; }

        [Column("_NAME_OUTRANSLATOR")]
        public string NameOutputTranslator { get; set; }

        [Column("_ID_CONDITION")]
        public int IdCondition { get; set; }

        /// <summary>
        /// From Command down, every value is kept as int, not bool, so whatever number the source
        /// column holds is passed on unchanged.
        /// </summary>
        [Column("_COMMAND")]
        public int Command { get; set; }

        [Column("_APPLICATION")]
        public int Application { get; set; }

        [Column("_GET_ATTRIBUTES")]
        public int GetAttributes { get; set; }

        [Column("_GET_STRUCTURE")]
        public int GetStructure { get; set; }

        [Column("_REQUEST_STRUCTURE")]
        public int RequestStructure { get; set; }

        [Column("_GET_SV")]
        public int GetSecondaryView { get; set; }

        [Column("_REQUEST_SV")]
        public int RequestSecondaryView { get; set; }

        [Column("_REQUEST_ATTRIBUTE")]
        public int RequestAttribute { get; set; }
    }
}
