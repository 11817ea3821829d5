/*
 * Trimmed profile name value object that is compared by its value and converts to and from string.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

public sealed class UserProfileName : ValueObject
{
    public string Value { get; }
    private UserProfileName(string value) => Value = value;
    public static Result<UserProfileName> Create(string value)
    {
        if (value == null)
            return Result.Failure<UserProfileName>("Название профиля пользователя является обязательным");
        // Trimming happens before the length check, so " abc " becomes "abc" and padding does not
        // count toward the 255-character limit.
        value = value.Trim();
        if (value.Length > 255)
            return Result.Failure<UserProfileName>($"Длина названия профиля пользователя не должна превышать 255 символов. Вы ввели {value.Length} символов");
        return Result.Success<UserProfileName>(new UserProfileName(value));
    }
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return Value;
    }
    public override string ToString() => Value;
    public static implicit operator string(UserProfileName userProfileName) => userProfileName.Value;
    /// <summary>
    /// Unlike Create, this cast throws on a null or too-long string instead of returning a failure.
    /// </summary>
    public static explicit operator UserProfileName(string value) => Create(value).Value;
}
