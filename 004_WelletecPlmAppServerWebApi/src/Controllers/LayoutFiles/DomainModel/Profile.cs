/*
 * Holds a user profile and the layout files attached to it, and answers lookups over that list in
 * memory. Files arrive through AddLayoutFiles and stay exposed read-only; the lookups differ in
 * whether they match keys exactly or by substring and whether they skip system or inactive files.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;

public class Profile
{
    [Column("_ID")]
    public int Id { get; private set; }
    [Column("_NAME")]
    public string Name { get; set; }
    [Column("_IS_SYSTEM")]
    public bool IsSystem { get; private set; }

    private readonly List<LayoutFile> _layoutFiles = new List<LayoutFile>();
    public IReadOnlyList<LayoutFile> LayoutFiles => _layoutFiles;

    /// <summary>
    /// The parameterless constructor is protected, so outside code can only create a profile that
    /// has a name.
    /// </summary>
    protected Profile()
    {
        IsSystem = false;
    }
    
    public Profile(string name)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
    }

    public void AddLayoutFiles(IEnumerable<LayoutFile> layoutFiles)
    {
        // AddRange appends without checking keys, so duplicate keys stay and the lookups below
        // return the first match in list order.
        _layoutFiles.AddRange(layoutFiles);
    }

    public LayoutFile GetNonSystemLayoutFileByKey(string key)
    {
        // Exact, case-sensitive key match that skips system files; returns null when nothing
        // matches.
        return _layoutFiles.FirstOrDefault(x => x.IsSystem == false && x.Key == key);
    }

    public List<LayoutFile> GetAllActiveLayoutFiles()
    {
        return _layoutFiles.Where(x => x.IsActive == true).ToList();
    }
    
    public List<LayoutFile> GetAllActiveNonSystemLayoutFiles()
    {
        return _layoutFiles.Where(x => x.IsActive == true && x.IsSystem == false).ToList();
    }
        
    /// <summary>
    /// Получить файл компоновки по его ключу
    /// </summary>
    /// <param name="key">ключ файла компоновки</param>
    public LayoutFile GetLayoutFile(string key)
    {
        // Matches by case-insensitive substring, not equality: key "main" finds
        // "WebClient.Layout.Orders.Main" and returns the first file whose key contains it.
        return LayoutFiles.FirstOrDefault(x => x.Key.Contains(key, StringComparison.OrdinalIgnoreCase));
    }

}
