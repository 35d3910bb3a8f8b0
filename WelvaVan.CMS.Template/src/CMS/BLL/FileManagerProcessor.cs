/*
 * Reads one folder's immediate subfolders and then its files into a list of FileFolderInfo
 * entries. It also records on the processor whether the folder existed and how many of each it
 * added.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelvaVan.CMS.BLL
{
	/// <summary>
	/// 文件或文件夹信息
	/// </summary>
	public class FileFolderInfo
	{
		public string Name { get; set; }
		public string FullName { get; set; }
		public bool IsFolder { get; set; }
		public long Size { get; set; }
		public DateTime LastWriteTime { get; set; }
	}

	/// <summary>
	/// 文件管理：列出某文件夹的子文件夹和文件
	/// </summary>
	public class FileManagerProcessor
	{
		/// <summary>
		/// 操作结果的提示文字（没有操作时为空）
		/// </summary>
		public string Value = "";
		/// <summary>
		/// 文件夹是否存在
		/// </summary>
		public bool Access;
		/// <summary>
		/// These are running totals that each GetDirectories call adds to. Nothing here resets
		/// them, so a second call on the same instance keeps counting from where the first call
		/// stopped.
		/// </summary>
		public int FolderNum;
		public int FileNum;

		public FileManagerProcessor()
		{
		}

		public FileManagerProcessor(string act)
		{
		}

		/// <summary>
		/// 先列子文件夹，再列文件
		/// </summary>
		public List<FileFolderInfo> GetDirectories(string folderPath)
		{
			List<FileFolderInfo> list = new List<FileFolderInfo>();
			// Backslashes become the platform separator before the path is resolved, so
			// "files\img" also works where the separator is '/'. A relative path resolves against
			// the process's current directory.
			DirectoryInfo folder = new DirectoryInfo(Path.GetFullPath(folderPath.Replace('\\', Path.DirectorySeparatorChar)));
			Access = folder.Exists;
			// A missing folder gives an empty list with Access false; Access is the only way to
			// tell it from an empty folder.
			if (!Access)
			{
				return list;
			}
			foreach (DirectoryInfo d in folder.GetDirectories())
			{
				list.Add(new FileFolderInfo { Name = d.Name, FullName = d.FullName, IsFolder = true, LastWriteTime = d.LastWriteTime });
				FolderNum++;
			}
			foreach (FileInfo f in folder.GetFiles())
			{
				list.Add(new FileFolderInfo { Name = f.Name, FullName = f.FullName, Size = f.Length, LastWriteTime = f.LastWriteTime });
				FileNum++;
			}
			return list;
		}
	}
}
