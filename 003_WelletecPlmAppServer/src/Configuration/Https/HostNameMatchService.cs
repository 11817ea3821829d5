using System;

namespace Welletec.Plm.AppServer.Configuration.Https;

/// <summary>
/// Сервис для сопоставления хостнеймов
/// </summary>
public static class HostNameMatchService
{
    /// <summary>
    /// Сопоставляет хостнейм с шаблоном. Точное совпадение имеет безусловный приоритет, при его отсутствии разрешаются совпадения по маске "*.domain.com", которая не означает, что домен .com может быть любым.
    /// </summary>
    public static bool Match(string hostName, string pattern, bool exactMatch)
    {
        // Both sides are upper-cased so that matching ignores case. A null argument throws here.
        hostName = hostName.ToUpperInvariant();
        pattern = pattern.ToUpperInvariant();

        if (exactMatch)
        {
            return hostName == pattern;
        }

        // Шаблоны (если это не IP-адреса) могут содержать только точное совпадение или маску префикса (например *.domain.com).
        if (pattern.StartsWith("*."))
        {
            // Учитываем весь домен, за исключением первого уровня (*).
            string domain = pattern[2..];

            // Убеждаемся, что хостнейм оканчивается на домен, имеющий маску.
            if (string.IsNullOrEmpty(domain) || !hostName.EndsWith("." + domain))
            {
                // This rejects a bare "*." pattern, and EXAMPLE.COM against *.EXAMPLE.COM because
                // it lacks the leading dot. API.EXAMPLE.COM passes, while A.B.EXAMPLE.COM is
                // rejected below for its extra level.
                return false;
            }

            // Убираем домен, как возможную маску (*), и убираем точку в конце.
            string subdomain = hostName[..^domain.Length].TrimEnd('.');

            // Убеждаемся, что хостнейм имеет вид subdomain.domain.
            return !string.IsNullOrEmpty(subdomain) && !subdomain.Contains('.');
        }

        return hostName == pattern;
    }
}
