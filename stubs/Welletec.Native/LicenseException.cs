// Stand-in for the licence library Welletec.Native.dll (its LicenseException, as 002 calls it by reflection).
// It always refuses: the only status it knows is "no licence".
namespace Welletec;

public class LicenseException : Exception
{
   public LicenseException(uint status, uint featureId)
      : base($"{GrdlicStatusMessage(status)} (feature {featureId})")
   {
      Status = status;
   }

   public uint Status { get; }

   public static string GrdlicStatusMessage(uint status) =>
      status == 0 ? "OK" : $"Licence refused, status {status}: this licence library is a stand-in and grants no licence.";
}
