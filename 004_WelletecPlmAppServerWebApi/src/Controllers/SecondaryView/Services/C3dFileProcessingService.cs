/*
 * Copies a document's content into a per-database folder of the C3D local store, then asks the C3D
 * API to build a cached model for it. Both stages run on a background task while callers poll for
 * progress. StartC3dFileProcessing decides under a lock whether work is needed and registers a
 * C3dProcessingFileInfo in a shared dictionary keyed by file name. The background task updates
 * that object's Stage, Progress, ErrorMessage and IsComplete. GetC3dFileStatus reads the entry and
 * drops it once complete.
 */
using Welletec.Plm.AppServer.Contracts.Models;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Services
{
	public class C3dFileProcessingService
	{
		/// <summary>
		/// Makes the contains-check and later add in StartC3dFileProcessing one atomic step, so two
		/// requests for one file cannot both start work.
		/// </summary>
		private readonly object _lock = new object();
		/// <summary>
		/// Keyed by bare file name, without the database folder.
		/// </summary>
		private readonly ConcurrentDictionary<string, C3dProcessingFileInfo> _filesProcessing = new ConcurrentDictionary<string, C3dProcessingFileInfo>();
		private readonly C3d.C3dApi _c3dApi;

		public C3dFileProcessingService(C3d.C3dApi c3dApi, C3d.Config.C3DServiceConfigFactory c3DServiceConfigFactory)
		{
			_c3dApi = c3dApi;
			var c3DServiceConfig = c3DServiceConfigFactory.Create();
			// Construction fails when the config or its LocalStoreDir is missing or blank, so path
			// building always has a store directory.
			if (string.IsNullOrWhiteSpace(c3DServiceConfig?.LocalStoreDir))
			{
				throw new Exceptions.WebApiException("Не указана настройка пути сохранения моделей в файле c3dService (LocalStoreDir)");
			}
			_c3dLocalStoreDir = c3DServiceConfig?.LocalStoreDir;
		}

		public void StartC3dFileProcessing(string currentDbName, PdmSecondaryViewFile pdmFile, Stream content)
		{
			lock (_lock)
			{
				string fileName = pdmFile.Path.Filename;
				// A file already being processed is skipped, and the caller polls the existing
				// entry instead.
				if (_filesProcessing.ContainsKey(fileName))
				{
					return;
				}
				string dbDirName = GetDataBaseDirectoryName(currentDbName);
				string destinationFilePath = PrepareDirectoryForC3dModelAndGetFilePath(dbDirName, fileName);
				var sourceFileWriteTime = pdmFile.Properties.ModifiedAt;
				DateTime destinationFileWriteTime = File.GetLastWriteTime(destinationFilePath);
				// The stored copy counts as current only when its last write time equals the
				// source's ModifiedAt, which the copy step stamps after writing.
				bool cacheFileAlreadyExists = File.Exists(destinationFilePath) && sourceFileWriteTime == destinationFileWriteTime;
				var cachedModel = _c3dApi.GetCacheModel(dbDirName + "/" + fileName).GetAwaiter().GetResult();
				// Treated as built when Progress equals 100 or Status is "successed" in any letter
				// case.
				bool cacheModelIsBuilt = (cachedModel != null && cachedModel.Progress == 100) || cachedModel?.Status?.ToLower() == "successed";
				// Returns without registering an entry only when both stages are already done, so
				// a status poll then gets the synthetic completed result.
				if (cacheFileAlreadyExists & cacheModelIsBuilt)
				{
					return;
				}

				var fileInfo = new C3dProcessingFileInfo()
				{
					FileName = fileName,
				};
				// Registered before the task starts, so a poll made right after this call finds
				// the entry.
				_filesProcessing.TryAdd(fileName, fileInfo);

				// Not awaited, and the content stream is read later on this task, so it must stay
				// open and readable after this method returns.
				Task.Run(async () =>
				{
					try
					{
						fileInfo.Stage = 1;
						fileInfo.Progress = 0;
						if (cacheFileAlreadyExists)
						{
							fileInfo.Progress = 100;
						}
						else
						{
							await CopyFileWithUpdateProgressAsync(content, destinationFilePath, sourceFileWriteTime, fileInfo);
						}
					}
					catch (Exception ex)
					{
						// Any partial destination file is deleted so it is not left in the store.
						fileInfo.ErrorMessage = $"Не удалось скопировать файл ({ex.Message})";
						if (File.Exists(destinationFilePath))
						{
							File.Delete(destinationFilePath);
						}
					}

					// Stage 2 runs only when stage 1 recorded no error.
					if (string.IsNullOrWhiteSpace(fileInfo.ErrorMessage))
					{
						try
						{
							fileInfo.Stage = 2;
							fileInfo.Progress = 0;
							if (cacheModelIsBuilt)
							{
								fileInfo.Progress = 100;
							}
							else
							{
								await StartCacheBuildingAsync(dbDirName, fileInfo);
								await RunCachingProgressCheckAsync(dbDirName, fileInfo);
							}
						}
						catch (Exception)
						{
							fileInfo.ErrorMessage = "Не удалось построить кэш для файла";
						}
					}

					// Set after both stages whether they succeeded or recorded an error, which
					// lets GetC3dFileStatus remove the entry.
					fileInfo.IsComplete = true;
				});
			};
		}

		public C3dProcessingFileInfo GetC3dFileStatus(string fileName)
		{
			// A completed entry is removed on the first read that sees it complete, so its result
			// is returned once and later calls fall through to the default below.
			if (_filesProcessing.TryGetValue(fileName, out var fileInfo))
			{
				if (fileInfo.IsComplete)
				{
					_filesProcessing.Remove(fileName, out _);
				}
				return fileInfo;
			}
			// Unknown names, including skipped or already-reported files, come back as complete at
			// progress 100 with no error.
			return new C3dProcessingFileInfo()
			{
				FileName = fileName,
				Progress = 100,
				IsComplete = true
			};
		}

		private string GetDataBaseDirectoryName(string dbName)
		{
			// Base64 of the UTF-8 name gives one folder per database. For example, "db" becomes
			// "ZGI=".
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(dbName));
		}

		private readonly string _c3dLocalStoreDir;

		private string PrepareDirectoryForC3dModelAndGetFilePath(string dbDirName, string fileName)
		{
			// A rooted LocalStoreDir is used as is, while a relative one is resolved under the C3D
			// service directory. The database folder is created on demand.
			string c3dLocalStoreDirAbsolute = Path.IsPathRooted(_c3dLocalStoreDir)
				? Path.Combine(_c3dLocalStoreDir, dbDirName)
				: Path.Combine(C3d.Config.C3DServiceConfigFactory.C3dServiceDirectory, _c3dLocalStoreDir, dbDirName);
			if (!Directory.Exists(c3dLocalStoreDirAbsolute))
			{
				Directory.CreateDirectory(c3dLocalStoreDirAbsolute);
			}
			return Path.Combine(c3dLocalStoreDirAbsolute, fileName);
		}

		public class C3dProcessingFileInfo
		{
			public string FileName { get; set; }
			public int Stage { get; set; }
            /// <summary>
            /// Stage 1 copies the file and stage 2 builds the cache, and Progress restarts at 0 for
            /// each stage.
            /// </summary>
            public int MaxStage { get; set; } = 2;
            public double Progress { get; set; }
			public bool IsComplete { get; set; }
			public string ErrorMessage { get; set; }
		}

		private async Task CopyFileWithUpdateProgressAsync(
			Stream sourceSteam, 
			string destinationFilePath, 
			DateTime sourceFileWriteTime, 
			C3dProcessingFileInfo fileInfo
		)
		{
			byte[] buffer = new byte[81920];
			long readedBytesTotal = 0;
			long sourceFileSize = sourceSteam.Length;
			using (var destinationStream = File.Create(destinationFilePath))
			{
				// Compares Position against the Length read up front, so the source must be
				// seekable. Progress is bytes read over that length times 100, so 40960 of 163840
				// bytes gives 25.
				while (sourceSteam.Position < sourceFileSize)
				{
					int readedBytesCount = sourceSteam.Read(buffer, 0, buffer.Length);
					await destinationStream.WriteAsync(buffer, 0, readedBytesCount);
					readedBytesTotal += readedBytesCount;
					fileInfo.Progress = (double)readedBytesTotal / sourceFileSize * 100;
				}
			}
			// Stamping the source's modification time is what lets cacheFileAlreadyExists match on
			// a later call.
			File.SetCreationTime(destinationFilePath, sourceFileWriteTime);
			File.SetLastWriteTime(destinationFilePath, sourceFileWriteTime);
		}

		private async Task StartCacheBuildingAsync(string dbDirName, C3dProcessingFileInfo fileInfo)
		{
			string filePath = "local://" + dbDirName + "/" + fileInfo.FileName;
			await _c3dApi.StartCacheModelBuilding(filePath);
		}

		private async Task RunCachingProgressCheckAsync(string dbDirName, C3dProcessingFileInfo fileInfo)
		{
			string filePathRelativeToStore = dbDirName + "/" + fileInfo.FileName;
			while (true)
			{
				var model = await GetCacheModelWithRetriesAsync();

				// The model value is scaled by 100, so 0.5 shows as 50. The loop ends at 100 or on
				// status "successed", polling every 500 ms.
				fileInfo.Progress = model.Progress * 100;
				if (fileInfo.Progress >= 100)
				{
					break;
				}
				if (model?.Status?.ToLower() == "successed")
				{
					break;
				}

				await Task.Delay(500);
			}

			async Task<C3d.Dto.C3dCachedModelDto> GetCacheModelWithRetriesAsync()
			{
				// Up to 20 null lookups 500 ms apart, roughly ten seconds, are allowed before the
				// exception ends stage 2 with the cache error message.
				int maxAttempts = 20;
				int attemptno = 0;
				while (true)
				{
					var cachedModel = await _c3dApi.GetCacheModel(filePathRelativeToStore);
					if (cachedModel != null)
					{
						return cachedModel;
					}

					attemptno++;
					if (attemptno >= maxAttempts)
					{
						throw new Exception();
					}

					await Task.Delay(500);
				}
			}
		}
	}
}
