/*
 * Checks the file service configuration when options are validated: each configured service
 * address and each of its alternative addresses must be a "host:port" string with a port from 1 to
 * 65535. The public Validate walks the list and calls the per-entry Validate, which passes each
 * address to ValidateAddress. The first failure stops the check and is returned with a common
 * prefix.
 */
using Welletec.Plm.AppServer.Configuration;
using Microsoft.Extensions.Options;


namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Валидация конфигурационных опций, относящихся к FileService.
    /// </summary>
    public class FileServiceOptionsValidation : IValidateOptions<FileServiceOptions>
    {
        ///<inheritdoc/>
        public ValidateOptionsResult Validate(string name, FileServiceOptions options)
        {
            // With no options or no service list there is nothing to check, so validation
            // succeeds.
            if (options?.FileServicesConfigurationList == null)
            {
                return ValidateOptionsResult.Success;
            }

            foreach (var fileService in options.FileServicesConfigurationList)
            {
                var result = Validate(fileService);
                if (result.Failed)
                {
                    // Only the first failing entry is reported, its message appended to the
                    // prefix.
                    return ValidateOptionsResult.Fail($"Ошибка конфигурации альтернативных файловых сервисов (FileServiceAddresses). {result.FailureMessage}");
                }
            }

            return ValidateOptionsResult.Success;
        }

        private ValidateOptionsResult Validate(FileServiceData fileServiceData)
        {
            // The main address is checked before the alternatives, and the first failure is
            // returned at once.
            var result = ValidateAddress(fileServiceData.ServiceName);

            if (result.Failed)
            {
                return result;
            }

            foreach(var altService in fileServiceData.AltServices)
            {
                result = ValidateAddress(altService);
                if (result.Failed)
                {
                    return result;
                }
            }

            return ValidateOptionsResult.Success;
        }

        private ValidateOptionsResult ValidateAddress(string serviceName)
        {
            if (string.IsNullOrEmpty(serviceName))
            {
                return ValidateOptionsResult.Fail("Адрес сервиса не может быть пустым.");
            }

            // An address without a colon, or with more than one, gives a count other than two and
            // is rejected.
            var elements = serviceName.Split(':');

            if (elements.Length != 2)
            {
                return ValidateOptionsResult.Fail($"Адрес сервиса должен быть указан в формате 'host:port'.");
            }

            // A signed value such as "-5" parses here and is then rejected by the range check.
            if (!int.TryParse(elements[1], out int port))
            {
                return ValidateOptionsResult.Fail($"Порт сервиса должен быть указан в числовом формате.");
            }

            // Ports 1 through 65535 pass, while "0" or "70000" fail.
            if (port <= 0 || port > ushort.MaxValue)
            {
                return ValidateOptionsResult.Fail($"Порт сервиса должен находиться в диапазоне (0..{ushort.MaxValue}).");
            }

            return ValidateOptionsResult.Success;
        }
    }
}
