/*
 * Maps one row describing how a type is tied to the catalogue; every property carries Column, not
 * ColumnNullable, so each column must have a value.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   // A type's relation to the external catalogue: integration, independent attributes, classification.
   class DtoBO_GetTypeAndPolynomRelation
   {
      [Column] public int _TYPE_ID { get; set; }
      [Column] public string _TYPE_NAME { get; set; }
      [Column] public int _TYPE_AND_POLYNOM_ID { get; set; }
      [Column] public string _SERVER { get; set; }
      [Column] public bool _IS_INTEGRATED { get; set; }
      /// <summary>
      /// The association type stays a raw int, and this class gives its codes no meaning.
      /// </summary>
      [Column] public int _ASSOCIATION_TYPE { get; set; }
      [Column] public bool _ALLOW_NON_BO_OBJECTS { get; set; }
      [Column] public bool _IS_INDEPENDENT { get; set; }
      [Column] public bool _IS_CLASSIFIED { get; set; }
      /// <summary>
      /// Creating a version and creating a copy are separate switches, so either can be on without
      /// the other.
      /// </summary>
      [Column] public bool _ON_CREATE_VERSION { get; set; }
      [Column] public bool _ON_CREATE_COPY { get; set; }
   }
}
