/*
 * Finds contract types and Web API controllers by reflection and merges types that share a name.
 * Contracts from one assembly are grouped by Contract.Name, and the members of each later
 * same-named type are folded into the first one stored. Controllers from several assemblies are
 * grouped by name, and the public instance endpoint methods of every matching type are collected
 * into one entry. Both results drop entries that end up empty and are returned ordered by name.
 */
using System.Reflection;

namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models;

public sealed class AnalyzatorsManager
{
    public IReadOnlyList<Contract> GetContractsByAssembly(Assembly assembly)
    {
        var mapContracts = new Dictionary<string, Contract>();
        
        var types = assembly.GetTypes().Where(Contract.IsContract).ToList();
        foreach (var type in types)
        {
            var contract = Contract.FromType(type);
            // The first contract with a given name stays the stored object; later same-named ones
            // contribute only their members.
            if (!mapContracts.TryGetValue(contract.Name, out var storedContract))
            {
                mapContracts.Add(contract.Name, contract);
                continue;
            }

            foreach (var member in contract.Members)
            {
                storedContract.AddMember(member);
            }
            
            // Sorting runs only after a merge, so a contract seen once keeps the member order that
            // FromType gave it.
            storedContract.Sort();
        }

        // Contracts with no members are left out of the result.
        return mapContracts
            .Values
            .Where(c => c.Members.Count > 0)
            .OrderBy(c => c.Name)
            .ToList();
    }
    
    public IReadOnlyList<WebApiController> GetControllersByAssemblies(IEnumerable<Assembly> assemblies)
    {
        var mapWebApiControllers = new Dictionary<string, WebApiController>();
        
        var types = new List<Type>();
        foreach (var assembly in assemblies)
        {
            types.AddRange(assembly.GetTypes().Where(WebApiController.IsController));
        }
        
        foreach (var type in types)
        {
            var webApiController = new WebApiController(type);
            // The endpoints of a duplicate-named type are added to the controller already stored,
            // and the new instance is discarded.
            if (!mapWebApiControllers.TryGetValue(webApiController.Name, out var storedWebApiController))
            {
                mapWebApiControllers.Add(webApiController.Name, webApiController);
            }
            else
            {
                webApiController = storedWebApiController;
            }
            
            // Endpoints are read from each concrete type, so two same-named types in different
            // assemblies both add their methods to one controller entry.
            var endpoints = type
                .GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(WebApiController.Endpoint.IsEndpoint);
            foreach (var method in endpoints)
            {
                var endpoint = new WebApiController.Endpoint(type, method);
                webApiController.AddEndpoint(endpoint);
            }
            
            webApiController.Sort();
        }

        return mapWebApiControllers
            .Values
            .Where(c => c.Endpoints.Count > 0)
            .OrderBy(c => c.Name)
            .ToList();
    }
}
