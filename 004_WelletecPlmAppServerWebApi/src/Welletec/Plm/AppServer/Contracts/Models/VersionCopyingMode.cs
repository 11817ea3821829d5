/*
 * Two-valued enum: NewVersion is zero, and Copy, left implicit, becomes one.
 */
namespace Welletec.Plm.AppServer.Contracts.Models
{
    public enum VersionCopyingMode
    {
        NewVersion = 0,
        Copy
    }
}
