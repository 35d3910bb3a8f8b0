/*
 * Stores and reads a tree of content categories in the SQL Server table t_Class through SqlHelper,
 * using one connection string read from the SQLConnString app setting. Insert uses the private
 * helpers in the first region to work out a new row's ClassID, RootID, Depth, ParentPath, OrderID
 * and sibling links from existing rows. After the insert it updates the parent and the previous
 * sibling. DelClass undoes those links and removes the row together with its descendants, while
 * Delete removes a single row. The read methods return DataSets, DataTables or an mt_class model,
 * and BindClassToDropList rebuilds a channel's rows as an indented, depth-first list.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Configuration;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using WelvaVan.CMS.IDbTask;

namespace WelvaVan.CMS.SqlServerTask
{
  /// <summary>
  /// Each row keeps its tree position in several columns that must stay in step. ParentID points at
  /// the direct parent, with 0 for a top-level class. RootID groups a whole top-level subtree,
  /// Depth counts levels from 0 and Child is a child counter. OrderID sorts rows inside a RootID,
  /// and PrevID/NextID chain a row to the sibling or top-level class written before and after it.
  /// ParentPath is "0" for a top-level class. A deeper class stores its parent's path, then its own
  /// ID and a trailing comma: class 9 under top-level 5 gets "0,5,9,".
  /// </summary>
  public class st_class : Iblog_class
    {
      //栏目类型: 1 = 本站栏目
      public enum LinkType { LocalLink = 1 }
      /// <summary>
      /// Read once when the type is initialized; every query in this class opens its connection
      /// from this value, which is null if the key is absent.
      /// </summary>
      public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
      #region 数据库语言本身的方法
      //取得类别中最大的流水号
      private Int32 GetMaxClassID()
      {
          // On an empty table max(ClassID) is NULL, and so is NULL+1. ExecuteScalar then yields
          // DBNull, whose string form is empty, so the method returns 1. With IDs 1 to 7 present
          // it returns 8.
          string strSql = "select max(ClassID)+1 from t_Class";
          object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql);
          if (obj == null || (obj.ToString() == ""))
          {
              return 1;
          }
          else
          {
              return Convert.ToInt32(obj.ToString());
          }
      }
      //取得当前最大的根节点
      private Int32 GetMaxRootID()
      {
          // isnull turns the empty-table case into 0; with top-level classes using RootIDs 1 to 3
          // the result is 3.
          string strSql = "select isnull(max(RootID),0) from t_Class";
          object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql);
          if (obj == null)
          {
              return 1;
          }
          else
          {
              return Convert.ToInt32(obj.ToString());
          }
      }
      //取得所有子类的最大排序值
      private int GetClassLastOrderID(int ParentID)
      {
          // When the parent has no children Max returns NULL; Convert.ToInt32 throws on DBNull and
          // the catch below leaves OrderID at 0.
          string strSql = "select Max(OrderID) From t_Class where ParentID=" + ParentID;
          int OrderID = 0;
          try
          {
              OrderID = Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql));
          }
          catch { }
          return OrderID;
      }
      //取得同级别之前的一个类别ID
      private int GetClassPrevID(int ParentID, int OrderID)
      {
          // With no matching sibling ExecuteScalar returns null and Convert.ToInt32(null) gives 0,
          // which callers read as no previous sibling.
          string strSql = "select ClassID from t_Class where ParentID=" + ParentID + " and OrderID=" + OrderID;
          int ClassID = 0;
          try
          {
              ClassID = Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql));
          }
          catch { }
          return ClassID;
      }

      //用parentpath查找
      private int GetClassLargeOrderID(string ParentPath, int OrderID)
      {
          // The pattern ParentPath + ",%" selects every row whose path starts with the given path
          // and a comma. For "0,5" that matches "0,5,9," and "0,5,9,12," but not "0,50,".
          string strSql = "select Max(OrderID) as OrderID From t_Class where ParentPath like @ParentPath";
          try
          {
              SqlDataReader Reader = SqlHelper.ExecuteReader(sqlConnectionString, CommandType.Text, strSql, new SqlParameter("@ParentPath", ParentPath + ",%"));
              if (Reader.Read())
              {
                  int LargeOrderID = Convert.ToInt32(Reader["OrderID"].ToString());
                  // The larger of the caller's OrderID and the subtree maximum wins: passing 3
                  // when the subtree holds 6 returns 6. With no match Max is NULL, converting the
                  // empty string throws, and the caller's value comes back unchanged.
                  if (LargeOrderID > OrderID)
                  {
                      OrderID = LargeOrderID;
                  }
              }

              Reader.Close();
          }
          catch { }
          return OrderID;
      }
      /// <summary>
      /// 取得某个类别的Model
      /// </summary>
      /// <param Name="ParentID">类别流水</param>
      /// <returns></returns>
      private mt_class GetDBClassByParentID(int ParentID)
      {

          // The row read is the one whose ClassID equals ParentID, and the model built from it
          // describes where a new child of that row should go.
          string strSql = "select * from t_Class where ClassID=" + ParentID;
          SqlDataReader Reader;
          mt_class ModelClass = new mt_class();
          try
          {
              Reader = SqlHelper.ExecuteReader(sqlConnectionString, CommandType.Text, strSql);

              // If no row has that ID nothing is assigned and the freshly constructed model is
              // returned as it was created.
              if (Reader.Read())
              {
                  ModelClass.RootID = Convert.ToInt32(Reader["RootID"].ToString());
                  ModelClass.ClassName = Reader["ClassName"].ToString();
                  ModelClass.Depth = Convert.ToInt32(Reader["Depth"].ToString());
                  ModelClass.ParentPath = Reader["ParentPath"].ToString();
                  ModelClass.Child = Convert.ToInt32(Reader["Child"]);
                  // Turns the path into the route down to and including this row, with no trailing
                  // comma. A top-level row stores only "0", so its own ID is appended ("0" becomes
                  // "0,5"). A deeper row already ends with its own ID, so only the comma is
                  // trimmed ("0,5,9," becomes "0,5,9").
                  ModelClass.ParentPath = ModelClass.ParentPath.TrimEnd(',') + (ModelClass.Depth == 0 ? "," + ParentID : "");
                  ModelClass.OrderID = Convert.ToInt32(Reader["OrderID"].ToString());
                  // With existing children the new child goes after the last one. PrevID becomes
                  // the child that holds the highest direct-child OrderID. OrderID is then raised
                  // to the highest OrderID anywhere in the subtree. Example: direct children at 1
                  // and 4 plus a grandchild at 6 give PrevID = the child at 4 and OrderID 6.
                  if (ModelClass.Child > 0)
                  {
                      ModelClass.OrderID = GetClassLastOrderID(ParentID);
                      ModelClass.PrevID = GetClassPrevID(ParentID, ModelClass.OrderID);
                      ModelClass.OrderID = GetClassLargeOrderID(ModelClass.ParentPath, ModelClass.OrderID);
                  }
                  else
                  {
                      // With no children there is no previous sibling and OrderID stays the
                      // parent's own, so Insert's +1 places the child directly after the parent.
                      ModelClass.PrevID = 0;
                  }
              }
              Reader.Close();
          }
          catch { }
          return ModelClass;
      }
      //在有子类的情况下更新子类状态
      private void UpdateDBClassChild(int ParentID)
      {
          try
          {
              // Only the counter is raised here; DelClass performs the matching decrement on its
              // parent.
              string strSql = "update t_Class set Child=Child+1 where ClassID=" + ParentID;
              SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql);
          }
          catch { }
      }
      /// <summary>
      /// Overload for top-level classes: returns the ClassID of the Depth 0 row holding the given
      /// RootID, or 0 when there is none.
      /// </summary>
      private int GetClassPrevID(int MaxRootID)
      {
          string strSql = "select ClassID from t_Class where RootID=" + MaxRootID + " and Depth=0";
          int ClassID = 0;
          try
          {
              ClassID = Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql));
          }
          catch { }
          return ClassID;
      }
      #endregion

      #region  成员方法

      /// <summary>
      /// 增加一条数据
      /// </summary>
      public int Insert(mt_class model)
      {
          // ClassID is the current maximum plus one, or 1 on an empty table.
          model.ClassID = GetMaxClassID();
          // One past the highest RootID starts a new top-level group; for a child it is
          // overwritten from the parent below. maxRootID keeps the value before the increment so
          // the last existing top-level class can be found.
          model.RootID = GetMaxRootID() + 1;
          int maxRootID = GetMaxRootID();
          mt_class ModelClass = new mt_class();
          // A positive ParentID makes this a child whose root, depth, path, order and previous
          // sibling all come from GetDBClassByParentID. Example: top-level parent 5 with no
          // children and OrderID 0, new ClassID 9. The result is Depth 1, ParentPath "0,5,9,",
          // PrevID 0, and a stored OrderID of 1.
          if (model.ParentID > 0)
          {
              ModelClass = GetDBClassByParentID(model.ParentID);
              model.RootID = ModelClass.RootID;
              model.Depth = ModelClass.Depth + 1;
              model.ParentPath = ModelClass.ParentPath + "," + model.ClassID + ",";
              model.Child = ModelClass.Child;
              model.OrderID = ModelClass.OrderID;
              model.PrevID = ModelClass.PrevID;
          }
          else
          {
              // A new top-level class is chained after the one with the highest RootID; on an
              // empty table maxRootID is 0 and there is no previous class.
              if (maxRootID > 0)
              {
                  model.PrevID = GetClassPrevID(maxRootID);
              }
              else
              {
                  model.PrevID = 0;
              }
              model.Depth = 0;
              model.OrderID = 0;
              // Top-level rows store "0" without their own ID; GetDBClassByParentID relies on this
              // when it appends the ID for Depth 0.
              model.ParentPath = "0";
          }
          int rowsAffected = -1;
          StringBuilder strSql = new StringBuilder();
          strSql.Append("insert into t_Class(");
          strSql.Append("ClassID,ChannelID,ClassName,ClassType,OpenType,ParentID,ParentPath,Depth,RootID,Child,arrChildID,PrevID,NextID,OrderID,Readme,Setting,LinkUrl,ClassPicUrl,ClassDir,ParentDir,SkinID,TemplateID,ShowOnTop,ShowOnIndex,IsElite,EnableAdd,EnableProtect,MaxPerPage,DefaultItemTemplate,DefaultItemSkin,ItemListOrderType,ItemOpenType,ItemCount,ClassPurview,EnableComment,CheckComment,PresentExp,listpagetemplate,contentpagetemplate,contentpageformat");
          strSql.Append(")");
          strSql.Append(" values (");
          // Numeric fields are written straight into the SQL text, while text fields go through
          // the @ placeholders. Each placeholder name must match an entry in the parameters array
          // below.
          strSql.Append("" + model.ClassID + ",");
          strSql.Append("" + model.ChannelID + ",");
          strSql.Append("@ClassName,");
          strSql.Append("" + model.ClassType + ",");
          strSql.Append("" + model.OpenType + ",");
          strSql.Append("" + model.ParentID + ",");
          strSql.Append("@ParentPath,");
          strSql.Append("" + model.Depth + ",");
          strSql.Append("" + model.RootID + ",");
          strSql.Append("" + model.Child + ",");
          strSql.Append("@arrChildID,");
          strSql.Append("" + model.PrevID + ",");
          strSql.Append("" + model.NextID + ",");
          strSql.Append("" + model.OrderID + ",");
          strSql.Append("@Readme,");
          strSql.Append("" + model.Setting + ",");
          strSql.Append("@LinkUrl,");
          strSql.Append("@ClassPicUrl,");
          strSql.Append("@ClassDir,");
          strSql.Append("@ParentDir,");
          strSql.Append("" + model.SkinID + ",");
          strSql.Append("" + model.TemplateID + ",");
          // Each flag is written as 1 only when its string form is exactly "1"; any other value,
          // such as 2, writes 0.
          strSql.Append(("" + model.ShowOnTop + "") == "1" ? "1," : "0,");
          strSql.Append(("" + model.ShowOnIndex + "") == "1" ? "1," : "0,");
          strSql.Append(("" + model.IsElite + "") == "1" ? "1," : "0,");
          strSql.Append(("" + model.EnableAdd + "") == "1" ? "1," : "0,");
          strSql.Append(("" + model.EnableProtect + "") == "1" ? "1," : "0,");
          strSql.Append("" + model.MaxPerPage + ",");
          strSql.Append("" + model.DefaultItemTemplate + ",");
          strSql.Append("" + model.DefaultItemSkin + ",");
          strSql.Append("" + model.ItemListOrderType + ",");
          strSql.Append("" + model.ItemOpenType + ",");
          strSql.Append("" + model.ItemCount + ",");
          strSql.Append("" + model.ClassPurview + ",");
          strSql.Append(("" + model.EnableComment + "") == "1" ? "1," : "0,");
          strSql.Append(("" + model.CheckComment + "") == "1" ? "1," : "0,");
          strSql.Append("" + model.PresentExp + ",");
          strSql.Append("@ListPageTemplate,");
          strSql.Append("@ContentPageTemplate,");
          strSql.Append("@ContentPageFormat");
          strSql.Append(")");
          // Prefixing "" turns a null property into an empty string, so every text column receives
          // a non-null value.
          SqlParameter[] parameters ={
					new SqlParameter("@ClassName", "" + model.ClassName),
					new SqlParameter("@ParentPath", "" + model.ParentPath),
					new SqlParameter("@arrChildID", "" + model.arrChildID),
					new SqlParameter("@Readme", "" + model.Readme),
					new SqlParameter("@LinkUrl", "" + model.LinkUrl),
					new SqlParameter("@ClassPicUrl", "" + model.ClassPicUrl),
					new SqlParameter("@ClassDir", "" + model.ClassDir),
					new SqlParameter("@ParentDir", "" + model.ParentDir),
					new SqlParameter("@ListPageTemplate", "" + model.ListPageTemplate),
					new SqlParameter("@ContentPageTemplate", "" + model.ContentPageTemplate),
					new SqlParameter("@ContentPageFormat", "" + model.ContentPageFormat)};
          string updatePrevSql = "";
          string updateOrderSql = "";
          try
          {
              rowsAffected = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
              // Links the previous sibling or previous top-level class forward to the new row,
              // completing the PrevID/NextID chain.
              if (model.PrevID > 0)
              {
                  updatePrevSql = "update t_Class set NextID=" + model.ClassID + " where ClassID=" + model.PrevID;
                  SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, updatePrevSql);
              }
              if (model.ParentID > 0)
              {
                  UpdateDBClassChild(model.ParentID);
                  // OrderID is written as an SQL expression such as "OrderID=6+1", placing the
                  // child one past the parent's subtree maximum. This only runs for children, so
                  // top-level rows keep OrderID 0.
                  updateOrderSql = "update t_Class set OrderID=" + model.OrderID + "+1 where ClassID=" + model.ClassID;
                  SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, updateOrderSql);
              }
          }
          catch (System.Data.SqlClient.SqlException e)
          {
              // Statements run one after another, so an exception from a follow-up update arrives
              // after the row is already inserted; callers receive a plain Exception with only the
              // message.
              throw new System.Exception(e.Message);
          }
          // The count reported is that of the insert alone.
          return rowsAffected;
      }
      /// <summary>
      /// 更新一条数据
      /// </summary>
      public int Update(mt_class model, int ClassID)
      {
          int rowsAffected = -1;
          StringBuilder strSql = new StringBuilder();
          strSql.Append("update T_Class set ");
          // ClassID appears both in SET and in WHERE, so the row is matched by model.ClassID and
          // its key is written back with the same value.
          strSql.Append("ClassID=@ClassID,");
          strSql.Append("ChannelID=@ChannelID,");
          strSql.Append("ClassName=@ClassName,");
          strSql.Append("ClassType=@ClassType,");
          strSql.Append("OpenType=@OpenType,");
          strSql.Append("ParentID=@ParentID,");
          strSql.Append("ParentPath=@ParentPath,");
          strSql.Append("Depth=@Depth,");
          strSql.Append("RootID=@RootID,");
          strSql.Append("Child=@Child,");
          strSql.Append("arrChildID=@arrChildID,");
          strSql.Append("PrevID=@PrevID,");
          strSql.Append("NextID=@NextID,");
          strSql.Append("OrderID=@OrderID,");
          strSql.Append("Readme=@Readme,");
          strSql.Append("Setting=@Setting,");
          strSql.Append("LinkUrl=@LinkUrl,");
          strSql.Append("ClassPicUrl=@ClassPicUrl,");
          strSql.Append("ClassDir=@ClassDir,");
          strSql.Append("ParentDir=@ParentDir,");
          strSql.Append("SkinID=@SkinID,");
          strSql.Append("TemplateID=@TemplateID,");
          strSql.Append("ShowOnTop=@ShowOnTop,");
          strSql.Append("ShowOnIndex=@ShowOnIndex,");
          strSql.Append("IsElite=@IsElite,");
          strSql.Append("EnableAdd=@EnableAdd,");
          strSql.Append("EnableProtect=@EnableProtect,");
          strSql.Append("MaxPerPage=@MaxPerPage,");
          strSql.Append("DefaultItemTemplate=@DefaultItemTemplate,");
          strSql.Append("DefaultItemSkin=@DefaultItemSkin,");
          strSql.Append("ItemListOrderType=@ItemListOrderType,");
          strSql.Append("ItemOpenType=@ItemOpenType,");
          strSql.Append("ItemCount=@ItemCount,");
          strSql.Append("ClassPurview=@ClassPurview,");
          strSql.Append("EnableComment=@EnableComment,");
          strSql.Append("CheckComment=@CheckComment,");
          strSql.Append("PresentExp=@PresentExp");
          strSql.Append(" where ClassID=@ClassID");
          // Values are assigned by index below, so a new column must go at the same position here
          // and every later index must shift with it.
          SqlParameter[] parameters ={
					new SqlParameter("@ClassID", SqlDbType.Int,4),
					new SqlParameter("@ChannelID", SqlDbType.Int,4),
					new SqlParameter("@ClassName", SqlDbType.NVarChar),
					new SqlParameter("@ClassType", SqlDbType.Int,4),
					new SqlParameter("@OpenType", SqlDbType.Int,4),
					new SqlParameter("@ParentID", SqlDbType.Int,4),
					new SqlParameter("@ParentPath", SqlDbType.NVarChar),
					new SqlParameter("@Depth", SqlDbType.Int,4),
					new SqlParameter("@RootID", SqlDbType.Int,4),
					new SqlParameter("@Child", SqlDbType.Int,4),
					new SqlParameter("@arrChildID", SqlDbType.NText),
					new SqlParameter("@PrevID", SqlDbType.Int,4),
					new SqlParameter("@NextID", SqlDbType.Int,4),
					new SqlParameter("@OrderID", SqlDbType.Int,4),
					new SqlParameter("@Readme", SqlDbType.NVarChar),
					new SqlParameter("@Setting", SqlDbType.Int,4),
					new SqlParameter("@LinkUrl", SqlDbType.NVarChar),
					new SqlParameter("@ClassPicUrl", SqlDbType.NVarChar),
					new SqlParameter("@ClassDir", SqlDbType.NVarChar),
					new SqlParameter("@ParentDir", SqlDbType.NText),
					new SqlParameter("@SkinID", SqlDbType.Int,4),
					new SqlParameter("@TemplateID", SqlDbType.Int,4),
					new SqlParameter("@ShowOnTop", SqlDbType.Bit,1),
					new SqlParameter("@ShowOnIndex", SqlDbType.Bit,1),
					new SqlParameter("@IsElite", SqlDbType.Bit,1),
					new SqlParameter("@EnableAdd", SqlDbType.Bit,1),
					new SqlParameter("@EnableProtect", SqlDbType.Bit,1),
					new SqlParameter("@MaxPerPage", SqlDbType.Int,4),
					new SqlParameter("@DefaultItemTemplate", SqlDbType.Int,4),
					new SqlParameter("@DefaultItemSkin", SqlDbType.Int,4),
					new SqlParameter("@ItemListOrderType", SqlDbType.Int,4),
					new SqlParameter("@ItemOpenType", SqlDbType.Int,4),
					new SqlParameter("@ItemCount", SqlDbType.Int,4),
					new SqlParameter("@ClassPurview", SqlDbType.VarChar,1),
					new SqlParameter("@EnableComment", SqlDbType.Bit,1),
					new SqlParameter("@CheckComment", SqlDbType.Bit,1),
					new SqlParameter("@PresentExp", SqlDbType.Int,4)};
          parameters[0].Value = model.ClassID;
          parameters[1].Value = model.ChannelID;
          parameters[2].Value = model.ClassName;
          parameters[3].Value = model.ClassType;
          parameters[4].Value = model.OpenType;
          parameters[5].Value = model.ParentID;
          mt_class ModelClass = new mt_class();
          {
              // For a child, the tree fields are recomputed from the parent the same way Insert
              // does, and the caller's model object is changed in place. OrderID receives the
              // subtree maximum as computed, and no parent, sibling or child row is touched.
              if (model.ParentID > 0)
              {
                  ModelClass = GetDBClassByParentID(model.ParentID);
                  model.RootID = ModelClass.RootID;
                  model.Depth = ModelClass.Depth + 1;
                  model.ParentPath = ModelClass.ParentPath + "," + model.ClassID + ",";
                  model.Child = ModelClass.Child;
                  model.OrderID = ModelClass.OrderID;
                  model.PrevID = ModelClass.PrevID;
              }
          }
          // These assignments come after the recomputation, so the recomputed ParentPath, Depth,
          // RootID, Child, OrderID and PrevID reach the query; a top-level model passes its own
          // values through.
          parameters[6].Value = model.ParentPath;
          parameters[7].Value = model.Depth;
          parameters[8].Value = model.RootID;
          parameters[9].Value = model.Child;
          parameters[10].Value = model.arrChildID;
          parameters[11].Value = model.PrevID;
          parameters[12].Value = model.NextID;
          parameters[13].Value = model.OrderID;
          parameters[14].Value = model.Readme;
          parameters[15].Value = model.Setting;
          parameters[16].Value = model.LinkUrl;
          parameters[17].Value = model.ClassPicUrl;
          parameters[18].Value = model.ClassDir;
          parameters[19].Value = model.ParentDir;
          parameters[20].Value = model.SkinID;
          parameters[21].Value = model.TemplateID;
          parameters[22].Value = model.ShowOnTop;
          parameters[23].Value = model.ShowOnIndex;
          parameters[24].Value = model.IsElite;
          parameters[25].Value = model.EnableAdd;
          parameters[26].Value = model.EnableProtect;
          parameters[27].Value = model.MaxPerPage;
          parameters[28].Value = model.DefaultItemTemplate;
          parameters[29].Value = model.DefaultItemSkin;
          parameters[30].Value = model.ItemListOrderType;
          parameters[31].Value = model.ItemOpenType;
          parameters[32].Value = model.ItemCount;
          parameters[33].Value = model.ClassPurview;
          parameters[34].Value = model.EnableComment;
          parameters[35].Value = model.CheckComment;
          parameters[36].Value = model.PresentExp;
          try
          {
              // The count is 0 when no row has model.ClassID.
              rowsAffected = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return rowsAffected;
      }


      /// <summary>
      /// 删除一条数据
      /// </summary>
      public int Delete(int ID)
      {
          int rowsAffected = -1;
          StringBuilder strSql = new StringBuilder();
          // Removes only this row; unlike DelClass it leaves the parent's Child counter, the
          // sibling links and any descendants as they are.
          strSql.Append("delete t_Class ");
          strSql.Append(" where classid=@ID");
          SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)
			};
          parameters[0].Value = ID;
          try
          {
              rowsAffected = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return rowsAffected;
      }
      public DataTable GetClassList(int ChannelID, int ClassID)
      {
          // Sorting by rootid and then orderid keeps each top-level class next to its subtree, in
          // the order Insert assigned.
          string strSql = "select * from t_Class where ChannelID=" + ChannelID;
          strSql += " order by rootid,orderid";
          DataTable dt = new DataTable();
          try
          {
              dt = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql).Tables[0];
          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return dt;
      }
      public DataSet GetClassDs(int ClassID)
      {
          // Returns the direct children of ClassID; passing 0 returns rows whose ParentID is 0.
          string strSql = "select * from t_Class where parentid=" + ClassID;
          strSql += " order by rootid,orderid";
          DataSet ds = new DataSet();
          try
          {
              ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql);

          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return ds;
      }

      public DataSet GetClassNameByClassID(int ClassID)
      {
          // Returns the whole row, not just the name, as a one-table DataSet that is empty when
          // the ID is unknown.
          string strSql = "select * from t_Class where classid=" + ClassID;
          strSql += " order by rootid,orderid";
          DataSet ds = new DataSet();
          try
          {
              ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql);

          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return ds;
      }
      public DataTable GetClass(int ChannelID)
      {
          // There is no ORDER BY, so rows come back in whatever order the server returns them;
          // BindClassToDropList imposes its own order on children.
          string strSql = "select ClassID,ClassName,ParentID,child,classdir,linkurl from t_Class where ChannelID=" + ChannelID;
          DataTable dt = new DataTable();
          try
          {
              dt = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql).Tables[0];
          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return dt;
      }
      /// <summary>
      /// 获得数据列表
      /// </summary>
      /// <param Name="strWhere"></param>
      /// <returns></returns>
      public DataTable GetClassListdt(string strWhere)
      {
          // strWhere is appended as-is after where; an empty or blank string means no filter, and
          // a null one throws on Trim.
          string strSql = "";
          strSql += "select ClassID,ClassName,ParentID,child ";
          strSql += " FROM t_Class ";
          if (strWhere.Trim() != "")
          {
              strSql = strSql + " where " + strWhere;
          }

          DataTable dt = new DataTable();
          try
          {
              dt = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql).Tables[0];
          }
          catch (System.Data.SqlClient.SqlException e)
          {
              throw new System.Exception(e.Message);
          }
          return dt;
      }

      /// <summary>
      /// 获得数据列表
      /// </summary>
      /// <param Name="strWhere"></param>
      /// <returns></returns>
      public DataSet GetList(string strWhere)
      {
          // Filters the same way as GetClassListdt but returns other columns, and a SqlException
          // reaches the caller unwrapped.
          StringBuilder strSql = new StringBuilder();
          strSql.Append("select ClassID,ClassName,ParentID,child,classdir,listpagetemplate ");
          strSql.Append(" FROM t_Class ");
          if (strWhere.Trim() != "")
          {
              strSql.Append(" where " + strWhere);
          }

          return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
      }
      public void DelClass(int ClassID)
      {
          mt_class t = new mt_class();
          string sql = "select * from t_Class where ClassID=" + ClassID;
          SqlDataReader Reader = SqlHelper.ExecuteReader(sqlConnectionString, CommandType.Text, sql);
          while (Reader.Read())
          {
              t.ParentID = Convert.ToInt32(Reader["ParentID"]);
              t.ParentPath = Reader["ParentPath"].ToString();
              t.OrderID = Convert.ToInt32(Reader["OrderID"]);
              t.RootID = Convert.ToInt32(Reader["RootID"]);
              t.Depth = Convert.ToInt32(Reader["Depth"]);

              t.NextID = Convert.ToInt32(Reader["NextID"]);
              t.PrevID = Convert.ToInt32(Reader["PrevID"]);
          }
          Reader.Close();
          // Order matters: the row's links are read first, then the parent's counter drops and the
          // neighbours are joined. Example: deleting 9 from the chain 4 <-> 9 <-> 12 sets 12's
          // PrevID to 4 and 4's NextID to 12. A PrevID or NextID of 0 makes the matching update
          // target ClassID 0.
          SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_Class set Child=Child-1 where ClassID=" + t.ParentID + "");
          SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_Class set PrevID=" + t.PrevID + " where ClassID=" + t.NextID + "");
          SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_Class set NextID=" + t.NextID + " where ClassID=" + t.PrevID + "");
          int ChildNum = Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, "select count(1) as ChildNum from t_Class where ParentID=" + ClassID).ToString());
          SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_Class where ClassID=" + ClassID + "");
          // Descendants are removed after the row itself. Wrapping ParentPath in commas makes
          // ",5," match 5 only as a whole element: "0,5,9," becomes ",0,5,9,," and matches, while
          // "0,50," does not.
          SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_Class where ','+ParentPath+',' like @path", new SqlParameter("@path", "%," + ClassID + ",%"));
      }

      /// <summary>
      /// 在下拉框绑定的类别信息
      /// </summary>
      /// <param Name="ChannelID"></param>
      /// <returns></returns>
      public DataTable BindClassToDropList(int ChannelID)
      {
          // All classes of the channel are fetched in one query and the tree is rebuilt in memory
          // from ParentID, so no query runs per level.
          DataTable dt = GetClass(ChannelID);
          DataTable dtnew = new DataTable("newClass");
          dtnew.Columns.Add("ClassID", typeof(Int32));
          dtnew.Columns.Add("ClassName", typeof(string));
          // child and parentid are string columns in this table even though they hold numbers.
          dtnew.Columns.Add("child", typeof(string));
          dtnew.Columns.Add("parentid", typeof(string));
          dtnew.Columns.Add("classdir", typeof(string));
          dtnew.Columns.Add("linkurl", typeof(string));
          DataRow drnew;
          if (dt.Rows.Count > 0)
          {
              foreach (DataRow dr in dt.Rows)
              {
                  // Only rows whose ParentID text is exactly "0" start a branch. Each one is added
                  // without indentation and is followed directly by its whole subtree.
                  if (dr["ParentID"].ToString().Trim() == "0")
                  {
                      drnew = dtnew.NewRow();
                      drnew["ClassID"] = dr["ClassID"];
                      drnew["ClassName"] = dr["ClassName"];
                      drnew["child"] = dr["child"];
                      drnew["parentid"] = dr["parentid"];
                      drnew["classdir"] = dr["classdir"];
                      drnew["linkurl"] = dr["linkurl"];
                      dtnew.Rows.Add(drnew);
                      BindChildData(dt, dr["ClassID"].ToString(), dtnew, drnew, 1);

                  }
              }
          }
          // The table is empty when the channel has no classes or none with ParentID 0.
          return dtnew;
      }

      /// <summary>
      /// 获得数据列表
      /// </summary>
      /// <param Name="type"></param>
      /// <param Name="cid"></param>
      /// <param Name="count"></param>
      /// <returns></returns>
      public DataSet GetList(string type,string cid,string count)
      {
          string sql = "select * from t_class where classid=@cid";
          DataSet ds1 = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, sql, new SqlParameter("@cid", cid));
          // Reads cid's row to learn its parent; an unknown cid leaves the table empty and Rows[0]
          // throws.
          string parentID = ds1.Tables[0].Rows[0]["parentid"].ToString();
          StringBuilder strSql = new StringBuilder();
          // count goes through Convert.ToInt32 before it is placed after TOP, so a non-numeric
          // count throws FormatException.
          strSql.Append("select top " + Convert.ToInt32(count) + " * from t_class where 1=1 ");
          SqlParameter parameter = new SqlParameter("@cid", cid);
          if (type == "parent")
          {
              // The "parent" type returns up to count rows whose path contains the parent's ID as
              // an element, which is the parent's subtree. For a top-level cid the parent ID is 0,
              // and ",0," never occurs in the paths Insert writes, so nothing comes back.
              strSql.Append(" and  parentpath LIKE @path order by orderid");
              parameter = new SqlParameter("@path", "%," + parentID + ",%");
          }
          else if (type == "self")
          {
              // For class 5 the "self" type returns rows such as "0,5,9," and "0,5,9,12,"; for a
              // deeper cid its own row matches as well, because its own path contains its ID.
              strSql.Append(" and  parentpath LIKE @path order by orderid");
              parameter = new SqlParameter("@path", "%," + cid + ",%");
          }
          else if (type == "child")
          {
              // The "child" type keeps the initial @cid parameter and returns direct children. Any
              // other type adds no filter, so the first count rows of the table come back in no
              // set order.
              strSql.Append(" and parentid=@cid order by orderid");
          }

          return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), parameter);
      }

      private void BindChildData(DataTable dt, string ClassID, DataTable dt_new, DataRow dr_new, int n)
      {
          // Children are taken newest first by ClassID, not by OrderID. Each child is added and
          // then its own subtree, before the next sibling, at indentation level n. The recursion
          // stops at rows without children and assumes ParentID links never loop.
          DataRow[] dr = dt.Select("ParentID=" + ClassID + "", "ClassID desc");
          for (int i = 0; i < dr.Length; i++)
          {
              dr_new = dt_new.NewRow();
              dr_new["ClassID"] = dr[i]["ClassID"];
              dr_new["ClassName"] = SpaceLength(n) + dr[i]["ClassName"];
              dr_new["child"] = dr[i]["child"];
              dr_new["parentid"] = dr[i]["parentid"];
              dr_new["classid"] = dr[i]["classid"];
              dr_new["classdir"] = dr[i]["classdir"];
              dr_new["linkurl"] = dr[i]["linkurl"];
              dt_new.Rows.Add(dr_new);
              BindChildData(dt, dr[i]["ClassID"].ToString(), dt_new, dr_new, n + 1);
          }
      }
      private string SpaceLength(int i)
      {
          // Builds i full-width spaces followed by "|--": level 1 gives one space, level 2 gives
          // two, so a grandchild's name is shifted twice as far as a child's.
          string str = "";
          for (int k = 0; k < i; k++)
          {
              str = str + "　";
          }
          return str + "|--";
      }
      /// <summary>
      /// 得到一个对象实体
      /// </summary>
      public mt_class GetModel(int ClassID)
      {
          StringBuilder strSql = new StringBuilder();
          strSql.Append("select   ");
          // The columns are selected by name, so the reading block below must stay in line with
          // this list.
          strSql.Append(" ClassID,ChannelID,ClassName,ClassType,OpenType,ParentID,ParentPath,Depth,RootID,Child,arrChildID,PrevID,NextID,OrderID,Readme,Setting,LinkUrl,ClassPicUrl,ClassDir,ParentDir,SkinID,TemplateID,ShowOnTop,ShowOnIndex,IsElite,EnableAdd,EnableProtect,MaxPerPage,DefaultItemTemplate,DefaultItemSkin,ItemListOrderType,ItemOpenType,ItemCount,ClassPurview,EnableComment,CheckComment,PresentExp ");
          strSql.Append(" from T_CLASS ");
          strSql.Append(" where ClassID=" + ClassID + " ");
          mt_class model = new mt_class();
          DataSet ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
          // Returns null for an unknown ID, so callers must check before using the model.
          if (ds.Tables[0].Rows.Count > 0)
          {
              // Numeric columns are parsed only when non-empty; a NULL column reads as an empty
              // string and leaves that property unassigned.
              if (ds.Tables[0].Rows[0]["ClassID"].ToString() != "")
              {
                  model.ClassID = int.Parse(ds.Tables[0].Rows[0]["ClassID"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ChannelID"].ToString() != "")
              {
                  model.ChannelID = int.Parse(ds.Tables[0].Rows[0]["ChannelID"].ToString());
              }
              model.ClassName = ds.Tables[0].Rows[0]["ClassName"].ToString();
              if (ds.Tables[0].Rows[0]["ClassType"].ToString() != "")
              {
                  model.ClassType = int.Parse(ds.Tables[0].Rows[0]["ClassType"].ToString());
              }
              if (ds.Tables[0].Rows[0]["OpenType"].ToString() != "")
              {
                  model.OpenType = int.Parse(ds.Tables[0].Rows[0]["OpenType"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ParentID"].ToString() != "")
              {
                  model.ParentID = int.Parse(ds.Tables[0].Rows[0]["ParentID"].ToString());
              }
              model.ParentPath = ds.Tables[0].Rows[0]["ParentPath"].ToString();
              if (ds.Tables[0].Rows[0]["Depth"].ToString() != "")
              {
                  model.Depth = int.Parse(ds.Tables[0].Rows[0]["Depth"].ToString());
              }
              if (ds.Tables[0].Rows[0]["RootID"].ToString() != "")
              {
                  model.RootID = int.Parse(ds.Tables[0].Rows[0]["RootID"].ToString());
              }
              if (ds.Tables[0].Rows[0]["Child"].ToString() != "")
              {
                  model.Child = int.Parse(ds.Tables[0].Rows[0]["Child"].ToString());
              }
              model.arrChildID = ds.Tables[0].Rows[0]["arrChildID"].ToString();
              if (ds.Tables[0].Rows[0]["PrevID"].ToString() != "")
              {
                  model.PrevID = int.Parse(ds.Tables[0].Rows[0]["PrevID"].ToString());
              }
              if (ds.Tables[0].Rows[0]["NextID"].ToString() != "")
              {
                  model.NextID = int.Parse(ds.Tables[0].Rows[0]["NextID"].ToString());
              }
              if (ds.Tables[0].Rows[0]["OrderID"].ToString() != "")
              {
                  model.OrderID = int.Parse(ds.Tables[0].Rows[0]["OrderID"].ToString());
              }
              model.Readme = ds.Tables[0].Rows[0]["Readme"].ToString();
              if (ds.Tables[0].Rows[0]["Setting"].ToString() != "")
              {
                  model.Setting = int.Parse(ds.Tables[0].Rows[0]["Setting"].ToString());
              }
              model.LinkUrl = ds.Tables[0].Rows[0]["LinkUrl"].ToString();
              model.ClassPicUrl = ds.Tables[0].Rows[0]["ClassPicUrl"].ToString();
              model.ClassDir = ds.Tables[0].Rows[0]["ClassDir"].ToString();
              model.ParentDir = ds.Tables[0].Rows[0]["ParentDir"].ToString();
              if (ds.Tables[0].Rows[0]["SkinID"].ToString() != "")
              {
                  model.SkinID = int.Parse(ds.Tables[0].Rows[0]["SkinID"].ToString());
              }
              if (ds.Tables[0].Rows[0]["TemplateID"].ToString() != "")
              {
                  model.TemplateID = int.Parse(ds.Tables[0].Rows[0]["TemplateID"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ShowOnTop"].ToString() != "")
              {
                  // Bit columns come back as "True" or "False"; "1" or "true" in any case gives 1,
                  // and any other non-empty value gives 0.
                  if ((ds.Tables[0].Rows[0]["ShowOnTop"].ToString() == "1") || (ds.Tables[0].Rows[0]["ShowOnTop"].ToString().ToLower() == "true"))
                  {
                      model.ShowOnTop = 1;
                  }
                  else
                  {
                      model.ShowOnTop = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["ShowOnIndex"].ToString() != "")
              {
                  if ((ds.Tables[0].Rows[0]["ShowOnIndex"].ToString() == "1") || (ds.Tables[0].Rows[0]["ShowOnIndex"].ToString().ToLower() == "true"))
                  {
                      model.ShowOnIndex = 1;
                  }
                  else
                  {
                      model.ShowOnIndex = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["IsElite"].ToString() != "")
              {
                  if ((ds.Tables[0].Rows[0]["IsElite"].ToString() == "1") || (ds.Tables[0].Rows[0]["IsElite"].ToString().ToLower() == "true"))
                  {
                      model.IsElite = 1;
                  }
                  else
                  {
                      model.IsElite = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["EnableAdd"].ToString() != "")
              {
                  if ((ds.Tables[0].Rows[0]["EnableAdd"].ToString() == "1") || (ds.Tables[0].Rows[0]["EnableAdd"].ToString().ToLower() == "true"))
                  {
                      model.EnableAdd = 1;
                  }
                  else
                  {
                      model.EnableAdd = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["EnableProtect"].ToString() != "")
              {
                  if ((ds.Tables[0].Rows[0]["EnableProtect"].ToString() == "1") || (ds.Tables[0].Rows[0]["EnableProtect"].ToString().ToLower() == "true"))
                  {
                      model.EnableProtect = 1;
                  }
                  else
                  {
                      model.EnableProtect = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["MaxPerPage"].ToString() != "")
              {
                  model.MaxPerPage = int.Parse(ds.Tables[0].Rows[0]["MaxPerPage"].ToString());
              }
              if (ds.Tables[0].Rows[0]["DefaultItemTemplate"].ToString() != "")
              {
                  model.DefaultItemTemplate = int.Parse(ds.Tables[0].Rows[0]["DefaultItemTemplate"].ToString());
              }
              if (ds.Tables[0].Rows[0]["DefaultItemSkin"].ToString() != "")
              {
                  model.DefaultItemSkin = int.Parse(ds.Tables[0].Rows[0]["DefaultItemSkin"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ItemListOrderType"].ToString() != "")
              {
                  model.ItemListOrderType = int.Parse(ds.Tables[0].Rows[0]["ItemListOrderType"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ItemOpenType"].ToString() != "")
              {
                  model.ItemOpenType = int.Parse(ds.Tables[0].Rows[0]["ItemOpenType"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ItemCount"].ToString() != "")
              {
                  model.ItemCount = int.Parse(ds.Tables[0].Rows[0]["ItemCount"].ToString());
              }
              if (ds.Tables[0].Rows[0]["ClassPurview"].ToString() != "")
              {
                  // int.Parse throws unless the stored text is a valid integer.
                  model.ClassPurview = int.Parse(ds.Tables[0].Rows[0]["ClassPurview"].ToString());
              }
              if (ds.Tables[0].Rows[0]["EnableComment"].ToString() != "")
              {
                  if ((ds.Tables[0].Rows[0]["EnableComment"].ToString() == "1") || (ds.Tables[0].Rows[0]["EnableComment"].ToString().ToLower() == "true"))
                  {
                      model.EnableComment = 1;
                  }
                  else
                  {
                      model.EnableComment = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["CheckComment"].ToString() != "")
              {
                  if ((ds.Tables[0].Rows[0]["CheckComment"].ToString() == "1") || (ds.Tables[0].Rows[0]["CheckComment"].ToString().ToLower() == "true"))
                  {
                      model.CheckComment = 1;
                  }
                  else
                  {
                      model.CheckComment = 0;
                  }
              }
              if (ds.Tables[0].Rows[0]["PresentExp"].ToString() != "")
              {
                  model.PresentExp = int.Parse(ds.Tables[0].Rows[0]["PresentExp"].ToString());
              }
              return model;
          }
          else
          {
              return null;
          }
      }

      #endregion
      
      #region  扩展方法
      /// <summary>
      /// 根据栏目id获得文件名
      /// </summary>
      /// <param Name="classID"></param>
      /// <returns></returns>
      public string GetFileName(int classID)
      {
          StringBuilder strSql = new StringBuilder();
          // Reads t_post, not t_Class, matching PostID against the number passed in; a missing row
          // or an empty filename yields an empty string.
          strSql.Append("select  filename from t_post ");
          strSql.Append(" where PostID=" + classID);
          object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString());
          if (obj == null || (obj.ToString() == ""))
          {
              return "";
          }
          else
          {
              return obj.ToString();
          }
      }
      public DataSet GetListByID(string id)
      {
          StringBuilder strSql = new StringBuilder();
          // The id string is bound as a parameter; the result is a one-table DataSet that is empty
          // for an unknown id.
          strSql.Append("select * from t_class where classid=@id");

          return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@id", id));
      }


      /// <summary>
      /// 获取所有子孙节点的数量
      /// </summary>
      /// <param Name="ClassID"></param>
      /// <returns></returns>
      public int GetCount(string ClassID)
      {
          int i = 0;
          StringBuilder strSql = new StringBuilder();
          // Counts rows whose path contains ClassID as a whole element. Take top-level 5 with
          // child 9 ("0,5,9,") and grandchild 12 ("0,5,9,12,"). The count for "5" is 2, and for
          // "9" it is also 2, because a deeper class's own path contains its ID.
          strSql.Append("select count(*) ");
          strSql.Append(" from t_class");
          strSql.Append(" where parentpath LIKE @path");
          object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@path", "%," + ClassID + ",%"));
          if (obj == null || (obj.ToString() == ""))
          {
              i = 0;
          }
          else
          {
              i = Convert.ToInt32(obj.ToString());
          }
          return i;

      }
      #endregion  扩展方法
}
}
