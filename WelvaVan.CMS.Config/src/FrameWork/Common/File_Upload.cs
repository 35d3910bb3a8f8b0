/*
 * Checks one posted file from a named file input, saves it under the site root and then tries to
 * make a 140x120 thumbnail next to it. Callers set the directory, allowed extensions, size limit
 * in KB and naming mode through properties, then call Upload. Upload always writes a message to
 * UploadResult, and it sets UploadName, UploadPath and UploadThumbName only after a successful
 * save. The checks run in a fixed order (presence, extension, size), and the first one that fails
 * returns without saving. The folder is created through MyFile.CreateDirectory and the thumbnail
 * is drawn by Image.MakeThumbnail.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace FrameWork.Common
{
    /// <summary>
    /// 上传 &lt;input type="file" name="..."&gt; 提交的文件到网站根目录下的 UploadDir
    /// </summary>
    public class File_Upload
    {
        private string _uploadDir = "files/";
        private string _uploadFileExt = "gif|jpg|jpeg";
        /// <summary>
        /// The limit is in kilobytes and is compared with the byte length as _uploadFileSize *
        /// 1024, so the default allows up to 1048576 bytes.
        /// </summary>
        private int _uploadFileSize = 1024;
        private bool _isUseRandFileName = true;
        private string _uploadName = "";
        private string _uploadResult = "";
        private string _uploadPath = "";
        private string _uploadThumbName = "";
        /// <summary>
        /// One instance is shared by all uploaders, so Upload locks it; Random is not thread-safe.
        /// </summary>
        private static readonly Random rand = new Random();

        /// <summary>
        /// 上传目录，相对网站根目录，如 "files/2011/8/"
        /// </summary>
        public string UploadDir
        {
            get { return _uploadDir; }
            set { _uploadDir = value; }
        }

        /// <summary>
        /// 允许的扩展名，用 | 分隔，如 "gif|jpg|jpeg"
        /// </summary>
        public string UploadFileExt
        {
            set { _uploadFileExt = value; }
        }

        /// <summary>
        /// 允许的最大文件大小（KB）
        /// </summary>
        public int UploadFileSize
        {
            set { _uploadFileSize = value; }
        }

        /// <summary>
        /// 是否使用随机文件名
        /// </summary>
        public bool IsUseRandFileName
        {
            set { _isUseRandFileName = value; }
        }

        /// <summary>
        /// 保存后的文件名
        /// </summary>
        public string UploadName
        {
            get { return _uploadName; }
        }

        /// <summary>
        /// 上传结果提示
        /// </summary>
        public string UploadResult
        {
            get { return _uploadResult; }
        }

        /// <summary>
        /// 上传后文件的地址（相对网站根目录）：UploadDir + UploadName
        /// </summary>
        public string UploadPath
        {
            get { return _uploadPath; }
        }

        /// <summary>
        /// 缩略图文件名："s_" + UploadName
        /// </summary>
        public string UploadThumbName
        {
            get { return _uploadThumbName; }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="inputName">input 标签的 name</param>
        public void Upload(Page page, string inputName)
        {
            HttpPostedFile file = page.Request.Files[inputName];
            if (file == null || file.ContentLength == 0 || file.FileName == "")
            {
                _uploadResult = "请选择要上传的文件！";
                return;
            }
            // Both the extension and the allowed list are lowercased, so "Photo.JPG" gives "jpg"
            // and matches "gif|jpg|jpeg".
            string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLower();
            if (Array.IndexOf(_uploadFileExt.ToLower().Split('|'), ext) < 0)
            {
                _uploadResult = "只允许上传 " + _uploadFileExt + " 格式的文件！";
                return;
            }
            // Example with the default 1024 KB: a file of 1048576 bytes passes and one of 1048577
            // bytes is rejected.
            if (file.ContentLength > _uploadFileSize * 1024)
            {
                _uploadResult = "文件大小不能超过 " + _uploadFileSize + "K！";
                return;
            }
            // Path.GetFileName drops any client-side folder part. Without random naming, SaveAs
            // overwrites an existing file of the same name.
            string name = Path.GetFileName(file.FileName);
            if (_isUseRandFileName)
            {
                lock (rand)
                {
                    // The name is a 17-digit timestamp down to milliseconds, then a number from
                    // 1000 to 9999, then the lowercased extension. That gives 21 digits plus, for
                    // example, ".jpg", so two uploads in the same millisecond differ only by the
                    // random part.
                    name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + rand.Next(1000, 10000) + "." + ext;
                }
            }
            // UploadDir is joined to the physical site root by plain string concatenation, so it
            // is taken relative to the root.
            string dir = page.Server.MapPath("~/") + _uploadDir;
            MyFile.CreateDirectory(dir);
            file.SaveAs(Path.Combine(dir, name));

            // These are reached only after SaveAs succeeds; an early return leaves the values from
            // any earlier call on the same instance.
            _uploadName = name;
            _uploadPath = _uploadDir + name;
            _uploadThumbName = "s_" + name;
            // A file that GDI+ cannot load as an image throws here. The exception is swallowed, so
            // the upload still reports success, and UploadThumbName is set even though no
            // thumbnail file exists.
            try
            {
                Image.MakeThumbnail(Path.Combine(dir, name), Path.Combine(dir, _uploadThumbName), 140, 120, "HW");
            }
            catch (Exception)
            {
                //不是图片（如 swf）则不生成缩略图
            }
            _uploadResult = "上传成功！";
        }
    }
}
