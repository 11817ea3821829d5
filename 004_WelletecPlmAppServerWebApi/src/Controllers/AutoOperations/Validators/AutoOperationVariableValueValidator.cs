/*
 * Checks auto-operation variables before they are written. The single-variable overload switches
 * on the type: integer, real and logical values are parsed, while string, computed, list and any
 * other type are accepted. The collection overload checks every variable, gathering duplicate-name
 * errors and per-variable errors without stopping at the first one, and returns them as one
 * message. For every type, an empty or whitespace-only value passes.
 */
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Validators
{
    public static class AutoOperationVariableValueValidator
    {
        /// <summary>
        /// A null variable is invalid; otherwise the result comes from the type-specific check, and
        /// unparsed types pass.
        /// </summary>
        public static (bool IsValid, string Message) Validate(AutoOperationVariable variable)
        {
            if (variable == null)
            {
                return (false, $"Переменная не должна быть null");
            }
            switch (variable.Type)
            {
                case AutoOperationVariablesTypes.Integer:
                    return ValidateIntValue(variable.Name, variable.Value);
                case AutoOperationVariablesTypes.RealNumber:
                    return ValidateRealNumberValue(variable.Name, variable.Value);
                case AutoOperationVariablesTypes.Logical:
                    return ValidateLogicalValue(variable.Name, variable.Value);
                case AutoOperationVariablesTypes.String:
                case AutoOperationVariablesTypes.Computed:
                case AutoOperationVariablesTypes.List:
                default:
                    return (true, string.Empty);
            }
        }
        /// <summary>
        /// A null collection counts as valid, matching callers that skip validation when no
        /// variables are sent.
        /// </summary>
        public static (bool IsValid, string Message) Validate(IEnumerable<AutoOperationVariable> variables)
        {
            if (variables == null)
            {
                return (true, string.Empty);
            }
            var variablesList = variables.ToList();
            var errors = new List<string>();

            // Names are compared ignoring case in the invariant culture, so "Count" and "count"
            // are duplicates; each repeat after the first adds its own error.
            var names = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var variable in variablesList)
            {
                if (names.Contains(variable.Name))
                {
                    errors.Add($"Переменная с именем {variable.Name} уже имеется");
                }
                else
                {
                    names.Add(variable.Name);
                }

                // Runs even for a duplicate name, so one variable can add two messages.
                var variableValidateResult = Validate(variable);
                if (!variableValidateResult.IsValid)
                {
                    errors.Add(variableValidateResult.Message);
                }
            }

            // The result is valid only when no errors were found. Example: two errors give
            // "msg1,", a newline, then "msg2"; none give (true, "").
            return (errors.Count == 0, string.Join($",{Environment.NewLine}", errors));
        }

        private static (bool IsValid, string Message) ValidateLogicalValue(string name, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return (true, string.Empty);
            }
            // Six strings are accepted, compared ignoring case: "TRUE" and "Да" pass, while "yes"
            // and "2" fail.
            var isAccepted = value switch
            {
                string dataVal when dataVal.Equals("true", StringComparison.InvariantCultureIgnoreCase) => true,
                string dataVal when dataVal.Equals("false", StringComparison.InvariantCultureIgnoreCase) => true,
                string dataVal when dataVal.Equals("да", StringComparison.InvariantCultureIgnoreCase) => true,
                string dataVal when dataVal.Equals("нет", StringComparison.InvariantCultureIgnoreCase) => true,
                string dataVal when dataVal.Equals("1", StringComparison.InvariantCultureIgnoreCase) => true,
                string dataVal when dataVal.Equals("0", StringComparison.InvariantCultureIgnoreCase) => true,
                _ => false,
            };
            if (!isAccepted)
            {
                return (false, $"Переменная {name} с типом \"Логическое значение\" должна иметь одно из доступных строк-значений: \"true\", \"false\", \"да\", \"нет\", \"0\", \"1\". Текущее значение \"{value}\"");
            }
            return (true, string.Empty);
        }

        private static (bool IsValid, string Message) ValidateRealNumberValue(string name, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return (true, string.Empty);
            }
            // Commas become dots before parsing, so "3,14" and "3.14" both pass in the invariant
            // culture; Float allows a sign, an exponent and surrounding whitespace. The parsed
            // number is discarded.
            var isReal = double.TryParse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var _);
            if (!isReal)
            {
                return (false, $"Переменная {name} с типом \"Вещественное число\" должна иметь строку-значение в виде вещественного числа. Текущее значение \"{value}\"");
            }
            return (true, string.Empty);
        }

        private static (bool IsValid, string Message) ValidateIntValue(string name, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return (true, string.Empty);
            }
            // The parse uses the current culture and default integer style: "12" and "-5" pass,
            // while "1.5" and "3000000000", which is beyond Int32, fail.
            var isInt = int.TryParse(value, out var _);
            if (!isInt)
            {
                return (false, $"Переменная {name} с типом \"Целое число\" должна иметь строку-значение в виде целого числа. Текущее значение \"{value}\"");
            }
            return (true, string.Empty);
        }
    }
}
