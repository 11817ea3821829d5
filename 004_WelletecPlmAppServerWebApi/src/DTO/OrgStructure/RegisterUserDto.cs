/*
 * Holds the data for registering a user; Login and FullName are not marked nullable, while
 * Password, Email and the directory path may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Регистрация пользователя.
/// </summary>
public sealed class RegisterUserDto
{
    public string Login { get; set; }

    public string? Password { get; set; }

    public string FullName { get; set; }

    public string? Email { get; set; }

    public string? UserDirectoryPath { get; set; }

    public bool UseNtAuthentification { get; set; }
}
