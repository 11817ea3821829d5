using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using AppServer.Service.SOAP;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.AppServer.Service.SOAP
{
   public static class SoapEndpointExtensions
   {
      /// <summary>
      /// Serves SOAP 1.2 (WS-Addressing 1.0, UTF-8 text) at the path: every [ServiceContract]
      /// interface registered in the services is answered through AppServerSoapMiddleware.
      /// </summary>
      public static IApplicationBuilder UseAppServerSoap(this IApplicationBuilder app, IServiceCollection services, string path)
      {
         var contracts = services
            .Where(s => s.ServiceType.IsInterface && s.ServiceType.IsDefined(typeof(ServiceContractAttribute), false))
            .Select(s => (s.ServiceType, s.ImplementationType))
            .ToList();
         var description = new ServiceDescription(contracts);
         var encoder = new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8)
            .CreateMessageEncoderFactory().Encoder;
         // The data contracts of the contracts' assemblies may travel where a value is declared as object.
         var knownTypes = contracts
            .Select(c => c.ServiceType.Assembly)
            .Distinct()
            .SelectMany(a => a.GetTypes())
            .Where(t => !t.IsGenericTypeDefinition && t.IsDefined(typeof(DataContractAttribute), false))
            .ToArray();
         // The middleware reads and writes the message with the encoder's synchronous calls.
         app.Use((context, next) =>
         {
            if (context.Request.Path.Equals(path, StringComparison.OrdinalIgnoreCase))
               context.Features.Get<IHttpBodyControlFeature>().AllowSynchronousIO = true;
            return next(context);
         });
         return app.UseMiddleware<AppServerSoapMiddleware>(description, path, encoder, knownTypes);
      }
   }
}
