/*
 * Shows the first vote from the vote table. Its options and counts are stored as parallel
 * "|"-separated strings. Page_Load runs on every request, postbacks included, so votes, votenums
 * and votetype are rebuilt before the click handler uses them. Vote type 0 renders a radio list
 * with the first option selected; other types render a checkbox list. On click, each chosen
 * option's count is incremented, the counts are joined back, and the row is updated at most once
 * per session per vote.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;

namespace evlatra
{
	/// <summary>
	///		vote 的摘要说明。
	/// </summary>
	public class vote : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Labtitle;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

		//判断投票类型变量
		private int votetype=0;
		private string[] votes;	//投票标题数组
		private string[] votenums; //投票数目数组
		private string voteid=""; //投票Id

		private string flag="0";
		protected System.Web.UI.WebControls.ImageButton ImageButton1;

		//实例化数据库访问组件
		private st_vote myvote=new st_vote();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			DataSet ds=myvote.GetList("");
			if(ds.Tables[0].Rows.Count==0)
			{
				// With no vote rows the control renders nothing, and votes stays null.
				return;
			}
			else
			{
				//显示投票标题
				Labtitle.Text=ds.Tables[0].Rows[0]["votetitle"].ToString();
				//获取投票信息的Id号
				voteid=ds.Tables[0].Rows[0]["voteid"].ToString();
				// The session key combines the prefix and the vote id; for example, id 3 gives
				// "voteflag3". When the key is absent the flag stays "0".
				flag=Convert.ToString(Session["voteflag"+voteid] ?? flag);
				string vote=ds.Tables[0].Rows[0]["vote"].ToString();
				string votenum=ds.Tables[0].Rows[0]["votenum"].ToString();
				// The two arrays are parallel: option j's count is at votenums[j].
				votes=vote.Split('|');
				votenums=votenum.Split('|');
				//实例化单选控件按钮组
				RadioButtonList radio=new RadioButtonList();
				CheckBoxList check=new CheckBoxList();

				// The type is read from the first row of a second GetList call.
				votetype=Convert.ToInt32(myvote.GetList("").Tables[0].Rows[0]["votetype"]);

				if(votetype==0)
				{
					//遍历投票标题数组
					for(int i=0;i<votes.Length;i++)
					{
						//将标题内容动态存入单选项
						radio.Items.Add(votes[i]);
					}
					//将单选按钮组ID定义为radio1
					radio.ID="radio1";
					//设置默认选择选项
					radio.Items[0].Selected=true;
					//利用PlaceHolder控件发布单选按钮组
					PlaceHolder1.Controls.Add(radio);
				}
				else
				{
					for(int i=0;i<votes.Length;i++)
					{
						check.Items.Add(votes[i]);
					}
					check.ID="check1";
					check.CssClass="font1";
					PlaceHolder1.Controls.Add(check);
				}
			}
			
		}

		protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string voteTotal="";
			if(votetype==0)
			{
				//循环投票数据的数组元素
				for(int j=0;j<votes.Length;j++)
				{
					//当用户的投票提交信息与数据组中的某个元素的相等
					if(Request.Form["Myvote1$radio1"]==votes[j])
					{
						//对数据数组中的元素进行自增变化
						votenums[j]=Convert.ToString(Convert.ToInt32(votenums[j])+1);
					}
					//将投票数据重新编写成字符横格式，中间按照“|”分割
					voteTotal+=votenums[j]+"|";
				}
			}
			else if(votetype==1)
			{
				for(int j=0;j<votes.Length;j++)
				{
					// Only checked boxes post a value, under the list name plus the item index;
					// for example, index 2 gives "myvote1$check1$2".
					if(Request.Form["myvote1$check1$"+j+""]!=null)
					{
						votenums[j]=Convert.ToString(Convert.ToInt32(votenums[j])+1);
					}
					// Every count is followed by "|"; for example, counts 3 and 5 with the second
					// box checked give "3|6|".
					voteTotal+=votenums[j]+"|";
				}
			}
			// The update runs only while the flag is "0". Setting both the field and the session
			// entry to "1" stops later clicks in the same session from counting. Update failures
			// are ignored.
			try
			{
				//判断防刷新筛选变量
				if(flag=="0")
				{
					//执行投票更新
					myvote.Update(voteid,voteTotal);
					Session["voteflag"+voteid]=flag="1";
					// After a counted vote, ImageButton2 gets a client click that calls the page's
					// openwin() script.
					ImageButton2.Attributes.Add("onclick","return openwin()");
				}
			}
			catch{}
		}
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
	}
}
