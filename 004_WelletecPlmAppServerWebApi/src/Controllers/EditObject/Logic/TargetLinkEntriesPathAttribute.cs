/*
 * Validates a property holding a List<int> through TargetLinkEntriesPath.Create and returns its
 * error message on failure.
 */
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.Logic
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TargetLinkEntriesPathAttribute : ValidationAttribute
    {
        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            // Null is accepted. A value of any other type fails with a format message.
            if (value == null)
                return ValidationResult.Success;

            if (value is not List<int> path)
                return new ValidationResult("Путь в целевой структуре имеет неверный формат");

            Result<TargetLinkEntriesPath> result = TargetLinkEntriesPath.Create(path);
            return result.IsFailure ? new ValidationResult(result.Error) : ValidationResult.Success;
        }
    }
}
