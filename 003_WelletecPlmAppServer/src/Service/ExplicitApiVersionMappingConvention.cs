using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Asp.Versioning;
using Asp.Versioning.Conventions;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;

namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// The versioning takes an action mapped to a version explicitly (MapToApiVersion) over one mapped implicitly
   /// before it weighs their routes, so in a controller that maps some of its actions every other action is mapped
   /// explicitly to the controller's declared versions, and the route decides. A version in which a mapped action of
   /// the same method and route stands in for it stays that action's.
   /// </summary>
   public sealed class ExplicitApiVersionMappingConvention : IControllerConvention
   {
      public bool Apply(IControllerConventionBuilder controller, ControllerModel controllerModel)
      {
         var mapped = controllerModel.Actions.Where(a => a.Attributes.OfType<MapToApiVersionAttribute>().Any()).ToList();
         if (mapped.Count == 0)
            return false;
         var declared = controllerModel.Attributes.OfType<ApiVersionAttribute>().SelectMany(a => a.Versions).Distinct();
         foreach (var action in controllerModel.Actions.Except(mapped))
         {
            var routes = Routes(action).ToList();
            var versions = declared.Except(mapped.Where(m => Routes(m).Intersect(routes).Any())
               .SelectMany(m => m.Attributes.OfType<MapToApiVersionAttribute>().SelectMany(a => a.Versions))).ToList();
            versions.ForEach(controller.Action(action.ActionMethod).MapToApiVersion);
         }
         return true;
      }

      private static IEnumerable<string> Routes(ActionModel action) => action.Selectors.SelectMany(s =>
         s.ActionConstraints.OfType<HttpMethodActionConstraint>().SelectMany(c => c.HttpMethods)
            .Select(method => method + " " + Regex.Replace(s.AttributeRouteModel?.Template ?? "", @"\{(\**)\w+", "{$1").ToLowerInvariant()));
   }
}
