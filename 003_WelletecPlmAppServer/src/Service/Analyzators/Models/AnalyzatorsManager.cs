/*
 * Builds sorted catalogues by reflection: service contracts from one assembly and Web API
 * controllers from several. Both methods follow the same path. They scan types through a static
 * filter and fold types whose display name coincides into one model object kept in a dictionary.
 * They then add that type's members or endpoints and sort them. Only models that ended up with at
 * least one member or endpoint are returned, ordered by name.
 */
using System.Reflection;

namespace Welletec.Plm.AppServer.Service.Analyzators.Models;

/// <summary>
///     Сервис получения данных по контрактам и их членам
/// </summary>
public sealed class AnalyzatorsManager
{
    /// <summary>
    ///     Получить контракты в указанной сборке
    /// </summary>
    /// <param name="assembly">Сборка</param>
    public IReadOnlyList<Contract> GetContractsByAssembly(Assembly assembly)
    {
        var contractsByName = new Dictionary<string, Contract>();

        var types = assembly.GetTypes().Where(Contract.IsContract).ToList();
        foreach (var type in types)
        {
            var contract = new Contract(type);
            // Two types with an equal Name share the first Contract instance, so their members are
            // merged into it and deduplicated by member name.
            if (contractsByName.TryGetValue(contract.Name, out var existingContract))
            {
                contract = existingContract;
            }
            else
            {
                contractsByName.Add(contract.Name, contract);
            }

            // DeclaredOnly limits the list to members this type declares itself, and no kind
            // filter is applied, so properties arrive alongside methods.
            MemberInfo[] members = type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (var method in members)
            {
                var contractMethod = new Contract.Member(method);
                contract.AddMember(contractMethod);
            }

            // Sorting after every type keeps the order right even when a later type with the same
            // name adds more members to an existing contract.
            contract.Sort();
        }

        return contractsByName.Values
            .Where(c => c.Members.Count > 0)
            .OrderBy(c => c.Name)
            .ToList();
    }

    /// <summary>
    ///     Получить контроллеры в указанных сборках
    /// </summary>
    /// <param name="assemblies">Сборки</param>
    public IReadOnlyList<WebApiController> GetControllersByAssemblies(IEnumerable<Assembly> assemblies)
    {
        var controllersByName = new Dictionary<string, WebApiController>();

        var types = new List<Type>();
        foreach (var assembly in assemblies)
        {
            types.AddRange(assembly.GetTypes().Where(WebApiController.IsController));
        }

        foreach (var type in types)
        {
            var controller = new WebApiController(type);
            if (controllersByName.TryGetValue(controller.Name, out var existingController))
            {
                controller = existingController;
            }
            else
            {
                controllersByName.Add(controller.Name, controller);
            }

            // Unlike contracts, inherited public methods are included here, and IsEndpoint alone
            // decides which of them count.
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(WebApiController.Endpoint.IsEndpoint);
            foreach (var method in methods)
            {
                var controllerMethod = new WebApiController.Endpoint(type, method);
                controller.AddEndpoint(controllerMethod);
            }

            controller.Sort();
        }

        return controllersByName.Values
            .Where(c => c.Endpoints.Count > 0)
            .OrderBy(c => c.Name)
            .ToList();
    }
}
