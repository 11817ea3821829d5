/*
 * Wraps a profile file so that its properties read and write the wrapped instance, while the file
 * content is fetched from the display-options gateway only on first read. A flag records whether
 * the wrapped instance already holds content. Reading Content before that calls the gateway with
 * the file Id and stores the result. Assigning Content or calling SetContent sets the flag without
 * any gateway call.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

public sealed class UserProfileMetaFileProxy : UserProfileMetaFile, IEntityProxy<UserProfileMetaFile, int>
{
    private readonly UserProfileMetaFile _subject;
    private readonly IDisplayOptionsGateway _displayOptionsGateway;

    // Еще не загружалось содержимое
    private bool _contentIsInitialized = false;

    public UserProfileMetaFile Subject
    {
        get => _subject;
    }

    public UserProfileMetaFileProxy(UserProfileMetaFile subject, IDisplayOptionsGateway displayOptionsGateway)
    {
        _subject = subject ?? throw new ArgumentNullException(nameof(subject));
        _displayOptionsGateway = displayOptionsGateway ?? throw new ArgumentNullException(nameof(displayOptionsGateway));
    }

    /// <summary>
    /// The proxy's own inherited fields stay unset, so every member is overridden to route to the
    /// wrapped instance.
    /// </summary>
    public override int Id => _subject.Id;
    public override string Key => _subject.Key;
    public override string FilePath => _subject.FilePath;
    public override string Name { get => _subject.Name; set => _subject.Name = value; }
    public override long FileSize => _subject.FileSize;
    public override bool IsSystem => _subject.IsSystem;
    public override bool IsActive => _subject.IsActive;

    public override byte[]? Content
    {
        get
        {
            if (_contentIsInitialized)
                return _subject.Content;

            // A null result still sets the flag, so missing content is cached and the gateway is
            // not asked again.
            byte[]? content = _displayOptionsGateway.GetUserProfileMetaFileContent(Id);
            _subject.Content = content;
            _contentIsInitialized = true;

            return content;
        }
        set
        {
            _subject.Content = value;
            _contentIsInitialized = true;
        }
    }
    /// <summary>
    /// Content set as a string is encoded to UTF-8 and kept by the wrapped instance, and a later
    /// Content read returns it without loading.
    /// </summary>
    public override void SetContent(string content)
    {
        _subject.SetContent(content);
        _contentIsInitialized = true;
    }

    public override string FileExtension => _subject.FileExtension;
    public override bool IsLayoutFile => _subject.IsLayoutFile;

    public override DateTime? LastChangedDateTime => _subject.LastChangedDateTime;
    public override int? LastChangedUserId => _subject.LastChangedUserId;
    public override string? LastChangedUserLogin => _subject.LastChangedUserLogin;
    public override string? LastChangedUserFullName => _subject.LastChangedUserFullName;

    public override UserProfileMetaFileDto ConvertToDto() => _subject.ConvertToDto();
}
