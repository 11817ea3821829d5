/*
 * Holds three init-only groups of settings: an optional rule given by id and name, the final
 * product's version specification, and whether the structure is dynamic.
 */
using System;
using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.ConfigurationObjects;

internal class ConfigurationOptions
{
    /// <summary>
    /// Unlike the other two properties this one is not required, so it stays null when no rule is
    /// set.
    /// </summary>
    public RuleProperties Rule { get; init; }

    public required ProductProperties FinalProduct { get; init; }

    public required StructureProperties Structure { get; init; }

    public class RuleProperties
    {
        public required int Id { get; init; }

        public required string Name { get; init; }
    }

    public class ProductProperties
    {
        public required VersionSpecification Version { get; init; }
    }

    public class StructureProperties
    {
        public required bool IsDynamic { get; init; }
    }
}
