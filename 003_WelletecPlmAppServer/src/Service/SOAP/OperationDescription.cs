using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace AppServer.Service.SOAP
{
   /// <summary>
   /// One operation of a contract: the interface method (ContractMethod) and the method that
   /// serves it (TargetMethod, the implementing class's method when the class is known).
   /// </summary>
   public class OperationDescription
   {
      public OperationDescription(ContractDescription contract, MethodInfo contractMethod, MethodInfo targetMethod)
      {
         var attribute = contractMethod.GetCustomAttribute<OperationContractAttribute>();
         Contract = contract;
         ContractMethod = contractMethod;
         TargetMethod = targetMethod ?? contractMethod;
         Name = string.IsNullOrEmpty(attribute?.Name) ? contractMethod.Name : attribute.Name;
         IsOneWay = attribute?.IsOneWay ?? false;
         // WCF's default actions: "<namespace>/<contract>/<operation>" and "...Response".
         var baseAction = contract.Namespace.TrimEnd('/') + "/" + contract.Name + "/" + Name;
         SoapAction = string.IsNullOrEmpty(attribute?.Action) ? baseAction : attribute.Action;
         ReplyAction = string.IsNullOrEmpty(attribute?.ReplyAction) ? baseAction + "Response" : attribute.ReplyAction;
         OutputParameters = contractMethod.GetParameters()
            .Where(p => p.IsOut || p.ParameterType.IsByRef)
            .ToList();
      }

      public ContractDescription Contract { get; }

      public string Name { get; }

      public string SoapAction { get; }

      public string ReplyAction { get; }

      public bool IsOneWay { get; }

      public MethodInfo ContractMethod { get; }

      public MethodInfo TargetMethod { get; }

      public IReadOnlyList<ParameterInfo> OutputParameters { get; }
   }
}
