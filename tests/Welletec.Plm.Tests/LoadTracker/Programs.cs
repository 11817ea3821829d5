using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace Welletec.Plm.Tests.LoadTracker;

/// <summary>
/// The built programs (LoadTracker, the COD stand-in, a named process) run as processes on loopback; each test
/// gets free ports and a folder of its own, and everything it started is stopped when it ends.
/// </summary>
public abstract class ProgramsTest : IDisposable
{
   private readonly List<Process> _processes = new();
   private readonly StringBuilder _output = new();
   protected readonly string Folder = Directory.CreateTempSubdirectory("loadtracker-").FullName;
   protected static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(5) };

   protected static int FreePort()
   {
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
   }

   /// <summary>LoodsmanCommon.ini in Windows-1251 (ASCII here), in a folder the COD stand-in serves.</summary>
   protected string WriteIni(int monitorPort, int servicePort)
   {
      var files = Directory.CreateDirectory(Path.Combine(Folder, "files")).FullName;
      File.WriteAllText(Path.Combine(files, "LoodsmanCommon.ini"),
         $"[Balancing service]\r\nMonitorPort={monitorPort}\r\nAvailableCheckInterval=1\r\n[ServerOptions]\r\nServicePort={servicePort}\r\n",
         Encoding.ASCII);
      return files;
   }

   protected void StartCodService(int port, string files)
   {
      Start("dotnet", null, Built("stubs/CodService", "CodService.dll"), "--Port", port.ToString(), "--Files", files);
      WaitUntil(() => { using var c = new TcpClient(); try { c.Connect(IPAddress.Loopback, port); return true; } catch (SocketException) { return false; } },
         TimeSpan.FromSeconds(20), "the COD stand-in listens");
   }

   /// <summary>A stand-in of stubs/ (its project folder and dll) listening on the port.</summary>
   protected void StartStandIn(string project, string dll, int port)
   {
      Start("dotnet", null, Built(project, dll), "--Port", port.ToString());
      WaitUntil(() => { using var c = new TcpClient(); try { c.Connect(IPAddress.Loopback, port); return true; } catch (SocketException) { return false; } },
         TimeSpan.FromSeconds(20), project + " listens");
   }

   protected void StartLoadTracker(int codPort) =>
      Start("dotnet", new() { ["COD_SERVICE_URL"] = $"http://127.0.0.1:{codPort}" }, Built("006_LoadTracker", "LoadTracker.dll"));

   /// <summary>The built app server (its own executable, process Welletec.Plm.AppServer) on localhost at the port.</summary>
   protected void StartAppServer(int codPort, int port)
   {
      var program = Built("003_WelletecPlmAppServer", "Welletec.Plm.AppServer");
      Start(program, new() { ["COD_SERVICE_URL"] = $"http://127.0.0.1:{codPort}" },
         "--urls", $"http://localhost:{port}", "--contentRoot", Path.GetDirectoryName(program)!);
   }

   /// <summary>A process named as the app server's (Welletec.Plm.AppServer), whose memory LoadTracker reads.</summary>
   protected void StartProcessNamedAsAppServer()
   {
      var link = Path.Combine(Folder, "Welletec.Plm.AppServer");
      File.CreateSymbolicLink(link, "/bin/sleep");
      Start(link, null, "300");
   }

   protected string Output { get { lock (_output) return _output.ToString(); } }

   /// <summary>Polls a JSON answer until it holds, within the timeout.</summary>
   protected JsonElement GetJsonWhen(string url, Func<JsonElement, bool> holds, TimeSpan timeout)
   {
      JsonElement json = default;
      WaitUntil(() =>
      {
         try { json = JsonDocument.Parse(Http.GetStringAsync(url).Result).RootElement; return holds(json); }
         catch (AggregateException) { return false; }
      }, timeout, url + " answers");
      return json;
   }

   protected void WaitUntil(Func<bool> condition, TimeSpan timeout, string what)
   {
      var watch = Stopwatch.StartNew();
      while (!condition())
      {
         if (watch.Elapsed > timeout)
            throw new TimeoutException($"Waited {timeout} for: {what}. Output:\n{Output}");
         Thread.Sleep(250);
      }
   }

   private void Start(string file, Dictionary<string, string> env, params string[] args)
   {
      var info = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
      foreach (var (key, value) in env ?? new())
         info.Environment[key] = value;
      var process = Process.Start(info)!;
      process.OutputDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
      process.ErrorDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
      process.BeginOutputReadLine();
      process.BeginErrorReadLine();
      _processes.Add(process);
   }

   /// <summary>A program's build output, beside this test's (same configuration and framework).</summary>
   private static string Built(string project, string dll)
   {
      var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
      var root = output;
      while (!File.Exists(Path.Combine(root.FullName, "Welletec.Plm.sln")))
         root = root.Parent!;
      return Path.Combine(root.FullName, project, "bin", output.Parent!.Name, output.Name, dll);
   }

   public void Dispose()
   {
      foreach (var process in _processes)
      {
         process.Kill(true);
         process.WaitForExit();
         process.Dispose();
      }
      Directory.Delete(Folder, true);
   }
}
