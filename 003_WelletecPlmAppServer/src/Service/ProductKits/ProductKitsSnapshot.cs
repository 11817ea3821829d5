using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Service.ProductKits;

/// <summary>
/// The product kits the single sign-on service knows (api/products-kits/get-snapshot), stamped with the
/// time of their last change; tokens carry that stamp.
/// </summary>
public sealed class ProductKitsSnapshot
{
    [JsonPropertyName("timestamp")]
    public string Timestamp { get; set; }

    [JsonPropertyName("productsKits")]
    public List<ProductKit> ProductsKits { get; set; }
}

/// <summary> A kit of products installed together: the PLM web server, the MDM server, verticals. </summary>
public sealed class ProductKit
{
    [JsonPropertyName("id")]
    public Guid Id { get; set; }

    [JsonPropertyName("products")]
    public List<Product> Products { get; set; } = [];
}

/// <summary> One product of a kit: its web or application server and its database. </summary>
public sealed class Product
{
    [JsonPropertyName("webServer")]
    public ProductServer WebServer { get; set; }

    [JsonPropertyName("appServer")]
    public ProductServer AppServer { get; set; }

    [JsonPropertyName("database")]
    public ProductDatabase Database { get; set; }
}

public sealed class ProductServer
{
    /// <summary> This installation. </summary>
    [JsonPropertyName("id")]
    public Guid Id { get; set; }

    /// <summary> Which product it is. </summary>
    [JsonPropertyName("productId")]
    public Guid ProductId { get; set; }

    /// <summary> The identifier the server is configured with (ServerDescriptionOptions:Identifier). </summary>
    [JsonPropertyName("identifier")]
    public string Identifier { get; set; }

    [JsonPropertyName("host")]
    public string Host { get; set; }

    [JsonPropertyName("port")]
    public int? Port { get; set; }
}

public sealed class ProductDatabase
{
    [JsonPropertyName("id")]
    public Guid? Id { get; set; }

    /// <summary> The database name as the product's configuration holds it. </summary>
    [JsonPropertyName("configuration")]
    public string Configuration { get; set; }
}
