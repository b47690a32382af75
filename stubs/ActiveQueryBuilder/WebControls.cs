// Stands in for Active Query Builder's ASP.NET controls: the query builder control (the table list
// and the query), the SQL editor (a text box posting the query back into its query builder) and the
// status bar.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control
{
    public class QueryBuilderControl : WebControl
    {
        public QueryBuilderControl()
        {
            QueryBuilder = new QueryBuilder();
        }

        public QueryBuilder QueryBuilder { get; private set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<ul class='qb-tables'>");
            foreach (string table in QueryBuilder.Tables)
            {
                writer.Write("<li>" + HttpUtility.HtmlEncode(table) + "</li>");
            }
            writer.Write("</ul>");
        }
    }

    public class SqlEditor : WebControl, IPostBackDataHandler
    {
        private string sql = "";

        /// <summary>
        /// The ID of the QueryBuilderControl whose query this editor shows and sets.
        /// </summary>
        public string QueryBuilderControlID { get; set; }

        public string SQL
        {
            get { return sql; }
            set
            {
                sql = value ?? "";
                Builder.QueryBuilder.SQL = sql;
            }
        }

        private QueryBuilderControl Builder
        {
            get { return (QueryBuilderControl)NamingContainer.FindControl(QueryBuilderControlID); }
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            SQL = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea id='sql-code' name='" + UniqueID + "' rows='12' cols='100'>" + HttpUtility.HtmlEncode(sql) + "</textarea>");
        }
    }

    public class StatusMessage
    {
        public string Text { get; set; }
        public MessageObjectType Type { get; set; }
    }

    public class StatusBar : WebControl
    {
        public StatusBar()
        {
            Message = new StatusMessage();
        }

        public StatusMessage Message { get; private set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<span id='qb-ui-editor-statusbar-message' class='" + Message.Type + "'>" + HttpUtility.HtmlEncode(Message.Text) + "</span>");
        }
    }
}
