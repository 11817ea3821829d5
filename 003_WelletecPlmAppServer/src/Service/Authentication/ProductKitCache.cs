using Welletec.Plm.AppServer.Service.ProductKits;

namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary>
/// The last product-kit snapshot read from the SSO service and its timestamp. It starts with the timestamp
/// of the first token seen and takes the snapshot's own timestamp on each refresh.
/// </summary>
internal sealed class ProductKitCache(string timeStamp)
{
    public string ProductKitTimeStamp { get; private set; } = timeStamp;

    public ProductKitsSnapshot ProductKitsSnapshot { get; private set; }

    public void RefreshCache(ProductKitsSnapshot snapshot)
    {
        ProductKitsSnapshot = snapshot;
        if (!string.IsNullOrWhiteSpace(snapshot?.Timestamp))
            ProductKitTimeStamp = snapshot.Timestamp;
    }
}
