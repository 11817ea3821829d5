namespace Welletec.Plm.Common.AppServer;

/// <summary>
/// The app server's status: its contract gives it as XML (root element LoodsmanAppServerStatus), its REST API
/// (api/mainsystemconnection/get-server-status) as JSON, which LoadTracker reads.
/// </summary>
public class LoodsmanAppServerStatus
{
   /// <summary>
   /// Sessions open on the app server.
   /// </summary>
   public uint SessionCount { get; set; }

   /// <summary>
   /// Mean duration of an API call, in ms.
   /// </summary>
   public double ApiCallDurationAvg { get; set; }

   /// <summary>
   /// The app server's error, empty when there is none.
   /// </summary>
   public string ErrorMessage { get; set; }
}
