// Stand-in for the licence library Welletec.Native.dll (its LicensePool, as 002 calls it by reflection).
// There is no licence here: every login is refused, so the licence check stays in force.
namespace Welletec;

public class LicensePool
{
   /// <summary>The status every request gets: no licence for the feature.</summary>
   public const uint NoLicenseStatus = 1;

   private readonly uint _featureId;

   public LicensePool(string server, uint featureId)
   {
      _featureId = featureId;
   }

   public string Login() => throw new LicenseException(NoLicenseStatus, _featureId);

   public void Logout(string sessionId)
   {
   }

   public uint GetStatus(string sessionId) => NoLicenseStatus;
}
