/*
 * Fills ASP.NET list controls from a DataTable. The four-argument overload clears the items and
 * data-binds the table. The six-argument overload then puts a fixed leading item at index 0, and
 * SetCtrl does that and then selects an item by value. Each method calls the one before it, so the
 * bound rows always follow the leading item.
 */
using System.Data;
using System.Web.UI.WebControls;

namespace FrameWork.Common
{
    /// <summary>
    /// 列表控件绑定
    /// </summary>
    public class Controls
    {
        /// <summary>
        /// 绑定数据表，并在最前面插入一项 (firstText, firstValue)
        /// </summary>
        public static void BindCtrl(string firstValue, string firstText, string valueField, string textField, DataTable dt, ListControl ctrl)
        {
            BindCtrl(valueField, textField, dt, ctrl);
            // Inserted after DataBind because binding replaces the item list; an item inserted
            // before binding would be lost.
            ctrl.Items.Insert(0, new ListItem(firstText, firstValue));
        }

        /// <summary>
        /// 绑定数据表（原有项被替换）
        /// </summary>
        public static void BindCtrl(string valueField, string textField, DataTable dt, ListControl ctrl)
        {
            ctrl.Items.Clear();
            ctrl.DataSource = dt;
            ctrl.DataValueField = valueField;
            ctrl.DataTextField = textField;
            ctrl.DataBind();
        }

        /// <summary>
        /// 绑定后选中 selectedValue
        /// </summary>
        public static void SetCtrl(string selectedValue, string firstValue, string firstText, string valueField, string textField, DataTable dt, DropDownList ctrl)
        {
            BindCtrl(firstValue, firstText, valueField, textField, dt, ctrl);
            ListItem item = ctrl.Items.FindByValue(selectedValue);
            // When no item has selectedValue, the selection left by binding stays as it was.
            if (item != null)
            {
                // Cleared first because a DropDownList with two selected items throws when it
                // renders.
                ctrl.ClearSelection();
                item.Selected = true;
            }
        }
    }
}
