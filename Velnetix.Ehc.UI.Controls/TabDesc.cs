/*
 * Describes what a tab header shows and draws its title. CreateTabDataFromEhcVirtualTab turns a
 * VirtualTab into a NormalTabDesc for one query or a CompareTabDesc for a left and right pair,
 * copying the tab's id and flags. RenderTitleTo asks the subclass's GetTitleString to fit the text
 * to the given width, then draws it centred, struck out when BadRequest is set. ContainQuery lets
 * callers test a query string against a tab without regard to case.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using Velnetix.Ehc.Core;


namespace Velnetix.Ehc.UI.Controls
{
    public abstract class TabDesc
    {
        /// <summary>
        /// Title used wherever a query is null or empty; both subclasses fall back to it.
        /// </summary>
        protected static string DEFAULT_TITLE = "首页";

        public abstract string Title
        {
            get;
        }

        public abstract string Query
        {
            get;
            internal set;
        }

        /// <summary>
        /// The rect is the space left for text, and the fitted string is centred in it both ways.
        /// Example: rect (8, 0, 100, 27) and a measured size of 60 x 13 give offsetX = 8 + 20 = 28
        /// and offsetY = 0 + 7 = 7.
        /// </summary>
        public void RenderTitleTo(Graphics g, Font font, Brush brush, Rectangle rect)
        {
            Font strikeout = null;
            if(this.BadRequest)
            {
                // This Font is created for every call and disposed once the title is drawn.
                font = strikeout = new Font(font, FontStyle.Strikeout);
            }

            // Fitting and measuring use the strikeout font when one was made, so the widths match
            // what is drawn.
            string titleStr = GetTitleString(g, font, rect);
            SizeF size = TextHelper.MeasureText(titleStr, g, font);

            float offsetY = rect.Y + (rect.Height - size.Height) / 2;
            float offsetX = rect.X + (rect.Width - size.Width) / 2;

            TextHelper.DrawText(titleStr, g, brush, font, new PointF(offsetX, offsetY));    
            // Only the font created above is disposed; the caller's font is left alone.
            if (strikeout != null)
                strikeout.Dispose();
        }

        protected abstract string GetTitleString(Graphics g, Font font, Rectangle rect);

        /// <summary>
        /// Subclasses trim the incoming query and compare it case-insensitively with their stored
        /// query or queries.
        /// </summary>
        internal abstract bool ContainQuery(string query);

        #region Property
        /// <summary>
        /// These setters are private, so the factory below is the only place that assigns the flags
        /// and the id.
        /// </summary>
        public bool BadRequest
        {
            get;
            private set; 
        }

        public Guid TabID
        {
            get;
            private set;
        }

        public bool CanSplit
        {
            get;
            private set;
        }

        public bool CanCompare
        {
            get;
            private set;
        }
#endregion 

        #region Convert
        /// <summary>
        /// A compare tab keeps both sides' current queries and always gets BadRequest false. Any
        /// other tab copies its single query and its BadRequest. For both kinds, CanSplit takes the
        /// tab's IsCompareTab value and CanCompare takes its CanCompare value.
        /// </summary>
        public static TabDesc CreateTabDataFromEhcVirtualTab(VirtualTab tab)
        {
            TabDesc tabDesc = null;
            if(tab is CompareVirtualTab)
            {
                CompareVirtualTab compareTab = (CompareVirtualTab)tab;
                CompareTabDesc compareTabDesc = new CompareTabDesc();
                compareTabDesc.LeftQuery = compareTab.LeftTab.CurrentQuery;
                compareTabDesc.RightQuery = compareTab.RightTab.CurrentQuery;
                compareTabDesc.TabID = tab.TabID;
                compareTabDesc.BadRequest = false;

                tabDesc = compareTabDesc;
            }
            else
            {
                NormalTabDesc normalTabDesc = new NormalTabDesc();
                normalTabDesc.TabID = tab.TabID;
                normalTabDesc.Query = tab.CurrentQuery;
                normalTabDesc.BadRequest = tab.BadRequest;

                tabDesc = normalTabDesc;
            }

            tabDesc.CanSplit = tab.IsCompareTab;
            tabDesc.CanCompare = tab.CanCompare;

            return tabDesc;
        }
        #endregion

        #region Empty
        /// <summary>
        /// Each read returns a new NormalTabDesc. Its Query is null, so its Title is DEFAULT_TITLE,
        /// its TabID is Guid.Empty and every flag is false.
        /// </summary>
        public static TabDesc Empty
        {
            get
            {
                return new NormalTabDesc();
            }
        }
        #endregion
    }

    public class NormalTabDesc : TabDesc
    {
        public NormalTabDesc()
        {
        }

        protected override string GetTitleString(Graphics g, Font font, Rectangle rect)
        {
            if (string.IsNullOrEmpty(this.Title))
            {
                return TabDesc.DEFAULT_TITLE;
            }

            return TextHelper.RoundByRenderLength(Title, g, font, rect.Width);
        }

        internal override bool ContainQuery(string query)
        {
            // Only the argument is trimmed; the stored Query is compared as it is.
            return query.Trim().ToLower() == this.Query.ToLower();
        }

        public override string Title
        {
            get
            {
                if (string.IsNullOrEmpty(this.Query))
                {
                    return TabDesc.DEFAULT_TITLE;
                }
                else
                {
                    return this.Query;
                }
            }
        }

        public override string Query
        {
            get;internal set;
        }
    }

    public class CompareTabDesc : TabDesc
    {
        public string LeftQuery { get; set; }
        public string RightQuery { get; set; }

        public string LeftTitle
        {
            get
            {
                if (string.IsNullOrEmpty(this.LeftQuery))
                {
                    return TabDesc.DEFAULT_TITLE;
                }
                
                return LeftQuery;
            }
        }

        public string RightTitle
        {
            get
            {
                if (string.IsNullOrEmpty(this.RightQuery))
                {
                    return TabDesc.DEFAULT_TITLE;
                }

                return RightQuery;
            }
        }

        /// <summary>
        /// Slot 0 takes the left part and slot 1 the right part.
        /// </summary>
        static string TITLE_FORMAT = "{0} 对比 {1}";

        public override string Title
        {
            get
            {
                return string.Format(TITLE_FORMAT, LeftTitle, RightTitle);
            }
        }

        protected override string GetTitleString(Graphics g, Font font, Rectangle rect)
        {
            // Formatting with single spaces measures the separator on its own. That width is taken
            // off the available width, so the two parts share what is left. Example: rect.Width
            // 200 and a separator 30 wide leave 170 for left and right together.
            SizeF space = TextHelper.MeasureText(string.Format(TITLE_FORMAT, " ", " "), g, font);
            string left = LeftTitle;
            string right = RightTitle;

            // Both parts are passed by ref, so RoundByRenderLength can change either one before
            // they are joined again.
            TextHelper.RoundByRenderLength(ref left, ref right, g, font, rect.Width - space.Width);

            return string.Format(TITLE_FORMAT, left, right);
        }
        internal override bool ContainQuery(string query)
        {
            // A match is either side equal to the whole trimmed query. It is also a match when the
            // query's two sub-queries from GetSubQuery (true and false) equal the left and right
            // queries in either order.
            return (query.Trim().ToLower() == this.LeftQuery.ToLower())
                || (query.Trim().ToLower() == this.RightQuery.ToLower())
                || (TextHelper.GetSubQuery(query, true) == this.LeftQuery.ToLower()
                    && TextHelper.GetSubQuery(query, false) == this.RightQuery.ToLower()
                || TextHelper.GetSubQuery(query, false) == this.LeftQuery.ToLower()
                    && TextHelper.GetSubQuery(query, true) == this.RightQuery.ToLower());
        }

        public override string Query
        {
            get
            {
                // Built from the raw queries rather than from LeftTitle and RightTitle, so an
                // empty side stays empty here while Title shows DEFAULT_TITLE.
                return  string.Format(TITLE_FORMAT, this.LeftQuery, this.RightQuery);
            }
            internal set
            {
               
            }
        }

        }

}
