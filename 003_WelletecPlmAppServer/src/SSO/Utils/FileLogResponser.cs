using System;
using System.Collections.Generic;
using System.IO;
using Welletec.Plm.AppServer.SSO.DTO;

namespace Welletec.Plm.AppServer.SSO.Utils;

public static class FileLogResponser
{
    /// <summary>
    /// One counter per queue name for the life of the process; numbering starts again at 1 after a
    /// restart.
    /// </summary>
    private static readonly Dictionary<string, int> _logIndexes = new Dictionary<string, int>();
    private static readonly string _logSeparator = "==========================================================================================";

    public static void WriteRecord(string errorJsonData, ResponseMessageTypes errorType, string queueName)
    {
        // Any failure while creating folders or writing is swallowed so that logging never
        // interrupts the caller.
        try
        {
            // Определяем путь для записи файлов. Если оставить просто как папку, то будет писать в папку, где хранится файлы консоли
            var mainDirectoryPath = Path.Combine(Directory.GetCurrentDirectory(), "SyncLogs");
            if (!Directory.Exists(mainDirectoryPath))
            {
                Directory.CreateDirectory(mainDirectoryPath);
            }
            // Если не разделить подпапкой, то будет писать всё подряд, что-бы понять что куда идёт, будет реализована эта штука
            var logPathDirectory = Path.Combine(mainDirectoryPath, queueName);
            if (!Directory.Exists(logPathDirectory))
            {
                Directory.CreateDirectory(logPathDirectory);
            }

            // Runs before the file name is built, so the first record of a queue gets index 1 and
            // the third gets a name like "3_<date>_<type>.txt".
            UpdateLogIndex(queueName);
            // Указываем дату записи, что-бы понять когда пришло то или иное сообщение.
            var recordDate = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss-fff");
            var logFileName = $"{_logIndexes[queueName]}_{recordDate}_{errorType}.txt";
            var filePath = Path.Combine(logPathDirectory, logFileName);

            // Each record is framed by separator lines and followed by an empty line.
            File.AppendAllText(filePath, _logSeparator);
            File.AppendAllText(filePath, Environment.NewLine);
            File.AppendAllText(filePath, errorJsonData);
            File.AppendAllText(filePath, Environment.NewLine);
            File.AppendAllText(filePath, _logSeparator);
            File.AppendAllText(filePath, Environment.NewLine);
            File.AppendAllText(filePath, Environment.NewLine);
        }
        catch
        {
            // При проблеме с записью ошибки в файл ошибка игнорируется.
        }
    }

    private static void UpdateLogIndex(string queueName)
    {
        if (!_logIndexes.ContainsKey(queueName))
        {
            _logIndexes[queueName] = 0;
        }

        _logIndexes[queueName]++;
    }
}
