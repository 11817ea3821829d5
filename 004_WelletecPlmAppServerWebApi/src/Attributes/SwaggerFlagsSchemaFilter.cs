/*
 * Replaces the schema description of a parameter or member marked with SwaggerFlags by the name
 * and numeric value of every member of the named enum.
 */
using System.Reflection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// Describes a parameter marked [SwaggerFlags(typeof(TEnum))]: the bit value of each flag of TEnum.
    /// </summary>
    public sealed class SwaggerFlagsSchemaFilter : ISchemaFilter
    {
        public void Apply(OpenApiSchema schema, SchemaFilterContext context)
        {
            var attribute = context.ParameterInfo?.GetCustomAttribute<SwaggerFlagsAttribute>()
                ?? context.MemberInfo?.GetCustomAttribute<SwaggerFlagsAttribute>();
            // A marked type that is not an enum leaves the schema unchanged.
            if (attribute == null || !attribute.EnumType.IsEnum)
                return;
            // GetNames returns aliases too, so WorkflowCheckFlags yields None = 0, CheckNothing =
            // 0, CheckAccess = 1 and so on.
            var flags = Enum.GetNames(attribute.EnumType)
                .Select(name => $"{name} = {Convert.ToInt64(Enum.Parse(attribute.EnumType, name))}");
            schema.Description = $"Flags of {attribute.EnumType.Name}, combined by sum: " + string.Join(", ", flags);
        }
    }
}
