/*
 * Validates a property holding a list of int lists by running SourceLinkEntriesPaths.Create and
 * reporting its error.
 */
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.Logic
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SourceLinkEntriesPathsAttribute : ValidationAttribute
    {
        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            // Null passes here. Any value that is not a List<List<int>> fails with a format
            // message.
            if (value == null)
                return ValidationResult.Success;

            if (value is not List<List<int>> paths)
                return new ValidationResult("Список путей в структуре-источнике имеет неверный формат");

            Result<SourceLinkEntriesPaths> result = SourceLinkEntriesPaths.Create(paths);
            return result.IsFailure ? new ValidationResult(result.Error) : ValidationResult.Success;
        }
    }
}
