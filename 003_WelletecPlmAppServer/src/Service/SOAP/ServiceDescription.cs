/*
 * Builds the SOAP endpoint's lookup of operations from contract interfaces. ServiceDescription
 * keeps only the pairs whose interface has [ServiceContract] and wraps each in a
 * ContractDescription. That class reflects the [OperationContract] methods of the interface and of
 * every interface it inherits into OperationDescriptions. When the implementing class is known,
 * each operation is pointed at that class's method through the interface map. The operations of
 * all contracts are then indexed by SOAP action for TryGetOperationDescription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace AppServer.Service.SOAP
{
   /// <summary>
   /// The operations the SOAP endpoint serves: every [OperationContract] method of the given
   /// [ServiceContract] interfaces, found by their SOAP action.
   /// </summary>
   public class ServiceDescription
   {
      /// <summary>
      /// Keyed by SOAP action with ordinal, case-sensitive comparison, so two actions that differ
      /// only in case are different operations.
      /// </summary>
      private readonly Dictionary<string, OperationDescription> _operations = new(StringComparer.Ordinal);

      /// <param name="contracts">Contract interface and the class that implements it (null when unknown).</param>
      public ServiceDescription(IEnumerable<(Type ContractType, Type ImplementationType)> contracts)
      {
         Contracts = contracts
            .Where(c => c.ContractType.GetCustomAttribute<ServiceContractAttribute>() != null)
            .Select(c => new ContractDescription(this, c.ContractType, c.ImplementationType))
            .ToList();
         // On a duplicate action, TryAdd keeps the first operation in contract order, then method
         // order. The later one is neither reachable by action nor listed in Operations.
         foreach (var operation in Contracts.SelectMany(c => c.Operations))
            _operations.TryAdd(operation.SoapAction, operation);
      }

      public IReadOnlyList<ContractDescription> Contracts { get; }

      public IEnumerable<OperationDescription> Operations => _operations.Values;

      public bool TryGetOperationDescription(string action, out OperationDescription operation)
      {
         operation = null;
         // Clients may quote the action, as the SOAPAction header does.
         return action != null && _operations.TryGetValue(action.Trim('"'), out operation);
      }
   }

   public class ContractDescription
   {
      public const string DefaultNamespace = "http://tempuri.org/";

      public ContractDescription(ServiceDescription service, Type contractType, Type implementationType)
      {
         var attribute = contractType.GetCustomAttribute<ServiceContractAttribute>();
         Service = service;
         ContractType = contractType;
         Name = string.IsNullOrEmpty(attribute?.Name) ? contractType.Name : attribute.Name;
         Namespace = string.IsNullOrEmpty(attribute?.Namespace) ? DefaultNamespace : attribute.Namespace;
         // Inherited contract interfaces add their operations to this contract.
         var map = implementationType != null && contractType.IsAssignableFrom(implementationType);
         // GetMethods on an interface returns only the methods it declares, so adding
         // GetInterfaces is what brings in the inherited operations. The interface map is used
         // only when the implementation really implements the contract.
         Operations = new[] { contractType }.Concat(contractType.GetInterfaces())
            .SelectMany(t => t.GetMethods()
               .Where(m => m.GetCustomAttribute<OperationContractAttribute>() != null)
               .Select(m => new OperationDescription(this, m, map ? FindTarget(t, implementationType, m) : m)))
            .ToList();
      }

      public ServiceDescription Service { get; }

      public Type ContractType { get; }

      public string Name { get; }

      public string Namespace { get; }

      public IReadOnlyList<OperationDescription> Operations { get; }

      private static MethodInfo FindTarget(Type interfaceType, Type implementationType, MethodInfo method)
      {
         // GetInterfaceMap needs implementationType to implement interfaceType; this holds because
         // it implements the contract and so every interface the contract inherits. When the
         // method is not found (index -1), the contract method itself is used.
         var map = implementationType.GetInterfaceMap(interfaceType);
         var index = Array.IndexOf(map.InterfaceMethods, method);
         return index < 0 ? method : map.TargetMethods[index];
      }
   }
}
