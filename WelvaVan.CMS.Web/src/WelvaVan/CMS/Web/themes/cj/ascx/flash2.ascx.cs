/*
 * Builds three "|"-separated strings of titles, album links and image paths for a flash slideshow
 * from photo albums with flash=1, optionally limited to one classid. Width and height come from
 * the control's properties. Each row is prepended, so the strings list rows in reverse order. At
 * most five rows are used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Web.themes.cj.ascx
{
	/// <summary>
	///		flash2 的摘要说明。
	/// </summary>
	public class flash2 : System.Web.UI.UserControl
	{
		/// <summary>
		/// These properties are set from the control's markup attributes before Page_Load copies
		/// them into the focus sizes.
		/// </summary>
		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				this.width=value;
			}
		}

		public int Height
		{
			get
			{
				return height;
			}
			set
			{
				this.height=value;
			}
		}

		public string ClassId
		{
			get
			{
				return classid;
			}
			set
			{
				this.classid=value;
			}
		}

		public string texts="";
		public string links="";
		public string pics="";
		public string basepath="";
		public int width=0;
		public int height=0;
		public string classid="0";
		public int interval_time=5;
		public int focus_width=0;
		public int focus_height=0;
		public int text_height=20;
		public string text_align="center";
		public int swf_height=0;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			focus_width=width;
			focus_height=height;
			// The flash area's height adds the text strip to the image height; for example, 200 +
			// 20 gives 220.
			swf_height=focus_height+text_height;
			basepath=WelvaVan.CMS.Config.SysConfig.BasePath;
			st_photoAlbums bll=new st_photoAlbums();
			string strWhere="flash=1 ";
			// A classid of "0" means no class filter. Any other value is appended directly to the
			// where clause.
			if(classid!="0")
			{
				strWhere=strWhere + " and classid= "+classid;
			}
		    DataSet ds=bll.GetList(strWhere);
					
			if(ds.Tables[0].Rows.Count>0)
			{
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					// Prepending means rows A, B, C build "C|B|A|".
					texts=ds.Tables[0].Rows[i]["title"].ToString()+"|"+texts;
					links="photolist.aspx?albumsid="+ds.Tables[0].Rows[i]["id"].ToString()+"|"+links;
					pics=ds.Tables[0].Rows[i]["filepath"].ToString()+"/"+ds.Tables[0].Rows[i]["fname"].ToString()+"|"+pics;
					// The break comes after row index 4, so at most five rows are added.
					if(i>=4)
					{
						break;
					}
				}
				// This strips the trailing "|" and runs only when rows exist, so the strings are
				// never empty at this point.
				texts=texts.Substring(0,texts.Length-1);
				links=links.Substring(0,links.Length-1);
				pics=pics.Substring(0,pics.Length-1);
				
			}
		}
	}
}
