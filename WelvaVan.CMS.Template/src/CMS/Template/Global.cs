/*
 * Expands a page template. Include tags are replaced with template files first, so placeholders
 * inside included files are filled too. Then the site name, title, keyword and URL placeholders
 * take their values from the first website record.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;
using FrameWork.Common;

namespace WelvaVan.CMS.Template
{
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public class Global
	{

		#region 对全局变量和包含进行解析
		public static string Analysis(string content)
		{
			
			content=GetInclude(content);			
			
			st_WebSite obj = new st_WebSite();
			DataSet ds = obj.GetList("");

			// With no website record, the site placeholders are left in the text.
			if(ds.Tables[0].Rows.Count>0)
			{
				DataRow dr=ds.Tables[0].Rows[0];
				content=content.Replace("{SPM.SiteName}",dr["site_name"].ToString());
				content=content.Replace("{SPM.SiteTitle}",dr["site_title"].ToString());
				content=content.Replace("{SPM.SiteKeyword}",dr["site_keyword"].ToString());
				content=content.Replace("{SPM.SiteUrl}",SysConfig.BasePath);
			}
			
			return content;		
		}

		#endregion

		#region 获得并替换模板中的包含内容
		private static string GetInclude(string content)
		{
			Regex includeRegex = new Regex(@"(\{SPM:include\s+(?<attributes>[^\]]*?)\}(?<text>[\s\S]*?)\{/SPM:include\})",RegexOptions.IgnoreCase | RegexOptions.Compiled);
			string sitedir =System.Configuration.ConfigurationSettings.AppSettings["sitedir"].ToString();
			// Included files are looked up under sites/<sitedir>/templates in the application's
			// physical folder; a missing sitedir setting makes ToString throw.
			string TemplatePath =HttpContext.Current.Request.PhysicalApplicationPath+ "/sites/"+sitedir+"/templates/";
			String attributes = "",originalTag="";
			string file_name=null;			
			string html="";
			string text="";

			foreach (Match match in includeRegex.Matches(content))
			{
				attributes = match.Groups["attributes"].ToString();
				text = match.Groups["text"].ToString();
				originalTag = match.Groups[0].Value;
				file_name= Loop.TagVal(attributes, "file");
				if (file_name==null)
				{
					// A tag without a file attribute gets an empty name, so the path passed on is
					// the templates folder alone.
					file_name="";
				}
				
				html=MyFile.ReadFile(TemplatePath+file_name);
				content=content.Replace(originalTag,html);
			}

			return content;

		}
		#endregion
	}
}
