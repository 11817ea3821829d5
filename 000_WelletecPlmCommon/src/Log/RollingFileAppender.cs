using System.Text;

namespace Welletec.Plm.Common.Log;

/// <summary>
/// Appends lines to PREFIX_NNN.xml files in a folder; once a file reaches the size limit the next line goes to a
/// new file with the next number. A limit of 0 or less keeps one file.
/// </summary>
public sealed class RollingFileAppender : IDisposable
{
   private readonly string _folder;
   private readonly string _prefix;
   private readonly long _sizeLimit;
   private readonly object _sync = new();
   private StreamWriter _writer;
   private int _index;

   public RollingFileAppender(string folder, string prefix, long sizeLimit)
   {
      _folder = folder;
      _prefix = prefix;
      _sizeLimit = sizeLimit;
      while (File.Exists(FilePath(_index + 1)))
         _index++;
   }

   public string CurrentFile { get; private set; }

   public void AppendLine(string line)
   {
      lock (_sync)
      {
         if (_writer == null || _sizeLimit > 0 && _writer.BaseStream.Length >= _sizeLimit)
         {
            _writer?.Dispose();
            CurrentFile = FilePath(++_index);
            _writer = new StreamWriter(new FileStream(CurrentFile, FileMode.Append, FileAccess.Write, FileShare.Read),
               new UTF8Encoding(false)) { AutoFlush = true };
         }

         _writer.WriteLine(line);
      }
   }

   public void Dispose()
   {
      lock (_sync)
      {
         _writer?.Dispose();
         _writer = null;
      }
   }

   private string FilePath(int index) => Path.Combine(_folder, $"{_prefix}_{index:D3}.xml");
}
