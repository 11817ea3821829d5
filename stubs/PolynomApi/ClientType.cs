// Stand-in for the MDM client library's client kinds (Welletec.Polynom.Api.ClientType), which is not served.
namespace Welletec.Polynom.Api
{
   public enum ClientType
   {
      Mdm,
      MdmAuto
   }
}
