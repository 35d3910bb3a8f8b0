/*
 * Reads cache settings for one key from an XML file under the web application's data folder. The
 * constructor calls Reload, which maps the virtual path through the current request and loads the
 * document. It then looks for a section named after the given code, and uses the cache/all section
 * when that one is absent. In the chosen section it finds the cacheitem whose key attribute
 * matches. It copies that item's parameter attributes into the read-only properties.
 */
using System.Xml;
using System.Web;
using System;

namespace WelvaVan.CMS.Config
{
	public class CacheConfig
	{
		private bool _IsUseCache;
		private int _ExpireDateTime;
		private string _pname;
		private string _tablename;

		/// <summary>
		/// Resolved by Server.MapPath in Reload, so building an instance needs an active
		/// HttpContext; outside a request HttpContext.Current is null and construction throws.
		/// </summary>
		private readonly string configpath = "~/data/config/cache.config";
        public CacheConfig(string contycode, string key)
        {
            Reload(contycode, key);
        }

        public bool IsUseCache	//是否使用缓存
		{
			get { return _IsUseCache;}
		}

		public int ExpireDateTime	//缓存的撤销时间
		{
			get { return _ExpireDateTime;}
		}
		public string pname			//缓存中的参数名称
		{
			get { return _pname;}
		}
		public string tablename		//缓存中的根节点
		{
			get { return _tablename;}
		}


        /// <summary>
        /// If no cacheitem matches the key, the fields keep their defaults: false, 0 and null. If a
        /// matching item has several parameter children, each overwrites the previous one and the
        /// last wins.
        /// </summary>
        private void Reload(string contycode, string name)
        {
            string path = HttpContext.Current.Server.MapPath(configpath);
            XmlDocument xd = new XmlDocument();
            xd.Load(path);

            // With contycode "01" this queries cache/cacheitem_01; a null result sends the search
            // to the cache/all section.
            XmlNode node = xd.SelectSingleNode("cache/cacheitem_" + contycode);
            //ND为缓存项节点,Child为其参数节点
            if (node == null)
            {


                node = xd.SelectSingleNode("cache/all");
                foreach (XmlNode ND in node.ChildNodes)
                {
                    if (ND.NodeType != XmlNodeType.Comment && ND.Name.ToLower() == "cacheitem")
                    {
                        // The key comparison is exact and case-sensitive, unlike the lowercased
                        // element-name checks; a cacheitem with no key attribute throws here
                        // because Attributes["key"] is null.
                        if (ND.Attributes["key"].Value == name)
                        {
                            foreach (XmlNode Child in ND.ChildNodes)
                            {
                                if (Child.NodeType != XmlNodeType.Comment && Child.Name.ToLower() == "parameter")
                                {
                                    // Convert.ToBoolean accepts only "true" or "false" in any
                                    // letter case, and Convert.ToInt32 throws on non-numeric text,
                                    // so a malformed attribute aborts construction.
                                    _IsUseCache = Convert.ToBoolean(Child.Attributes["IsUseCache"].Value);
                                    _ExpireDateTime = Convert.ToInt32(Child.Attributes["ExpireDateTime"].Value);
                                    _pname = Child.Attributes["pname"].Value;
                                    _tablename = Child.Attributes["tablename"].Value;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Runs the same query as the test above and then the same search as the fallback
                // branch, only over the code-specific section.
                node = xd.SelectSingleNode("cache/cacheitem_" + contycode);

                foreach (XmlNode ND in node.ChildNodes)
                {
                    if (ND.NodeType != XmlNodeType.Comment && ND.Name.ToLower() == "cacheitem")
                    {
                        if (ND.Attributes["key"].Value == name)
                        {
                            foreach (XmlNode Child in ND.ChildNodes)
                            {
                                if (Child.NodeType != XmlNodeType.Comment && Child.Name.ToLower() == "parameter")
                                {
                                    _IsUseCache = Convert.ToBoolean(Child.Attributes["IsUseCache"].Value);
                                    _ExpireDateTime = Convert.ToInt32(Child.Attributes["ExpireDateTime"].Value);
                                    _pname = Child.Attributes["pname"].Value;
                                    _tablename = Child.Attributes["tablename"].Value;
                                }
                            }
                        }
                    }
                }
            }
        }
	}
}
