/*
 * Checks that a login has the form Domain\Login with no dots or spaces in the domain part;
 * "CORP\ivan" passes and "corp.local\ivan" fails.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    public static class NtUserValidator
    {
        public static Result ValidateNtUserLogin(string login)
        {
            // A null login, a missing backslash (-1) or a leading backslash (0) all give an index
            // below 1 and fail. Only the text before the first backslash is checked further.
            int index = login?.IndexOf('\\') ?? 0;
            if (index < 1)
            {
                return Result.Failure($"Логин пользователя ({login}) должен быть в формате Domain\\Login");
            }
            if (login.IndexOf('.', 0, index) != -1)
            {
                return Result.Failure($"В имени домена логина ({login}) не должно быть символа точки");
            }
            if (login.IndexOf(' ', 0, index) != -1)
            {
                return Result.Failure($"В имени домена логина ({login}) не должно быть символа пробела");
            }
            return Result.Success();
        }
    }
}
