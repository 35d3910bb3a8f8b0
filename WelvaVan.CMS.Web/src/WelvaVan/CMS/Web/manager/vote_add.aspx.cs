/*
 * Adds a poll or renames one. The id and action come from the request, and a non-empty action on
 * first load makes BindData fill the boxes from the t_vote row with that id. btAdd_Click creates a
 * poll whose options are the content text split on '|', with a count string holding one zero per
 * option. btmodify_Click updates only the title of row id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.SqlServerTask;
namespace evlatra.manager
{
	public class vote_add : System.Web.UI.Page
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
		protected global::System.Web.UI.WebControls.TextBox txtTitle;
		protected global::System.Web.UI.WebControls.TextBox txtContent;
		protected global::System.Web.UI.WebControls.Button btAdd;
		protected global::System.Web.UI.WebControls.Button btmodify;
		protected global::System.Web.UI.WebControls.Label labMsg;

		string action="";//接受动作参数
		/// <summary>
		/// The data object and model are created fresh for each request.
		/// </summary>
		st_vote dal= new st_vote();
		t_vote model=new t_vote();
		int id=0;//接受ID值
		protected void Page_Load(object sender, EventArgs e)
		{
			if(Request["id"]!=null)
			{	
				id=Convert.ToInt32(Request["id"]);
			}
				
			if (Request["action"]!=null)
			{
				action= Request["action"].ToString();
			}
			if(!Page.IsPostBack)
			{
				// Only whether action is non-empty matters, not its value.
				if(action!=string.Empty)
				{
				    BindData();
				}
			}
		}
		/// <summary>
		/// 动态绑定数据
		/// </summary>
		private void BindData()
		{
            // The query is parameterized on id. A row must exist, or Rows[0] throws
            // IndexOutOfRangeException.
            DataSet ds = SqlHelper.ExecuteDataset(WelvaVan.CMS.Config.DBConfig.ConnString, CommandType.Text, "select * from t_vote where id=@id", new SqlParameter("@id", id));
            txtTitle.Text = ds.Tables[0].Rows[0]["votetitle"].ToString();
            txtContent.Text = ds.Tables[0].Rows[0]["vote"].ToString();
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
		//添加
		protected void btAdd_Click(object sender, EventArgs e)
		{

			try
			{
                string str = txtContent.Text.Trim();
                // "Yes|No|Maybe" gives three parts, so votenum becomes "0|0|0|" and then "0|0|0".
                // Empty content still splits into one part, giving "0", so the Substring below
                // never sees an empty string.
                string[] votenumlist= str.Split('|');
                string votenum = "";
                for (int i = 0; i < votenumlist.Length; i++)
                {
                    votenum += 0 + "|";
                }
                votenum = votenum.Substring(0, votenum.Length - 1);
				model.votetitle=txtTitle.Text;
				// The option text is stored unchanged; votenum lines up with it position by
				// position.
				model.vote=txtContent.Text;
                model.votenum = votenum;
				model.flag=1;
                model.votetype = 1;
				dal.Add(model);//增加数据;
                Response.Redirect("vote_list.aspx");
			}
			catch (Exception ex)
			{
				labMsg.Attributes["style"] = "color:red";
				labMsg.Text = ex.Message;
			}
		}
		//修改
		protected void btmodify_Click(object sender, EventArgs e)
		{		
			try
			{
				string connString=WelvaVan.CMS.Config.DBConfig.ConnString;
                // Only the title changes, with single quotes doubled inside the literal; options
                // and counts stay as they were.
                string strSql = @"update t_vote set votetitle='" + txtTitle.Text.Trim().Replace("'", "''") + "' where id=" + id + "";
                SqlHelper.ExecuteNonQuery(connString, CommandType.Text, strSql);
                Response.Redirect("vote_list.aspx");
			}
			catch (Exception ex)
			{
				labMsg.Attributes["style"] = "color:red";
				labMsg.Text = ex.Message;
			}
		}
	}
}
