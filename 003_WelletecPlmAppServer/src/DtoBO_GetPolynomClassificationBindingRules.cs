using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   // The classification binding rules of a type, in their order.
   class DtoBO_GetPolynomClassificationBindingRules
   {
      [Column] public int _ID { get; set; }
      [Column] public int _ORDER { get; set; }
      [Column] public string _GROUP_NAME { get; set; }
      [Column] public string _CONCEPT_NAME { get; set; }
      [Column] public string _BINDING_RULE { get; set; }
   }
}
