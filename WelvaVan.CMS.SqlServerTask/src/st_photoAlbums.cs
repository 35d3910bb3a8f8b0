/*
 * Manages photo records and a watermarking routine. Add, Update, Delete and GetModel work on the
 * t_photoAlbums table, and GetList(string) also reads it. ShowInfo, GetList(int,int,string),
 * UpdateViewNum, UpdateFileName and GetPhotoCount work on blog_photo instead, and GetCatagory
 * reads blog_catagory. Every database call goes through SqlHelper with the connection string from
 * the SQLConnString setting. The methods that catch SqlException rethrow it as a plain Exception
 * carrying only its message. makewaterimage works on image files only, and it reports failure by
 * returning false instead of throwing.
 */
using System;
using System.Text;
using WelvaVan.CMS.IDbTask;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.SqlServerTask
{
	public class st_photoAlbums
	{
		public st_photoAlbums()
		{}

        /// <summary>
        /// Read from the SQLConnString application setting and shared by every query here.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

		/// <summary>
		/// 增加图片数据
		/// </summary>
        public int Add(mt_photoAlbums model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_photoAlbums(");
            strSql.Append("Title,Content,Author,UserID,PostDate,ClassID,IpAddress,IsHide,IsComment,catagoryid,TotalViews,IsTop,FileName,CommentHits,type,fname,TagID,TagName,classname,isbest,ischeck,filepath,fileext,filesize,photo_width,photo_height,catagoryname,flash,commend,keyword,specialid,imgfile,simgfile");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@Title,");
            strSql.Append("@Content,");
            strSql.Append("@Author,");
            strSql.Append("" + model.UserID + ",");
            strSql.Append("'" + model.PostDate + "',");
            strSql.Append("" + model.ClassID + ",");
            strSql.Append("@IpAddress,");
            strSql.Append("" + model.IsHide + ",");
            strSql.Append("" + model.IsComment + ",");
            strSql.Append("" + model.catagoryid + ",");
            strSql.Append("" + model.TotalViews + ",");
            strSql.Append("'" + model.IsTop + "',");
            strSql.Append("@FileName,");
            strSql.Append("" + model.CommentHits + ",");
            strSql.Append("" + model.type + ",");
            strSql.Append("@fname,");
            strSql.Append("@TagID,");
            strSql.Append("@TagName,");
            strSql.Append("@classname,");
            strSql.Append("" + model.isbest + ",");
            strSql.Append("" + model.IsCheck + ",");
            strSql.Append("@filepath,");
            strSql.Append("@fileext,");
            strSql.Append("'" + model.filesize + "',");
            strSql.Append("@photo_width,");
            strSql.Append("@photo_height,");
            strSql.Append("@catagoryname,");
            strSql.Append("" + model.Flash + ",");
            strSql.Append("" + model.Commend + ",");
            strSql.Append("@KeyWord,");
            strSql.Append("" + model.SpecialID + ",");
            strSql.Append("@ImgFile,");
            strSql.Append("@sImgFile");   
            strSql.Append(")");
            SqlParameter[] parms = {
                new SqlParameter("@Title", model.Title ?? ""),
                new SqlParameter("@Content", model.Content ?? ""),
                new SqlParameter("@Author", model.Author ?? ""),
                new SqlParameter("@IpAddress", model.IpAddress ?? ""),
                new SqlParameter("@FileName", model.FileName ?? ""),
                new SqlParameter("@fname", model.fname ?? ""),
                new SqlParameter("@TagID", model.TagID ?? ""),
                new SqlParameter("@TagName", model.TagName ?? ""),
                new SqlParameter("@classname", model.classname ?? ""),
                new SqlParameter("@filepath", model.filepath ?? ""),
                new SqlParameter("@fileext", model.fileext ?? ""),
                new SqlParameter("@photo_width", model.photo_width ?? ""),
                new SqlParameter("@photo_height", model.photo_height ?? ""),
                new SqlParameter("@catagoryname", model.catagoryname ?? ""),
                new SqlParameter("@KeyWord", model.KeyWord ?? ""),
                new SqlParameter("@ImgFile", model.ImgFile ?? ""),
                new SqlParameter("@sImgFile", model.sImgFile ?? "")
            };
            int PhotoID = 0;
            try
            {
                // Appending select @@identity makes the same batch return the identity of the
                // inserted row, which becomes the return value. A SqlException is rethrown as a
                // plain Exception carrying only its message, so the caller sees neither the
                // original type nor its error number.
                PhotoID = Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString() + " select  @@identity", parms));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(e.Message);
            }
            return PhotoID;
        }

        /// <summary>
        /// 修改数据库修改图片信息
        /// </summary>
        public void Update(mt_photoAlbums model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update t_photoAlbums set ");
            strSql.Append("Title=@Title,");
            strSql.Append("Content=@Content,");
            strSql.Append("Author=@Author,");
            strSql.Append("UserID=" + model.UserID + ",");
            strSql.Append("PostDate='" + model.PostDate + "',");
            strSql.Append("ClassID=" + model.ClassID + ",");
            strSql.Append("IpAddress=@IpAddress,");
            strSql.Append("IsHide=" + model.IsHide + ",");
            strSql.Append("IsComment=" + model.IsComment + ",");
            strSql.Append("catagoryid=" + model.catagoryid + ",");
            strSql.Append("TotalViews=" + model.TotalViews + ",");
            strSql.Append("IsTop='" + model.IsTop + "',");
            strSql.Append("FileName=@FileName,");
            strSql.Append("CommentHits=" + model.CommentHits + ",");
            strSql.Append("type=" + model.type + ",");
            strSql.Append("fname=@fname,");
            strSql.Append("TagID=@TagID,");
            strSql.Append("TagName=@TagName,");
            strSql.Append("classname=@classname,");
            strSql.Append("isbest=" + model.isbest + ",");
            strSql.Append("ischeck=" + model.IsCheck + ",");
            strSql.Append("filepath=@filepath,");
            strSql.Append("fileext=@fileext,");
            strSql.Append("filesize='" + model.filesize + "',");
            strSql.Append("photo_width=@photo_width,");
            strSql.Append("photo_height=@photo_height,");
            strSql.Append("catagoryname=@catagoryname,");
            strSql.Append("Flash='" + model.Flash + "',");
            strSql.Append("Commend='" + model.Commend + "'");
            strSql.Append(" where id=" + model.ID + "");
            SqlParameter[] parms = {
                new SqlParameter("@Title", model.Title ?? ""),
                new SqlParameter("@Content", model.Content ?? ""),
                new SqlParameter("@Author", model.Author ?? ""),
                new SqlParameter("@IpAddress", model.IpAddress ?? ""),
                new SqlParameter("@FileName", model.FileName ?? ""),
                new SqlParameter("@fname", model.fname ?? ""),
                new SqlParameter("@TagID", model.TagID ?? ""),
                new SqlParameter("@TagName", model.TagName ?? ""),
                new SqlParameter("@classname", model.classname ?? ""),
                new SqlParameter("@filepath", model.filepath ?? ""),
                new SqlParameter("@fileext", model.fileext ?? ""),
                new SqlParameter("@photo_width", model.photo_width ?? ""),
                new SqlParameter("@photo_height", model.photo_height ?? ""),
                new SqlParameter("@catagoryname", model.catagoryname ?? "")
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parms);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(e.Message);
            }
        }

		/// <summary>
		/// 根据图片ID，删除图片数据
		/// </summary>
		/// <param name="ID"></param>
		public void Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete t_photoalbums ");
			// Removes the t_photoAlbums row with this ID; if no row matches, nothing is deleted
			// and no exception is raised.
			strSql.Append(" where id="+ID);
			try
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
			}
			catch(System.Data.SqlClient.SqlException e)
			{
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// 根据图片ID，得到一个图片对象实体
		/// </summary>
		/// <param name="PostID"></param>
		/// <returns></returns>
        public WelvaVan.CMS.Model.mt_photoAlbums GetModel(int PostID)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select * from t_photoAlbums ");
			strSql.Append(" where id="+PostID);
            WelvaVan.CMS.Model.mt_photoAlbums model = new WelvaVan.CMS.Model.mt_photoAlbums();
			DataSet ds=SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
			// ID comes from the argument, and the other fields come from the first matching row;
			// when no row matches, null is returned instead of the model.
			model.ID=PostID;
			if(ds.Tables[0].Rows.Count>0)
			{
				model.Title=ds.Tables[0].Rows[0]["Title"].ToString();
				model.Content=ds.Tables[0].Rows[0]["Content"].ToString();
				model.Author=ds.Tables[0].Rows[0]["Author"].ToString();
				// Integer and date columns guarded like this one are parsed only when their text
				// is non-empty, so a NULL column leaves the model's default value.
				if(ds.Tables[0].Rows[0]["UserID"].ToString()!="")
				{
					model.UserID=int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["PostDate"].ToString()!="")
				{
					model.PostDate=DateTime.Parse(ds.Tables[0].Rows[0]["PostDate"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ClassID"].ToString()!="")
				{
					model.ClassID=int.Parse(ds.Tables[0].Rows[0]["ClassID"].ToString());
				}
				model.IpAddress=ds.Tables[0].Rows[0]["IpAddress"].ToString();
				if(ds.Tables[0].Rows[0]["IsHide"].ToString()!="")
				{
					model.IsHide=int.Parse(ds.Tables[0].Rows[0]["IsHide"].ToString());
				}
				if(ds.Tables[0].Rows[0]["IsComment"].ToString()!="")
				{
					model.IsComment=int.Parse(ds.Tables[0].Rows[0]["IsComment"].ToString());
				}
				if(ds.Tables[0].Rows[0]["catagoryid"].ToString()!="")
				{
					model.catagoryid=int.Parse(ds.Tables[0].Rows[0]["catagoryid"].ToString());
				}
				if(ds.Tables[0].Rows[0]["TotalViews"].ToString()!="")
				{
					model.TotalViews=int.Parse(ds.Tables[0].Rows[0]["TotalViews"].ToString());
				}
				// IsTop, filesize, Flash and Commend are converted without that guard, so the row
				// must hold numeric text in these columns for the load to succeed.
				model.IsTop=Convert.ToInt32(ds.Tables[0].Rows[0]["IsTop"].ToString());
				model.FileName=ds.Tables[0].Rows[0]["FileName"].ToString();
				if(ds.Tables[0].Rows[0]["CommentHits"].ToString()!="")
				{
					model.CommentHits=int.Parse(ds.Tables[0].Rows[0]["CommentHits"].ToString());
				}
				if(ds.Tables[0].Rows[0]["type"].ToString()!="")
				{
					model.type=int.Parse(ds.Tables[0].Rows[0]["type"].ToString());
				}
                model.fname = ds.Tables[0].Rows[0]["fname"].ToString();
                model.TagID = ds.Tables[0].Rows[0]["TagID"].ToString();
                model.TagName = ds.Tables[0].Rows[0]["TagName"].ToString();
                model.classname = ds.Tables[0].Rows[0]["classname"].ToString();
				if(ds.Tables[0].Rows[0]["isbest"].ToString()!="")
				{
					model.isbest=int.Parse(ds.Tables[0].Rows[0]["isbest"].ToString());
				}
                if (ds.Tables[0].Rows[0]["ischeck"].ToString() != "")
				{
                    model.IsCheck = int.Parse(ds.Tables[0].Rows[0]["ischeck"].ToString());
				}
                model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                model.fileext = ds.Tables[0].Rows[0]["fileext"].ToString();
                model.filesize =Convert.ToInt32( ds.Tables[0].Rows[0]["filesize"].ToString());
                model.photo_width= ds.Tables[0].Rows[0]["photo_width"].ToString();
                model.photo_height = ds.Tables[0].Rows[0]["photo_height"].ToString();
                model.catagoryname = ds.Tables[0].Rows[0]["catagoryname"].ToString();
                model.Flash = Convert.ToInt32(ds.Tables[0].Rows[0]["Flash"].ToString());
                model.Commend = Convert.ToInt32(ds.Tables[0].Rows[0]["Commend"].ToString());
				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 根据查询条件得到相册列表
		/// </summary>
		/// <param name="strWhere"></param>
		/// <returns></returns>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from t_photoalbums ");
			// strWhere is appended as raw SQL after where, and a blank value lists every row; the
			// rows are ordered by id ascending.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by id  ");
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet ShowInfo(int n,int classid,int catagoryid,int date,int orders)
		{
			// Queries blog_photo rather than t_photoAlbums. An n of 0 means no top limit, and a
			// classid or catagoryid of 0 skips that filter. The fixed where 1=1 lets every
			// optional filter begin with and.
			StringBuilder strSql=new StringBuilder();
			if (n == 0)
				strSql.Append("select * from blog_photo where 1=1 ");
			else
				strSql.Append("select top "+n+" * from blog_photo where 1=1  ");
			if(classid!=0)
			{
				strSql.Append(" and  classid=" +classid);
			}
			if(catagoryid!=0)
			{
				strSql.Append(" and  catagoryid=" +catagoryid);
			}
			// date picks a window on postdate. 1 is today, after midnight up to 23:59:59
			// inclusive; 2 is the last 7 days, 3 the last month and 4 the last year. 0 or any
			// other value adds no date filter. For example, n=10, classid=3, date=2 gives select
			// top 10 * from blog_photo where 1=1 and classid=3 and postdate > today minus 7 days.
			string begintime,endtime;
			begintime = DateTime.Today.ToString("yyyy-MM-dd")+" 00:00:00";
			endtime = DateTime.Today.ToString("yyyy-MM-dd")+" 23:59:59";
			if(date==1)
			{
				strSql.Append(" and postdate >'"+begintime+"' and postdate<='"+endtime+"'");
			}
			else if(date==2)
			{
				// The cutoff DateTime becomes text through its default ToString, so the date
				// string follows the current culture's format.
				strSql.Append(" and postdate >'"+DateTime.Today.AddDays(-7)+"'");
			}
			else if(date==3)
			{
				strSql.Append(" and postdate >'"+DateTime.Today.AddMonths(-1)+"'");
			}
			else if(date==4)
			{
				strSql.Append(" and postdate >'"+DateTime.Today.AddYears(-1)+"'");
			}
			else if(date==0)
			{
				strSql.Append("");
			}
			// An orders value of 1 sorts newest postdate first and 2 sorts most viewed first; any
			// other value adds no order by clause.
			if(orders==1)
			{
				strSql.Append(" order by postdate desc");
			}
			else if(orders==2)
			{
				strSql.Append(" order by totalviews desc");
			}
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(int intOrder,int ListCount, string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// A ListCount of 0 returns every matching row; any other value returns at most
			// ListCount rows.
			if(ListCount!=0)
			{
				strSql.Append("select top "+ListCount.ToString()+" * from blog_photo ");
			}
			else
			{
				strSql.Append("select * from blog_photo ");
			}
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// An intOrder of 1 orders by totalviews descending; 0 and every other value order by
			// postid descending.
			switch(intOrder)
			{
				case 0:
					strSql.Append(" order by postid desc  ");
					break;
				case 1:
					strSql.Append(" order by totalviews desc  ");
					break;
				default:
					strSql.Append(" order by postid desc");
					break;
			}

			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}


		/// <summary>
		/// 修改图片的浏览量
		/// </summary>
		/// <returns></returns>
		public void UpdateViewNum(int postid)
		{
			StringBuilder strSql=new StringBuilder();
			// Adds one to totalviews in a single statement, so the database does the increment
			// instead of this code reading and writing back the value.
			strSql.Append("update blog_photo set totalviews=totalviews+1");
			strSql.Append(" where postid="+postid);
			try
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
			}
			catch(System.Data.SqlClient.SqlException e)
			{
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// 修改图片的文件名
		/// </summary>
		public void UpdateFileName(int PostID,string filename)
		{
			StringBuilder strSql=new StringBuilder();
			// Changes only filename, and only on the blog_photo row whose PostID matches.
			strSql.Append("update blog_photo set filename=@filename ");
			strSql.Append(" where PostID="+PostID);
			try
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),new SqlParameter("@filename", filename ?? ""));
			}
			catch(System.Data.SqlClient.SqlException e)
			{
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// 获取用户的相册分类列表
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
		public DataSet GetCatagory(string username)
		{
			StringBuilder strSql=new StringBuilder();
			// Lists the user's categories whose catagorytype is '2', with the num column returned
			// as sl, in catagoryid order.
			strSql.Append("select a.catagoryid,a.catagoryname,num as sl from blog_catagory a where username=@username  and catagorytype='2' order by a.catagoryid");
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString(),new SqlParameter("@username", username ?? ""));
		}

		/// <summary>
		/// 添加水印
		/// </summary>
		/// <param name="sourcefile"></param>
		/// <param name="watermarkfile"></param>
		/// <param name="savefile"></param>
		/// <returns></returns>
		public   bool   makewaterimage(string   sourcefile,   string   watermarkfile,string   savefile) 
		{ 
			// Stamps the source image with a text label and a lightened copy of the watermark
			// image, writes the result to savefile, and then moves it back over sourcefile.
			// Returns true on success. Returns false when any step throws, including the file
			// moves that run after the image is saved.
			bool   blresult; 
			try   
			{ 
				System.Drawing.Bitmap   image   =   new   System.Drawing.Bitmap(sourcefile);
				int   width   =   image.Width;   
				int   height   =   image.Height; 
				// The Graphics draws onto the loaded bitmap itself, so the label and the watermark
				// are painted into the source image in memory.
				Graphics   graph   =   Graphics.FromImage(image);
				graph.DrawImage(image,0,0,image.Width,image.Height); 
				// The font size is one eighth of the image width; for example, a 640-pixel-wide
				// image gives a size of 80.
				Font   font   =   new   System.Drawing.Font("示例站点",image.Width/8,FontStyle.Bold);
				Brush   brush   =   new   SolidBrush(Color.WhiteSmoke);
				int x=0;
				// The label starts 250 pixels left of centre when half the width is over 250; for
				// example, width 800 gives x = 400 - 250 = 150. Narrower images start it at the
				// left edge, and it is always drawn at half the height.
				x=image.Width/2;
				if(x>250)
				{
					graph.DrawString("示例站点",font,brush,image.Width/2-250,image.Height/2);
				}
				else
				{
					graph.DrawString("示例站点",font,brush,0,image.Height/2);
				}
				System.Drawing.Bitmap   watermarkimage   =   new   System.Drawing.Bitmap(watermarkfile); 
				int   wmwidth   =   watermarkimage.Width; 
				int   wmheight   =   watermarkimage.Height; 
				int   drawwidth; 
				int   drawheight;
				int   drawx; 
				int   drawy;
				// When the source is wider than the watermark, the watermark is placed at full
				// size in the bottom-right corner; an 800x600 source with a 200x100 watermark
				// gives drawx 600 and drawy 500. Otherwise the draw area starts at the top-left
				// and uses the source's own width and height.
				if(width>wmwidth)  
				{    
					drawx=width-wmwidth;    
					drawy=height-wmheight;    
					drawwidth=wmwidth;    
					drawheight=wmheight;  
				}  
				else
				{
					drawx=0;   
					drawy=0;     
					drawwidth=width;   
					drawheight=height;
				}

				// The loops start at 1, so row 0 and column 0 of the watermark are never adjusted,
				// and the draw below also begins at pixel 1.
				for(int i   =   1;   i   <   drawwidth;   i++)   
				{ 
					for(int   j   =   1;   j   <   drawheight;   j++)   
					{ 
						int   pixelsalpha   =   watermarkimage.GetPixel(i,   j).A; 
						int   pixelsred   =   watermarkimage.GetPixel(i,   j).R; 
						int   pixelsgreen   =   watermarkimage.GetPixel(i,   j).G; 
						int   pixelsblue   =   watermarkimage.GetPixel(i,   j).B; 
						// Every processed pixel gets alpha 25, about 10 percent of 255. Each
						// colour channel is raised by 25 only when the sum stays below 255, so red
						// 100 becomes 125 while red 240 stays 240.
						pixelsalpha   =   25; 
						if(pixelsred +   25   <   255)   
							pixelsred   +=   25; 
						if(pixelsgreen +   25   <   255)   
							pixelsgreen   +=   25; 
						if(pixelsblue+   25   <   255)   
							pixelsblue   +=   25; 
						watermarkimage.SetPixel(i, j, Color.FromArgb(pixelsalpha, pixelsred, pixelsgreen, pixelsblue));
					} 
				} 
				// Copies the watermark region that starts at (1,1) and measures drawwidth-1 by
				// drawheight-1 into the target area, shifted one pixel right and down.
				graph.DrawImage(watermarkimage, new Rectangle(drawx + 1, drawy + 1, drawwidth - 1, drawheight - 1), 1, 1, drawwidth - 1, drawheight - 1, GraphicsUnit.Pixel);
				graph.Save(); 
				// The result goes to savefile first because a Bitmap built from a path keeps that
				// file open until it is disposed. The source file is replaced only after the
				// Dispose calls.
				image.Save(savefile); 
				image.Dispose();
				graph.Dispose();


				// The source is deleted and replaced by a copy of savefile, with overwrite
				// allowed, and then savefile is removed. On success, only sourcefile holds the
				// watermarked image.
				if(File.Exists(sourcefile))
				{
					File.Delete(sourcefile);
				}
				File.Copy(savefile,sourcefile,true);
				File.Delete(savefile); 


				blresult   =   true; 
			}   
			catch   
			{ 
				blresult   =   false; 
			} 

			return   blresult; 
		} 
		/// <summary>
		/// 获取用户相片总数
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
		public   string   GetPhotoCount(string username)
		{
			StringBuilder strSql=new StringBuilder();
		
			strSql.Append("select count(*)  from blog_photo where author=@username"); 
			// count(*) always yields one number, returned as its decimal text; for example, twelve
			// photos by that author give "12".
			string phCount=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql.ToString(),new SqlParameter("@username", username ?? "")).ToString(); 
			if(phCount == string.Empty)
			{
				return ("");
			}
			else
			{
				return(phCount);
			}
		}
	}
}
