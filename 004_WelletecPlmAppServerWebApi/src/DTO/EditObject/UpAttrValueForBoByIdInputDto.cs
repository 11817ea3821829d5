using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Для классов BinderDocument и BinderDocumentDsp метод предназначен для добавления новой или редактирования существующей связи  между документом и объектом привязки. 
    /// Expert.Product_UpAttrValueForBO
    /// </summary>
    public class UpAttrValueForBoByIdInputDto
    {
        public int IdVersion { get; set; }

        public string AttrName { get; set; }

        public JsonElement AttrValue { get; set; }

        public string IdUnit { get; set; }

        public bool Delete { get; set; }



        /// <summary>
        /// Adds BindingRuleId and Location to the UpAttrValueByIdInputDto fields. When omitted,
        /// they are 0 and null.
        /// </summary>
        public int BindingRuleId { get; set; }

        public string Location { get; set; }
    }
}
