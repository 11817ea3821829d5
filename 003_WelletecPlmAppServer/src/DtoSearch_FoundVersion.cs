using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A version that a step of a search scheme found (dt_objects.prFilterVersions, prLinkedVersions). </summary>
   internal class DtoSearch_FoundVersion
   {
      [Column] public int _ID_VERSION { get; set; }
   }
}
