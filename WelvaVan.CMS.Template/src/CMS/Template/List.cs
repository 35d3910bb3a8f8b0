/*
 * Expands list page templates in two stages. ListPage replaces each loop block with one page of
 * articles from sCommon.GetListPage, newest first, then passes the result to Analysis_Page.
 * Analysis_Page computes the page count from st_article.GetCount, optionally capped by the number
 * of generated pages, and fills a {fm:page} block. That fill covers its total, current, first,
 * last, front and next fields and its {fm:number} list of numbered links built from
 * "list-{classid}-{page}.html" under listdir.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using WelvaVan.CMS.Config;
using WelvaVan.CMS.SqlServerTask;
using log4net;

namespace WelvaVan.CMS.Template
{
    /// <summary>
    /// Fills list and detail page templates with article data: SOLLAZA loop blocks for a class and
    /// its descendants, fm:page paging bars, and the category breadcrumb.
    /// </summary>
    public class List
    {
        /// <summary>
        /// 列表页
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string ListPage(string content, string classid, int count, int page,int htmlcount,string listdir)
        {
            string attr = "";
            string val = "";
            string rep = "";
            int allcount = 0;
            int pagecount = 0;
            string where;

            // Each {SOLLAZA:loop ...}...{/SOLLAZA:loop} block is replaced by one copy of its
            // inner text per article row, in the order the rows come back. The attributes group is
            // read but never used below.
            Regex regex = new Regex(@"(\{SOLLAZA:loop\s+(?<attributes>[^\]]*?)\}(?<text>[\s\S]*?)\{/SOLLAZA:loop\})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            foreach (Match match in regex.Matches(content))
            {
                attr = match.Groups["attributes"].ToString();
                val = match.Groups["text"].ToString();
                rep = match.Groups[0].Value;
                 // The class id becomes an int before it is placed in SQL. The filter matches the
                 // class itself or any class whose comma-wrapped parentpath contains ",cid,". For
                 // example, cid 7 matches parentpath "0,3,7", while the wrapping keeps 7 from
                 // matching 17.
                 int cid = Convert.ToInt32(classid);
                 where = "where classid=" +cid+ " or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE '%," +cid + ",%')";
                 sCommon scommon = new sCommon();
                // count is the page size and page is the page number passed to GetListPage.
                DataTable dt = scommon.GetListPage("id", "*", "t_article " + where, "order by addtime desc", count, page, ref allcount, ref pagecount).Tables[0];
                 if (dt.Rows.Count>0)
                 {
                     int i = 1;
                     StringBuilder sb1 = new StringBuilder();
                     foreach (DataRow row in dt.Rows)
                     {
                         StringBuilder sbTest = new StringBuilder();
                         sbTest.Append(val);
                         // {index} numbers rows from 1 within the current page only.
                         sbTest = sbTest.Replace("{index}", i.ToString());
                         i++;
                         sbTest = sbTest.Replace("{id}", row["id"].ToString());
                      
                         // Loop.ReplaceTitleLen gets a chance to handle the title before the plain {title}
                         // replacement, so any title-based tag it expands must still be present in
                         // sbTest at this point.
                         sbTest = Loop.ReplaceTitleLen(sbTest,row["title"].ToString());
                       
                    
                         
                         sbTest = sbTest.Replace("{title}", row["title"].ToString());
                         sbTest = sbTest.Replace("{imgfile}", row["imgfile"].ToString());
                         sbTest = sbTest.Replace("{addtime}", row["addtime"].ToString());
                         // {url} receives the row's filename column.
                         sbTest = sbTest.Replace("{url}", row["filename"].ToString());
                         sbTest = sbTest.Replace("{author}", row["author"].ToString());
                         sbTest = sbTest.Replace("{source}", row["source"].ToString());
                       
                         sb1.Append(sbTest);
                     }
                       content=content.Replace(rep, sb1.ToString());
                 }
                 else
                 {
                     // With no rows, the loop block is removed entirely.
                     content = content.Replace(rep, "");
                 }
                 // This runs once per loop block, on the already-replaced content. After the first
                 // call the fm:page blocks are gone, so later calls change nothing.
                 content=Analysis_Page(content,page,Convert.ToInt32(classid) ,htmlcount,count,listdir);
            }
            return content;
        }
        public static string Analysis_Page(string content, int pid, int cid, int htmcount, int count,string listdir)
        {

            /********Class读取栏目数据******/
            st_article article = new st_article();

            st_class sclass = new st_class();
            // classTable is read only when indextype is "0", and then Rows[0] must exist or it
            // throws.
            DataTable classTable = sclass.GetList("classid=" + cid).Tables[0];

            string indextype = "2";//值为0将分页按生成的当目录种index.html
            Regex regex = new Regex(@"(\{fm:page\s+(?<attributes>[^\]]*?)\}(?<text>[\s\S]*?)\{/fm:page\})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            string attr = "";
            string val = "";
            string rep = "";
            foreach (Match match in regex.Matches(content))
            {
                attr = match.Groups["attributes"].ToString();
                val = match.Groups["text"].ToString();
                rep = match.Groups[0].Value;
                // total comes from GetCount for this single class id.
                int total = article.GetCount(cid.ToString());
                int pagesize = count;
                int PageCount = 0;
                // The page count is total divided by pagesize, rounded up. For example, 23 with 10
                // gives 3, and 0 gives 0, which is then raised to 1. A pagesize of 0 throws
                // DivideByZeroException.
                if (total% pagesize==0)
                {
                    PageCount = total / pagesize;
                }
                else
                {
                    PageCount = total / pagesize + 1;
                }
                if (PageCount == 0)
                {
                    PageCount = 1;
                }
                // A nonzero htmcount no greater than the computed count caps it. For example, 50
                // pages with htmcount 10 gives 10, while a larger htmcount is ignored.
                if (htmcount != 0 && htmcount <= PageCount)
                {
                    PageCount = htmcount;
                }
                string CountpageContent = val;
                CountpageContent = CountpageContent.Replace("{field.total}", total.ToString());
                CountpageContent = CountpageContent.Replace("{field.current}", pid.ToString());
                CountpageContent = CountpageContent.Replace("{field.amount}", PageCount.ToString());
                StringBuilder strb2 = new StringBuilder();
                // Only {classid} is filled in here. {page} is left in linkPattern so each link below can
                // substitute its own page number.
                strb2.Append(listdir + "list-{classid}-{page}.html".Replace("{classid}", cid.ToString()));
                string linkPattern = null;
                linkPattern = strb2.ToString();
                if (indextype == "0")
                {
                    CountpageContent = CountpageContent.Replace("{field.index}",  "/"+classTable.Rows[0]["classdir"].ToString()+"index.html");
                }
                else if (indextype == "1")
                {
                    CountpageContent = CountpageContent.Replace("{field.index}", linkPattern.Replace("{page}", "1"));
                }
                else
                {
                    CountpageContent = CountpageContent.Replace("{field.index}", linkPattern.Replace("{page}", "1"));
                }
                CountpageContent = CountpageContent.Replace("{field.last}", linkPattern.Replace("{page}", PageCount.ToString()));
                // front is pid-1, but never below 1. next is pid+1 except on the last page, where
                // it stays pid.
                int front = 1; int next = 1;
                if (pid > 1)
                { front = pid - 1; }
                if (pid == PageCount)
                {
                    next = pid;
                }
                else
                {
                    next = pid + 1;
                }
                CountpageContent = CountpageContent.Replace("{field.front}", linkPattern.Replace("{page}", front.ToString()));
                CountpageContent = CountpageContent.Replace("{field.next}", linkPattern.Replace("{page}", next.ToString()));
                Regex PageRegex = new Regex(@"(\{fm:number\}(?<text>[\s\S]*?)\{/fm:number\})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                StringBuilder pagenum = new StringBuilder();
                pagenum.Append(" ");
                string numberText = "";
                string rep2 = "";
                foreach (Match match2 in PageRegex.Matches(CountpageContent))
                {
                    StringBuilder sb = new StringBuilder();
                    numberText = match2.Groups["text"].ToString();
                    rep2 = match2.Groups[0].Value;

                    if (indextype == "0")
                    {
                        sb.Append("/");
                        sb.Append(classTable.Rows[0]["classdir"].ToString());
                        sb.Append("index.html");
                    }
                    else if (indextype == "1")
                    {
                        sb.Append(linkPattern);
                    }
                    else
                    {
                        sb.Append(linkPattern);
                    }
                    //指向首页
                    pagenum.Append(numberText.Replace("{field.url}", sb.ToString().Replace("{page}", "1")));
                    pagenum = pagenum.Replace("{field.count}", "1");
                    // Middle pages run from 2 to PageCount-1. When pid exceeds 9, pages 2 to pid-5
                    // are skipped, so pid 12 lists 1, then 8 onward.
                    for (int i = 2; i < PageCount; i++)
                    {
                        string pageLink = numberText;
                        if (pid > 9)
                        {
                            if (i < pid - 4 & i > 1)
                                continue;
                        }
                        pageLink = pageLink.Replace("{field.url}", linkPattern.Replace("{page}", i.ToString()));
                        pageLink = pageLink.Replace("{field.count}", i.ToString());
                        pagenum.Append(pageLink);
                    }
                    // The last page link is always appended. With PageCount 1, page 1 therefore
                    // appears twice.
                    pagenum.Append(numberText.Replace("{field.url}", linkPattern.Replace("{page}", PageCount.ToString())).Replace("{field.count}", PageCount.ToString()));
                }
                // rep2 is set only if an {fm:number} block was found. Otherwise the paging text is
                // kept without a number list.
                if (rep2 != "")
                {
                    CountpageContent = CountpageContent.Replace(rep2, pagenum.ToString());
                }
                content = content.Replace(rep, CountpageContent);
            }
            return content;

        }
    }
}
