/*
 * Reads and writes named system settings whose values are byte arrays; SetSystemSetting takes an
 * old and a new name.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic
{
	public interface ISystemSettingsGateway
	{
		IReadOnlyList<SystemSettingDao> GetSystemSettings();

		byte[] GetSystemSettingValue(string name);

		void SetSystemSetting(string oldName, string newName, byte[] value);

		void DeleteSystemSetting(string name);
	}
}
