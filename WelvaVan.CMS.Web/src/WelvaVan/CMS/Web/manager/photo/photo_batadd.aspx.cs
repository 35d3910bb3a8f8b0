/*
 * Handles the batch-upload button of the photo manager. It walks the posted files, counts those
 * that carry data and writes a browser alert reporting the count.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Model;
using System.Text;
using FrameWork.Common;
namespace WelvaVan.CMS.Web.manager.photo
{
    public partial class photo_batadd : System.Web.UI.Page
    {
       

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 开始上传图片按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnUpImages_Click(object sender, EventArgs e)
        {
            // Needs an eId request value and at least one posted file; otherwise the click writes
            // nothing back.
            if (Request["eId"] != null && Request.Files != null && Request.Files.Count > 0)
            {
                // Collects the 1-based positions of non-empty files, e.g. files 1 and 3 of 3
                // posted give 图片1,3.
                StringBuilder sb = new StringBuilder("图片");
                int uploadCount = 0;
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    // An empty file input posts with ContentLength 0 and is skipped, so
                    // uploadCount counts only slots that carry data.
                    if (Request.Files[i].ContentLength > 0)
                    {
                        sb.Append((i + 1).ToString() + (i == Request.Files.Count - 1 ? "" : ","));
                        uploadCount++;
                    }
                }

                Response.Write("<script>alert('你成功上传了" + uploadCount + "张图片!');</script>");
            }

        }

        /// <summary>
        /// Walks the given page's posted files and returns the text collected in strDirs; with no
        /// posted files that is an empty string.
        /// </summary>
        protected string uploadFile(System.Web.UI.Page page, string Type)
        {
            StringBuilder strDirs = new StringBuilder();
            if (page.Request.Files.Count > 0)
            {
                for (int i = 0; i < page.Request.Files.Count; i++)
                {
                    if (page.Request.Files[i].ContentLength > 0)
                    {

                    }
                }
            }
            return strDirs.ToString();
        }

    }
}
