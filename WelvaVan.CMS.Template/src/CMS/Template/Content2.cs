/*
 * Builds an HTML block for an article list: rows come from st_article.GetArticle and, when cols is
 * positive, are laid out as a table holding an optional lead picture beside a grid of shortened,
 * encoded title links. With no rows, or with cols zero or less, the result is an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using FrameWork.Common;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;

namespace WelvaVan.CMS.Template
{
	/// <summary>
	/// 数据表分类条目标签
	/// </summary>
	public class Content2
	{

		#region 数据表条目

        public static string GetArticle(int classid, int specialid, int istop, int flash, int commend, int head, string orders, string count, int cols, bool img)
		{
			st_article obj = new st_article();

			string imgUrl ="images/noimages.jpeg";
			StringBuilder fh = new StringBuilder();
			DataTable dtfh = obj.GetArticle(classid, specialid, istop, flash, commend, head, orders, count).Tables[0];
			
			if(dtfh.Rows.Count > 0)
			{	

				//文章图片换行：每列显示多少个
				if(cols > 0)
				{
					int x = 1;//需要循环的次数
					// x is the ceiling of rows over cols: 7 rows with cols 3 gives 7/3 = 2 plus 1,
					// so 3 table rows holding 3, 3 and 1 titles.
					if((dtfh.Rows.Count)%cols == 0)
					{
						x = dtfh.Rows.Count/cols;
					}
					else
						x = dtfh.Rows.Count/cols + 1;
				//共换x行
					//获取首张有图片的图片地址
					fh.Append(" <table cellspacing=0 cellpadding=0 width=100% border=0>");
					fh.Append("<tr>");
					// Only the first x rows are searched for a picture; if none of them has one,
					// the noimages default set above is kept.
					for(int xs = 0; xs < x; xs++)
					{
					
						if(dtfh.Rows[xs]["imgfile"].ToString()!="")
						{
							imgUrl =dtfh.Rows[xs]["imgfile"].ToString();
							break;
						}
					}
					//显示图片
					if(img==true)
					{
						fh.Append("<td align=left  valign=middle width=40%>");
						fh.Append("<table><tr><td width=10px></td><td>");
						fh.Append("<img src='"+SysConfig.BasePath+"/"+imgUrl+"' width=120 height=140>");
						fh.Append("</td></tr></table>");
						fh.Append("</td>");
					}
				
					//标题显示
					fh.Append("<td align=left valign=top>");
					fh.Append(" <table cellspacing=0 cellpadding=0 width=100% border=0>");

                    int hang = 0;//行数
					for(int j=0; j < x; j++)
					{
						fh.Append("<tr class=CicroU40X27_7500_1960_wwj_25_news_listrow1>");
						// hang counts across all rows, so cells past the last data row are skipped
						// and the final row may hold fewer than cols titles.
						for(int i = 1; i <= cols; i++)
						{
							if(hang < dtfh.Rows.Count)
							{
							    fh.Append("<td valign=top width=1><img src="+SysConfig.BasePath+"/themes/cj/images/3.jpg border=0>&nbsp;</td>");
								fh.Append("<td valign=top>");
								fh.Append("<a class=listrow1 title=\""+HttpUtility.HtmlAttributeEncode(dtfh.Rows[hang]["title"].ToString())+"\" href=showarticle.aspx?id="+dtfh.Rows[hang]["id"].ToString()+" target=_blank>");
								fh.Append("<span id=CicroHV0460_5571_7733_wwj_25__dTitle_87044>"+HttpUtility.HtmlEncode(Tools.ShowWord(dtfh.Rows[hang]["title"].ToString(), 15))+"</span></a>");
								fh.Append("</td>");
							}
							hang = hang + 1;
						}
						fh.Append("</tr>");
					}
					fh.Append("</table>");
					fh.Append("</td>");
					fh.Append("</tr>");
					fh.Append("</table>");//结束
				}
			}
			return fh.ToString();
		}
       
		#endregion

	}
}
