using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CompactToServer
{
    /// <summary>
    /// Picks the target SQL Server and builds the connection string to its ralvorixdb database.
    /// connectionstring stays empty when the dialog is cancelled.
    /// </summary>
    public partial class SelectServer : Form
    {
        public string connectionstring = "";

        private readonly TextBox server;

        public SelectServer(TextBox server, ref string current)
        {
            InitializeComponent();

            this.server = server;
            txtServerName.Text = server.Text;

            // The login of the current connection, if any, is offered again.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(current);
            rbSqlAuth.Checked = builder.UserID != "";
            txtUser.Text = builder.UserID;
        }

        private void rbSqlAuth_CheckedChanged(object sender, EventArgs e)
        {
            txtUser.Enabled = txtPassword.Enabled = rbSqlAuth.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The copy works on the database named ralvorixdb.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = txtServerName.Text;
            builder.InitialCatalog = "ralvorixdb";
            builder.IntegratedSecurity = !rbSqlAuth.Checked;
            if (rbSqlAuth.Checked)
            {
                builder.UserID = txtUser.Text;
                builder.Password = txtPassword.Text;
            }

            connectionstring = builder.ConnectionString;
            server.Text = txtServerName.Text;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
