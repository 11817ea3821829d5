/*
 * Registers a small echo contract in the program's container and posts SOAP 1.2 envelopes to
 * /AppServer.svc, each with a WS-Addressing action header. The action names the contract and the
 * operation, and the body element carries the parameters by name. The tests cover a successful
 * call and its session header, an unknown action, a PdmException from a program contract turned
 * into a fault subcode, and a missing trailing parameter.
 */
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerSoap;

/// <summary>
/// The contract namespace is the action prefix and also the namespace of the request and reply
/// elements.
/// </summary>
[ServiceContract(Namespace = "http://test/")]
public interface IEchoContract
{
   [OperationContract]
   string Echo(string text, int times);
}

public sealed class EchoSystem : IEchoContract
{
   /// <summary>
   /// Repeats the text the given number of times; with times 0 the result is empty, which the
   /// default-parameter test relies on.
   /// </summary>
   public string Echo(string text, int times) => string.Concat(Enumerable.Repeat(text, times));
}

/// <summary>
/// The program's SOAP 1.2 endpoint (/AppServer.svc) answers the registered contracts' operations.
/// </summary>
public sealed class SoapEndpointTests
{
   private const string Soap = "http://www.w3.org/2003/05/soap-envelope";
   private const string Wsa = "http://www.w3.org/2005/08/addressing";

   /// <summary>
   /// The action is sent as a must-understand header, so the server has to process it.
   /// </summary>
   private static string Envelope(string action, string body) =>
      $"<s:Envelope xmlns:s=\"{Soap}\" xmlns:a=\"{Wsa}\"><s:Header><a:Action s:mustUnderstand=\"1\">{action}</a:Action></s:Header>" +
      $"<s:Body>{body}</s:Body></s:Envelope>";

   private static async Task<(HttpResponseMessage, XDocument)> Post(HttpClient client, string envelope)
   {
      var content = new StringContent(envelope, Encoding.UTF8, "application/soap+xml");
      content.Headers.ContentType.CharSet = "utf-8";
      var response = await client.PostAsync("/AppServer.svc", content);
      var text = await response.Content.ReadAsStringAsync();
      // The body is parsed whatever the status, because faults also come back as XML.
      return (response, XDocument.Parse(text));
   }

   [Fact]
   public async Task Operation_IsAnswered_UnknownActionAndServerError_AreFaults()
   {
      using var factory = new AppServerFactory { TestServices = s => s.AddScoped<IEchoContract, EchoSystem>() };
      var client = factory.CreateClient();

      var (response, reply) = await Post(client, Envelope("http://test/IEchoContract/Echo",
         "<Echo xmlns=\"http://test/\"><text>ab</text><times>3</times></Echo>"));

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      XNamespace ns = "http://test/";
      // The reply element is the operation name with Result appended, in the contract namespace.
      Assert.Equal("ababab", reply.Descendants(ns + "EchoResult").Single().Value);
      // Each reply carries exactly one LoodsmanSession element.
      Assert.Single(reply.Descendants(XName.Get("LoodsmanSession", "http://welletec.ru")));

      (response, reply) = await Post(client, Envelope("http://test/IEchoContract/Missing", "<Missing xmlns=\"http://test/\"/>"));

      // An unknown action gives a 500 fault whose Text names the missing operation.
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      Assert.Contains("IEchoContract/Missing", reply.Descendants(XName.Get("Text", Soap)).Single().Value);

      // A server error (PdmException) of a program's contract comes back with its code as the subcode.
      (response, reply) = await Post(client, Envelope("http://tempuri.org/INotSupportedContract/GetAttrGroups",
         "<GetAttrGroups xmlns=\"http://tempuri.org/\"><inIdAttr>1</inIdAttr></GetAttrGroups>"));

      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      // The fault subcode carries the exception's error code, expected to be 9000 for this call,
      // and the Text names the operation.
      Assert.Equal("9000", reply.Descendants(XName.Get("Subcode", Soap)).Single().Value);
      Assert.Contains("GetAttrGroups", reply.Descendants(XName.Get("Text", Soap)).Single().Value);
   }

   [Fact]
   public async Task OmittedLastParameter_GetsItsDefault()
   {
      using var factory = new AppServerFactory { TestServices = s => s.AddScoped<IEchoContract, EchoSystem>() };
      var client = factory.CreateClient();
      // If the endpoint waited for the missing element, the call would fail after 30 seconds
      // instead of HttpClient's default 100.
      client.Timeout = TimeSpan.FromSeconds(30);

      var (response, reply) = await Post(client, Envelope("http://test/IEchoContract/Echo", "<Echo xmlns=\"http://test/\"><text>ab</text></Echo>"));

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      // The omitted times becomes 0, the int default, so Echo returns empty text.
      Assert.Equal("", reply.Descendants(XName.Get("EchoResult", "http://test/")).Single().Value);
   }
}
