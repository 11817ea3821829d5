/*
 * How a script is built: as an executable module (1) or a prebuilt template project (2); 0 has no
 * member.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ScriptBuildTypes
    {
        [Display(Name = "Выполняемый модуль")]
        Executable = 1,

        [Display(Name = "Предварительно созданный шаблонный проект")]
        PreBuild = 2
    }
}
