/*
 * Base Repeater whose subclasses only supply rows through GetRows. Data arrives through Bind,
 * through a DataBind called by the page, or otherwise through the DataBind that OnPreRender
 * starts, so a control that nobody binds still renders its rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;

namespace WelvaVan.CMS.Controls
{
	/// <summary>
	/// 模板列表：数据绑定时（或页面未绑定时在呈现前）自行取得数据行，逐行套用 ItemTemplate。
	/// </summary>
	public abstract class TemplatedList : Repeater
	{
		/// <summary>
		/// Set when any data binding starts, so OnPreRender does not bind a second time.
		/// </summary>
		private bool bound;

		/// <summary>
		/// 本控件要显示的数据行
		/// </summary>
		protected abstract DataTable GetRows();

		/// <summary>
		/// 按当前属性重新取数据并绑定
		/// </summary>
		public void Bind()
		{
			DataSource = GetRows();
			DataBind();
		}

		protected override void OnDataBinding(EventArgs e)
		{
			// A DataSource set beforehand, for example by Bind, is used as given.
			if (DataSource == null)
			{
				// 数据行在 DataBinding 事件（绑定表达式给属性赋值）之后才读取
				DataSource = LazyRows();
			}
			bound = true;
			base.OnDataBinding(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (!bound)
			{
				DataBind();
			}
			base.OnPreRender(e);
		}

		private IEnumerable LazyRows()
		{
			foreach (DataRowView row in GetRows().DefaultView)
			{
				yield return row;
			}
		}

		protected static int ToInt(string value)
		{
			int n;
			// TryParse leaves 0 when parsing fails, so null, "" and "abc" all give 0.
			int.TryParse(value, out n);
			return n;
		}
	}
}
