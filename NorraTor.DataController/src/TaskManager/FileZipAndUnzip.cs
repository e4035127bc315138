/*
 * Packages task definitions as XML inside zip archives, uploads them to a file server, and
 * downloads zips back into a per-customer download folder and unpacks them. On the upload path,
 * XmlToZipAndWeb saves the task through TaskConfigWithXml, zipFile wraps the XML and deletes it,
 * and uploadFile posts the zip, deletes it and returns the server's reply, which is stored in
 * task.ScopeUrl. On the download path, the download methods fetch a zip with WebClient. unZipFile
 * or unZipFIle then checks that every entry stays inside the target directory, extracts the
 * archive and deletes the zip. The upload server URL is held in a static field shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Ionic.Zip;
using System.Net;
using System.IO;
using NorraTor.DDL;
using NorraTor.Common;
using NorraTor.Function;
using NorraTor.Entity.TaskManager;
using NorraTor.DataController.TaskManager;

namespace NorraTor.DataController.TaskManager
{
	public class FileZipAndUnzip
	{
		/// <summary>
		/// Null means not yet read. It is filled on the first GetUploadFileServerURL call and then
		/// reused for the rest of the process.
		/// </summary>
		private static string uploadFileServerURL = null;
		public static string GetUploadFileServerURL()
		{
			if (uploadFileServerURL == null)
			{
				DataReader reader = new DataReader();
				uploadFileServerURL = reader.GetInputFileUrl();
			}
			return uploadFileServerURL;
		}
		/// <summary>
		/// appid and groupid are not used here. The URL is fetched, and the first extracted entry
		/// is parsed as the task XML.
		/// </summary>
		public static AGTask DownLoadUrlToTaskScope(string webUrl, int appid, int groupid)
		{
			FileZipAndUnzip task2Zip = new FileZipAndUnzip();
			string fileName = task2Zip.downloadFromFileServer(webUrl);
			AGTask task = TaskConfigWithXml.GetAGReportFromXml(fileName);
			return task;
		}

		public static GarraViaTask DownLoadUrlToRankXml(string webUrl, int appid, int groupid)
		{
			FileZipAndUnzip task2Zip = new FileZipAndUnzip();
			string fileName = task2Zip.downloadFromFileServer(webUrl);
			GarraViaTask task = TaskConfigWithXml.GetGarraViaTaskFromXml(fileName);
			return task;
		}

		public string fileName = "";
		/// <summary>
		/// These initializers run on every construction, so each new FileZipAndUnzip reads the
		/// current account and the settings value.
		/// </summary>
		int cid = UserInfoHelper.GetInstance().Account.UserCID;
		string downloadFileServerURL = Properties.Settings.Default.NorraTor_DataController_DownLoadFileServer;
		/// <summary>
		/// TaskScope is assigned before checkForm is tested, so the task keeps the new scope even
		/// when false is returned. The upload happens before the empty-scope check, so an empty
		/// scope is still uploaded, and ScopeUrl is set before false is returned.
		/// </summary>
		public bool XmlToZipAndWeb(AGTask task, bool checkForm, List<AGTaskScope> getTaskScopeFromText)
		{
			bool result = true;
			task.TaskScope = getTaskScopeFromText;
			if (!checkForm)
			{
				result = false;
			}
			else
			{
				FileZipAndUnzip task2Zip = new FileZipAndUnzip();
				// The name has second resolution, so two saves for the same Cid within one second
				// produce the same file name.
				string fileName = task.Cid + "_AutoSetPauseStatusTask" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
				string fileAbsoluteName = TaskConfigWithXml.SaveAGTaskToXml(task, fileName);
				string absoluteFileName = task2Zip.zipFile(fileAbsoluteName);
				task.ScopeUrl = task2Zip.uploadFile(absoluteFileName, task.AppId, (int)task.TaskType);
				if (task.TaskScope.Count == 0)
				{
					InfoBox.Show("执行范围不合法！");
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// The email and name settings are copied from task into rankTask before saving. The
		/// returned URL goes to task.ScopeUrl, not to rankTask.
		/// </summary>
		public bool XmlToZipAndWeb(AGTask task, GarraViaTask rankTask, bool checkValidation)
		{
			bool result = true;
			FileZipAndUnzip task2Zip = new FileZipAndUnzip();
			string fileName = task.Cid + "_RankMonitorTask" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
			if (!checkValidation)
			{
				result = false;
			}
			else
			{
				rankTask.EmailAddress = task.EmailAddress;
				rankTask.SendEmail = task.SendEmail;
				rankTask.TaskName = task.TaskName;
				string fileAbsoluteName = TaskConfigWithXml.SaveRankMonitorToXml(rankTask, fileName);
				string absoluteFileName = task2Zip.zipFile(fileAbsoluteName);
				task.ScopeUrl = task2Zip.uploadFile(absoluteFileName, task.AppId, (int)task.TaskType);
			}

			return result;
		}

		/// <summary>
		/// The zip is saved beside the target under the same base name. For example, C:\r\out.xml
		/// is downloaded as C:\r\out.zip, then extracted and renamed to C:\r\out.xml.
		/// </summary>
		public void downloadTaskResultFile(string serverFileUrl, string localFilePath)
		{
			WebClient client = new WebClient();
			string directoryName = Path.GetDirectoryName(localFilePath);
			string flieNameWithoutExtension = Path.GetFileNameWithoutExtension(localFilePath);
			string localFileFullName = flieNameWithoutExtension + ".zip";
			try
			{
				client.DownloadFile(serverFileUrl, directoryName + "\\" + localFileFullName);
				unZipFIle(directoryName + "\\" + localFileFullName, localFilePath);
			}
			catch (Exception ex)
			{
				CLLog.Error("下载文件的时候出错！", ex);
				throw ex;
			}
		}
		/// <summary>
		/// 功能： 下载文件
		/// </summary>
		/// <param name="serverFileName">服务器上的文件名</param>
		/// <returns>文件的完全路径</returns>
		public string downloadFile(string serverFileName, int appid, int taskType)
		{
			WebClient client = new WebClient();
			string downloadDir = null;
			string fileAbsoluteName = null;
			try
			{
				downloadDir = createDownLoadDirectory(UserInfoHelper.GetInstance().Account.CustomerCID);
				// The returned path points to the first extracted entry, not to the downloaded
				// zip, which unZipFile deletes.
				client.DownloadFile(downloadFileServerURL + "?cid=" + UserInfoHelper.GetInstance().Account.CustomerCID + "&InOrOut=IN&filename=" + serverFileName + "&appid=" + appid + "&groupid=" + taskType, downloadDir + "\\" + serverFileName);
				fileAbsoluteName = downloadDir + "\\" + serverFileName;
				string fileName = unZipFile(fileAbsoluteName);
				fileAbsoluteName = downloadDir + "\\" + fileName;
			}
			catch (Exception ex)
			{
				CLLog.Error("下载文件的时候出错！", ex);
				throw ex;
			}

			return fileAbsoluteName;
		}

		public string downloadFromFileServer(string serverFilename)
		{
			WebClient client = new WebClient();
			string downloadDir = null;
			string fileAbsoluteName = null;
			try
			{
				downloadDir = createDownLoadDirectory(UserInfoHelper.GetInstance().Account.CustomerCID);
				// Every call reuses the fixed name download.zip. It is deleted first so that a
				// leftover archive from an earlier call cannot be read.
				string zipFile = downloadDir + "\\" + "download.zip";
				if (File.Exists(zipFile))
					File.Delete(zipFile);

				client.DownloadFile(serverFilename, zipFile);
				string fileName = unZipFile(zipFile);
				fileAbsoluteName = downloadDir + "\\" + fileName;
			}
			catch (Exception ex)
			{
				CLLog.Error("下载文件的时候出错！", ex);
				throw ex;
			}
			return fileAbsoluteName;
		}

		/// <summary>
		/// 功能：         创建下载文件的目录
		/// </summary>
		/// <param name="cid">客户的id</param>
		public string createDownLoadDirectory(int cid)
		{

			string downloadDir = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath;

			downloadDir += "\\task\\download\\" + cid;
			try
			{
				createDirectory(downloadDir);
			}
			catch (Exception ex)
			{
				CLLog.Error("创建目录的时候出错", ex);
				throw ex;
			}
			return downloadDir;
		}

		/// <summary>
		/// 功能将要创建的目录一个一个的创建出来
		/// </summary>
		/// <param name="path">将要创建的目录</param>
		public void createDirectory(string path)
		{
			try
			{
				// Splitting only on backslash builds each prefix in turn. For example, C:\a\b
				// gives C:, then C:\a, then C:\a\b, and each one that is missing is created.
				string[] directorys = path.Split("\\".ToCharArray());
				string directory = string.Empty;
				for (int i = 0; i < directorys.Length; i++)
				{
					if (i == 0)
						directory = directorys[i];
					else
						directory += "\\" + directorys[i];
					if (!Directory.Exists(directory))
						Directory.CreateDirectory(directory);
				}
			}
			catch (Exception ex)
			{
				CLLog.Error("创建目录的时候出错！", ex);
				throw ex;
			}
		}

		/// <summary>
		/// 功能，解压zip文件，解压后的文件放在客户的目录下的download目录中
		/// </summary>
		/// <param name="absoluteFileName">文件的绝对路径</param>
		/// <returns>返回解压后的文件名</returns>
		public string unZipFile(string absoluteFileName)
		{
			// Extraction always targets the customer's download directory, wherever the zip itself
			// lives.
			string downloadDir = createDownLoadDirectory(UserInfoHelper.GetInstance().Account.CustomerCID);
			string outFileName = null;
			try
			{
				ZipFile zip = ZipFile.Read(absoluteFileName);//文件打包的名字  
				// Every entry is validated before anything is extracted. The zip is disposed
				// before throwing, so the archive file is not left open.
				foreach (string entryName in zip.EntryFileNames)
				{
					if (!IsInsideDirectory(downloadDir, entryName))
					{
						zip.Dispose();
						throw new InvalidDataException("压缩包中的文件路径无效：" + entryName);
					}
				}
				// Only the first entry's name is returned, even when the archive holds several
				// files.
				foreach (string fileName in zip.EntryFileNames)
				{//zip文件包中的文件名  
					outFileName = fileName;
					break;
				}
				// If the first entry already exists in the target, nothing is extracted and the
				// existing file is kept. The zip is still deleted.
				if (!File.Exists(downloadDir + "\\" + outFileName))
					zip.ExtractAll(downloadDir);
				zip.Dispose();
				// The zip is removed only when extraction succeeds. On an exception it stays on
				// disk.
				File.Delete(absoluteFileName);
			}
			catch (Exception ex)
			{
				CLLog.Error("解压文件的时候出错！", ex);
				throw ex;
			}
			return outFileName;
		}
		public void unZipFIle(string absoluteFileName, string specifiedFileName)
		{
			// File.Move throws when the destination exists, so any earlier file at the target name
			// is removed first.
			if (File.Exists(specifiedFileName))
			{
				File.Delete(specifiedFileName);
			}
			string dir = Path.GetDirectoryName(specifiedFileName);
			string file = Path.GetFileName(specifiedFileName);
			string outFileName = null;

			try
			{
				ZipFile zip = ZipFile.Read(absoluteFileName);//文件打包的名字 
				foreach (string entryName in zip.EntryFileNames)
				{
					if (!IsInsideDirectory(dir, entryName))
					{
						zip.Dispose();
						throw new InvalidDataException("压缩包中的文件路径无效：" + entryName);
					}
				}
				foreach (string fileName in zip.EntryFileNames)
				{//zip文件包中的文件名 
					outFileName = fileName;
					break;
				}
				if (!File.Exists(dir + "\\" + outFileName))
					zip.ExtractAll(dir);
				zip.Dispose();
				File.Delete(absoluteFileName);
			}
			catch (Exception ex)
			{
				CLLog.Error("解压文件的时候出错！", ex);
			}
			File.Move(dir + "\\" + outFileName, dir + "\\" + file);
		}

		/// <summary>
		/// Resolves both paths to full form and compares prefixes without regard to case. For
		/// example, base C:\d with entry ..\x.txt resolves to C:\x.txt, which does not start with
		/// C:\d\, so the check returns false. The appended separator also stops C:\d2\x from
		/// matching base C:\d.
		/// </summary>
		private static bool IsInsideDirectory(string baseDir, string entryName)
		{
			string root = string.IsNullOrEmpty(baseDir) ? "." : baseDir;
			string basePath = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(Path.Combine(root, entryName));
			return target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		public string uploadFile(string absoluteFileName, int appid, int taskType)
		{
			byte[] responseArray = null;
			try
			{
				WebClient client = new WebClient();
				uploadFileServerURL = GetUploadFileServerURL();
				responseArray = client.UploadFile(uploadFileServerURL + "?cid=" + UserInfoHelper.GetInstance().Account.CustomerCID + "&InOrOut=IN&appid=" + appid + "&groupid=" + taskType, absoluteFileName);
				File.Delete(absoluteFileName);
			}
			catch (Exception exception)
			{
				CLLog.Error("上传文件的时候出错！", exception);
				throw exception;
			}
			// The server's reply bytes are decoded as UTF-8 and returned. Callers store this text
			// as the task's scope URL.
			string result = System.Text.Encoding.UTF8.GetString(responseArray);
			return result;
		}

		public string zipFile(string absoluteFileName)
		{
			// Entry names are encoded with the system's default ANSI code page.
			ZipFile zip = new ZipFile(System.Text.Encoding.Default);
			string zipFileName = absoluteFileName + ".zip";
			try
			{
				// An empty archive directory places the file at the zip root, so unzipping yields
				// its bare file name as the first entry.
				zip.AddFile(absoluteFileName, "");

				zip.Save(zipFileName);
				// The source file is deleted only after the zip is saved. If saving fails, the
				// source file stays on disk.
				File.Delete(absoluteFileName);//删除生成后是没有用处的文件
			}
			catch (Exception ex)
			{
				CLLog.Error("打包文件的时候出错！", ex);
				throw ex;
			}
			return zipFileName;
		}


	}
}
