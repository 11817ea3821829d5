namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary> What a user's product kit says about this server, its database and the kit's MDM and vertical products. </summary>
public sealed class ProductKitInfo
{
    public Guid LoodsmanId { get; set; }

    public string LoodsmanDatabase { get; set; }

    public Guid? PolynomId { get; set; }

    public Guid? PolynomDatabaseId { get; set; }

    public string PolynomDatabase { get; set; }

    public string PolynomHost { get; set; }

    public int? PolynomPort { get; set; }

    public Guid? VerticalId { get; set; }

    public Guid? VerticalDatabaseId { get; set; }
}
