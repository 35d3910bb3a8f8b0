/*
 * Thin wrappers over System.IO for UTF-8 text files and directories, used elsewhere for file
 * content and upload folders. A missing file is treated as empty content on read and as nothing to
 * do on delete, rather than as an error. Writes report failure through a bool instead of throwing
 * for IO and access errors.
 */
using System.IO;
using System.Text;

namespace FrameWork.Common
{
    /// <summary>
    /// 文件与目录操作（UTF-8）
    /// </summary>
    public class MyFile
    {
        /// <summary>
        /// 读取整个文件，文件不存在时返回空串
        /// </summary>
        public static string ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                // An empty file and a missing file both give "", so callers cannot tell them
                // apart.
                return "";
            }
            // A leading byte order mark in the file is not included in the returned text.
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// 写入（覆盖）文件，成功返回 true
        /// </summary>
        public static bool WriteFile(string path, string content)
        {
            // Only IO and access-denied errors become false; other exceptions, such as
            // ArgumentException for an invalid path, still propagate.
            try
            {
                // UTF8Encoding(false) writes no byte order mark, and the whole file is replaced.
                File.WriteAllText(path, content, new UTF8Encoding(false));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// 目录不存在则创建（含上级目录）
        /// </summary>
        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                // Creates every missing parent folder along the path as well.
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// 目录是否存在
        /// </summary>
        public static bool PathExist(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// 删除文件，文件不存在时不做任何事
        /// </summary>
        public static void FileDelete(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
