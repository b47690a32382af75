/*
 * Every database call here picks between SQL Server (SqlClient) and SQL Server Compact
 * (SqlServerCe) objects by reading the boolean Application["IsSqlServer"]. The objects are handed
 * out behind the IDbConnection, IDbCommand and DbDataAdapter abstractions. Higher-level helpers
 * open a connection from Application["connectionstring"], build a command through the factory
 * methods, copy the caller's parameters onto it, and then fill a DataTable or run a scalar or
 * non-query. Named queries are read from tsysDBObjects and cached as text in the
 * Application["DBObjects"] Hashtable, keyed by lower-cased name. When no parameters are passed,
 * query-string keys starting with "@" become command parameters. Every method reads
 * HttpContext.Current, so each one needs a live request whose Application holds those entries.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.Security.Authentication;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Linq;
using System.Xml.Linq;
using System.IO.Compression;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;

namespace GARTATRO
{
	/// <summary>
	/// Holds no state of its own; everything shared lives in HttpContext Application and Session
	/// entries that are set up elsewhere.
	/// </summary>
	public static class DB
	{
		/// <summary>
		/// Every method repeats this provider test. Unboxing a missing Application["IsSqlServer"]
		/// entry to bool throws NullReferenceException.
		/// </summary>
		public static IDbCommand NewDbCommand()
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				return new System.Data.SqlClient.SqlCommand();
			}
			else
			{
				return new SqlCeCommand();
			}
		}

		/// <summary>
		/// theConnection must be of the provider type chosen by the flag, or the cast throws
		/// InvalidCastException. The command is bound to the connection but nothing is opened here.
		/// </summary>
		public static IDbCommand NewDbCommand(string strCommandText, IDbConnection theConnection)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theCommand = new System.Data.SqlClient.SqlCommand(strCommandText, (System.Data.SqlClient.SqlConnection)theConnection);
				// CommandTimeout is in seconds, so SQL Server commands may run for 6000 s, which
				// is 100 minutes. In the Compact branch it is 0, which ADO.NET reads as no time
				// limit.
				theCommand.CommandTimeout = 6000;
				return theCommand;
            }
			else
			{
				var theCommand = new SqlCeCommand(strCommandText, (SqlCeConnection)theConnection);
				theCommand.CommandTimeout = 0;
				return theCommand;
            }
		}

		/// <summary>
		/// This is the same as the two-argument overload but also sets CommandType. For example,
		/// CommandType.StoredProcedure makes strCommandText name a procedure.
		/// </summary>
		public static IDbCommand NewDbCommand(string strCommandText, IDbConnection theConnection, System.Data.CommandType commandType)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theCommand = new System.Data.SqlClient.SqlCommand(strCommandText, (System.Data.SqlClient.SqlConnection)theConnection);
				theCommand.CommandTimeout = 6000;
				theCommand.CommandType = commandType;
				return theCommand;
			}
			else
			{
				var theCommand = new SqlCeCommand(strCommandText, (SqlCeConnection)theConnection);
				theCommand.CommandTimeout = 0;
				theCommand.CommandType = commandType;
				return theCommand;
			}
		}

		/// <summary>
		/// Builds a command with no connection. The caller must set Connection before executing it.
		/// </summary>
		public static IDbCommand NewDbCommand(string strCommandText)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theCommand = new System.Data.SqlClient.SqlCommand(strCommandText);
				theCommand.CommandTimeout = 6000;
				return theCommand;
			}
			else
			{
				var theCommand = new SqlCeCommand(strCommandText);
				theCommand.CommandTimeout = 0;
				return theCommand;
			}
		}

		public static IDbConnection NewDbConnection(string strConnection)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				return new System.Data.SqlClient.SqlConnection(strConnection);
			}
			else
			{
				return new SqlCeConnection(strConnection);
			}
		}

		/// <summary>
		/// String values get an explicit NVarChar type. The int and object overloads below let the
		/// provider infer the type from the value.
		/// </summary>
		public static IDbDataParameter NewDBParameter(string name, string value)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theParam = new System.Data.SqlClient.SqlParameter(name, SqlDbType.NVarChar);
				theParam.Value = value;
				return theParam;
			}
			else
			{
				var theParam = new SqlCeParameter(name, SqlDbType.NVarChar);
				theParam.Value = value;
				return theParam;
			}
		}

		public static IDbDataParameter NewDBParameter(string name, int value)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theParam = new System.Data.SqlClient.SqlParameter(name, value);
				return theParam;
			}
			else
			{
				var theParam = new SqlCeParameter(name, value);
				return theParam;
			}
		}

		public static IDbDataParameter NewDBParameter(string name, object value)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theParam = new System.Data.SqlClient.SqlParameter(name, value);
				return theParam;
			}
			else
			{
				var theParam = new SqlCeParameter(name, value);
				return theParam;
			}
		}
		public static IDbConnection NewDbConnection()
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				return new System.Data.SqlClient.SqlConnection();
			}
			else
			{
				return new SqlCeConnection();
			}
		}

		public static System.Data.Common.DbDataAdapter NewDbDataAdapter()
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				return new System.Data.SqlClient.SqlDataAdapter();
			}
			else
			{
				return new System.Data.SqlServerCe.SqlCeDataAdapter();
			}
		}

		/// <summary>
		/// The caller's parameter object is never attached itself. Only its name and value are
		/// copied into a new provider parameter, whose type is inferred again from the value.
		/// command must be of the chosen provider's type.
		/// </summary>
		public static void AddParameterWithValue(System.Data.Common.DbCommand command, string parameterName, object parameterValue)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				var theParam = new SqlParameter(parameterName, parameterValue);
				((System.Data.SqlClient.SqlCommand)command).Parameters.Add(theParam);
			}
			else
			{
				var theParam = new SqlCeParameter(parameterName, parameterValue);
				((SqlCeCommand)command).Parameters.Add(theParam);
			}
		}

		/// <summary>
		/// Removes the parameter named parameterName from the command's collection, with the same
		/// provider split as the add method.
		/// </summary>
		public static void DeleteParameterWithValue(System.Data.Common.DbCommand command, string parameterName, object parameterValue)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				((System.Data.SqlClient.SqlCommand)command).Parameters.RemoveAt(parameterName);
			}
			else
			{
				((SqlCeCommand)command).Parameters.RemoveAt(parameterName);
			}
		}

		/// <summary>
		/// Resolves objName to stored SQL text, using the DBObjects cache first and tsysDBObjects
		/// second. It runs that text on a fresh connection and returns the first column of the
		/// first row. With no rows the result is null, and a NULL value comes back as DBNull.
		/// </summary>
		public static object ExecuteScalarObject(string objName, params object[] parameterValues)
		{
			string commandText;
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				sqlConn.Open();
				// The cache key is lower-cased, so "Sales" and "SALES" share one entry. The
				// database lookup below still uses the name as given.
				if (((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).ContainsKey(objName.ToLowerInvariant()))
				{
					commandText = ((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"])[objName.ToLowerInvariant()].ToString();
				}
				else
				{
					var dt = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", objName));
					// If no row matches objName, Rows[0] throws IndexOutOfRangeException before
					// anything is cached.
					commandText = dt.Rows[0]["query"].ToString();
					// Another request may add the same key between the ContainsKey test and this
					// Add. Hashtable.Add then throws ArgumentException, which is ignored, and the
					// existing entry stays.
					try
					{
						((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).Add(objName.ToLowerInvariant(), commandText);
					}
					catch
					{
					}

				}
				var theCommand = (System.Data.Common.DbCommand)DB.NewDbCommand(commandText, sqlConn);
				// Explicit parameters win. Only when none are passed is the query string searched
				// for parameters.
				if (parameterValues.Length > 0)
				{
					// Each element of parameterValues must be a DbParameter, as NewDBParameter
					// returns, or the foreach cast throws InvalidCastException.
					foreach (System.Data.Common.DbParameter param in parameterValues)
					{
						DB.AddParameterWithValue(theCommand, param.ParameterName, param.Value);
					}
				}
				else
				{
					foreach (string s in System.Web.HttpContext.Current.Request.QueryString)
					{
						// Only keys beginning with "@" are used. For example, "?@id=5&page=2" adds
						// @id with the string "5" and ignores page. Request.Params also searches
						// form, cookie and server-variable collections under the same key.
						if (s != null && s.Length > 0 && s.Substring(0, 1) == "@")
						{
							DB.AddParameterWithValue(theCommand, s, System.Web.HttpContext.Current.Request.Params[s]);
						}
					}
				}
				var obj = theCommand.ExecuteScalar();
				sqlConn.Close();
				return obj;
			}
		}

		/// <summary>
		/// Runs commandText on a connection the caller supplies, which lets the named-query helpers
		/// reuse their open connection for the tsysDBObjects lookup.
		/// </summary>
		public static System.Data.DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, params object[] parameterValues)
		{
			System.Data.Common.DbDataAdapter thisDataAdapter;
			var theDataset = new System.Data.DataTable();
			thisDataAdapter = NewDbDataAdapter();
			try
			{
				thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);
				foreach (System.Data.Common.DbParameter param in parameterValues)
				{
					AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
				}
				try
				{
					// DbDataAdapter.Fill opens a closed connection for the call and closes it
					// again. An already open connection is left open.
					thisDataAdapter.Fill(theDataset);
				}
				catch (Exception ex)
				{
					// The new exception's message is the SQL text followed by the provider
					// message. For example, "select x from t Invalid column name 'x'." The
					// original exception is not attached as InnerException.
					Exception exp2 = new Exception(commandText + " " + ex.Message);
					throw exp2;
				}
			}
			finally
			{
				if (thisDataAdapter != null)
				{
					thisDataAdapter.Dispose();
				}
			}
			return theDataset;
		}

		/// <summary>
		/// Returns the server name from the SQL Server connection string. In Compact mode it
		/// returns the empty string.
		/// </summary>
		public static string GetDataSource()
		{
			string ds = "";
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Application["connectionstring"].ToString());
				ds = sb.DataSource;
			}
			return ds;
		}

		/// <summary>
		/// Opens its own connection from Application["connectionstring"]. The using block disposes
		/// that connection when the table is returned or an exception escapes.
		/// </summary>
		public static System.Data.DataTable ExecuteDataset(string commandText, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				var theDataset = new System.Data.DataTable();
				thisDataAdapter = NewDbDataAdapter();
				try
				{
					sqlConn.Open();
					thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);
					foreach (System.Data.Common.DbParameter param in parameterValues)
					{
						AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
					}
					try
					{
						thisDataAdapter.Fill(theDataset);
					}
					catch (Exception ex)
					{
						Exception exp2 = new Exception(commandText + " " + ex.Message);
						throw exp2;
					}

				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}

				}
				return theDataset;
			}
		}

		/// <summary>
		/// Returns one page of rows. Fill skips start rows (counted from zero) and keeps at most
		/// length rows. For example, start 20 and length 10 returns rows 21 to 30. The skipped rows
		/// are still read from the server.
		/// </summary>
		public static System.Data.DataTable ExecuteDataset(string commandText, int start, int length, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				var theDataset = new System.Data.DataSet();
				thisDataAdapter = NewDbDataAdapter();
				try
				{
					sqlConn.Open();
					thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);
					foreach (System.Data.Common.DbParameter param in parameterValues)
					{
						AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
					}
					try
					{
						thisDataAdapter.Fill(theDataset, start, length, "results");
					}
					catch (Exception ex)
					{
						Exception exp2 = new Exception(commandText + " " + ex.Message);
						throw exp2;
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}

				}
				// Fill names the table "results", so this returns that table. The table exists
				// even when the page is empty.
				return theDataset.Tables["results"];
			}
		}

		/// <summary>
		/// Opens the connection only after all parameters are added. The finally block closes it
		/// even if execution throws.
		/// </summary>
		public static void ExecuteNonQuery(string commandText, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				using (IDbCommand theCommand = DB.NewDbCommand(commandText, sqlConn))
				{
					foreach (System.Data.Common.DbParameter param in parameterValues)
					{
						AddParameterWithValue((System.Data.Common.DbCommand)theCommand, param.ParameterName, param.Value);
					}
					try
					{
						sqlConn.Open();
						theCommand.ExecuteNonQuery();
					}
					finally
					{
						sqlConn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Runs an insert and returns the identity value that the same connection produced.
		/// </summary>
		public static void ExecuteInsert(string commandText, out int id, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				IDbCommand theCommand = NewDbCommand(commandText, sqlConn);
				// @@IDENTITY is scoped to the connection, so it must run on sqlConn after the
				// insert and before the connection closes.
				IDbCommand IDCommand = NewDbCommand("SELECT @@IDENTITY", sqlConn);

				foreach (System.Data.Common.DbParameter param in parameterValues)
				{
					AddParameterWithValue((System.Data.Common.DbCommand)theCommand, param.ParameterName, param.Value);
				}
				try
				{
					sqlConn.Open();

					theCommand.ExecuteNonQuery();
					// The scalar is parsed through its string form. A value outside the int range
					// makes int.Parse throw OverflowException.
					id = int.Parse(IDCommand.ExecuteScalar().ToString());


				}
				finally
				{
					sqlConn.Dispose();
					theCommand.Dispose();
					IDCommand.Dispose();
				}

			}
		}

		/// <summary>
		/// Returns the SQL text of a report and, through title, its tsysreports.reporttitle looked
		/// up by reportquery. The title is null when no row matches, because ExecuteScalar then
		/// returns null.
		/// </summary>
		public static string GetReportSQL(string reportname, out string title)
		{
			string sqlcommand = "";
			string sqlTitle = "select reporttitle from tsysreports where reportquery=@reportquery";
			title = (string)DB.ExecuteScalar(sqlTitle, DB.NewDBParameter("@reportquery", reportname));
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				try
				{
					// sp_helptext returns an object's definition as rows of a "text" column, and
					// the loop concatenates them in order.
					var dt = ExecuteDataset("EXEC sp_helptext @reportname", DB.NewDBParameter("@reportname", reportname));

					foreach (System.Data.DataRow dr in dt.Rows)
					{
						sqlcommand = sqlcommand ?? "";
						sqlcommand += dr["text"].ToString();
					}
					// Keeps everything from the first "select", ignoring case. For example,
					// "CREATE VIEW v AS SELECT a FROM t" becomes "SELECT a FROM t". With no
					// "select", at is -1, Remove throws, and the catch returns "".
					int at = sqlcommand.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
					sqlcommand = sqlcommand.Remove(0, at);
				}
				catch (Exception)
				{
					sqlcommand = "";
				}
			}
			else
			{
				// In Compact mode the text comes from tsysDBObjects. A missing row makes Rows[0]
				// throw IndexOutOfRangeException, which reaches the caller.
				var dt = ExecuteDataset("select query from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", reportname));
				sqlcommand = dt.Rows[0]["query"].ToString();
				dt.Dispose();
			}
			return sqlcommand;
		}

		/// <summary>
		/// This is the paged form of the named-query helper: the same cache lookup and parameter
		/// rules, with Fill limited to start and length as in the paged ExecuteDataset.
		/// </summary>
		public static System.Data.DataTable ExecuteObject(string objName, int start, int length, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				string commandText;
				var theDataset = new System.Data.DataSet();
				thisDataAdapter = NewDbDataAdapter();
				try
				{
					sqlConn.Open();
					if (((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).ContainsKey(objName.ToLowerInvariant()))
					{
						commandText = ((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"])[objName.ToLowerInvariant()].ToString();
					}
					else
					{
						System.Data.DataTable dt = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", objName));
						// An unknown name throws "Cannot find query : " plus the name. Nothing is
						// cached for that name.
						if (dt.Rows.Count > 0)
						{
							commandText = dt.Rows[0]["query"].ToString();
						}
						else
						{
							Exception ex = new Exception("Cannot find query : " + objName);
							throw ex;
						}
						try
						{
							((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).Add(objName.ToLowerInvariant(), commandText);
						}
						catch
						{
						}
						dt.Dispose();
					}
					thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);

					if (parameterValues.Length > 0)
					{
						foreach (System.Data.Common.DbParameter param in parameterValues)
						{
							AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
						}
					}
					else
					{
						foreach (string s in System.Web.HttpContext.Current.Request.QueryString)
						{
							if (s != null && s.Length > 0 && s.Substring(0, 1) == "@")
							{
								AddParameterWithValue(thisDataAdapter.SelectCommand, s, System.Web.HttpContext.Current.Request.Params[s]);
							}
						}
					}

					try
					{
						thisDataAdapter.Fill(theDataset, start, length, "results");
					}
					catch (Exception ex)
					{
						// Errors are prefixed with the object name rather than the SQL text.
						Exception exp2 = new Exception(objName + " " + ex.Message);
						throw exp2;
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}
				}
				return theDataset.Tables["results"];
			}
		}

		/// <summary>
		/// Runs a named query with no paging and returns all its rows. Lookup, caching and
		/// parameter rules match ExecuteObject.
		/// </summary>
		public static System.Data.DataTable ExecuteObjectTotal(string objName, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				string commandText;
				var theDataset = new System.Data.DataTable();
				thisDataAdapter = NewDbDataAdapter();
				try
				{
					sqlConn.Open();
					if (((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).ContainsKey(objName.ToLowerInvariant()))
					{
						commandText = ((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"])[objName.ToLowerInvariant()].ToString();
					}
					else
					{
						System.Data.DataTable dt = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", objName));
						if (dt.Rows.Count > 0)
						{
							commandText = dt.Rows[0]["query"].ToString();
						}
						else
						{
							Exception ex = new Exception("Cannot find query : " + objName);
							throw ex;
						}
						try
						{
							((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).Add(objName.ToLowerInvariant(), commandText);
						}
						catch
						{
						}
						dt.Dispose();
					}
					thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);
					if (parameterValues.Length > 0)
					{
						foreach (System.Data.Common.DbParameter param in parameterValues)
						{
							AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
						}
					}
					else
					{
						foreach (string s in System.Web.HttpContext.Current.Request.QueryString)
						{
							if (s != null && s.Length > 0 && s.Substring(0, 1) == "@")
							{
								AddParameterWithValue(thisDataAdapter.SelectCommand, s, System.Web.HttpContext.Current.Request.Params[s]);
							}
						}
					}

					try
					{
						thisDataAdapter.Fill(theDataset);
					}
					catch (Exception ex)
					{
						Exception exp2 = new Exception(objName + " " + ex.Message);
						throw exp2;
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}
				}
				return theDataset;
			}
		}

		/// <summary>
		/// Runs a named query and returns every row. It throws on an unknown name and on any fill
		/// error.
		/// </summary>
		public static System.Data.DataTable ExecuteObject(string objName, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				string commandText;
				var theDataset = new System.Data.DataTable();
				thisDataAdapter = NewDbDataAdapter();
				try
				{
					sqlConn.Open();
					if (((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).ContainsKey(objName.ToLowerInvariant()))
					{
						commandText = ((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"])[objName.ToLowerInvariant()].ToString();
					}
					else
					{
						System.Data.DataTable dt = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", objName));
						if (dt.Rows.Count > 0)
						{
							commandText = dt.Rows[0]["query"].ToString();
						}
						else
						{
							Exception ex = new Exception("Cannot find query : " + objName);
							throw ex;
						}
						try
						{
							((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).Add(objName.ToLowerInvariant(), commandText);
						}
						catch
						{
						}
						dt.Dispose();
					}
					thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);
					if (parameterValues.Length > 0)
					{
						foreach (System.Data.Common.DbParameter param in parameterValues)
						{
							AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
						}
					}
					else
					{
						foreach (string s in System.Web.HttpContext.Current.Request.QueryString)
						{
							if (s != null && s.Length > 0 && s.Substring(0, 1) == "@")
							{
								AddParameterWithValue(thisDataAdapter.SelectCommand, s, System.Web.HttpContext.Current.Request.Params[s]);
							}
						}
					}

					try
					{
						thisDataAdapter.Fill(theDataset);
					}
					catch (Exception ex)
					{
						Exception exp2 = new Exception(objName + " " + ex.Message);
						throw exp2;
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}
				}
				return theDataset;
			}
		}

		/// <summary>
		/// Checks that commandText compiles against the current database. SchemaOnly returns only
		/// column metadata, so no rows are read. Any provider error propagates to the caller.
		/// </summary>
		public static void TestCommand(string commandText)
		{
			if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
			{
				using (var sqlConn = new System.Data.SqlClient.SqlConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
				{
					var sqlComm = new System.Data.SqlClient.SqlCommand(commandText, sqlConn);
					try
					{
						sqlConn.Open();
						sqlComm.ExecuteReader(System.Data.CommandBehavior.SchemaOnly);
					}
					finally
					{
						sqlConn.Close();
						sqlComm.Dispose();
						sqlComm = null;
					}
				}
			}
			else
			{
				using (var sqlConn = new System.Data.SqlServerCe.SqlCeConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
				{
					var sqlComm = new System.Data.SqlServerCe.SqlCeCommand(commandText, sqlConn);
					try
					{
						sqlConn.Open();
						sqlComm.ExecuteReader(CommandBehavior.SchemaOnly);
					}
					finally
					{
						sqlComm.Dispose();
						sqlComm = null;
					}
				}
			}
		}

		/// <summary>
		/// This variant reports problems through errorText instead of throwing. On failure it
		/// returns an empty DataTable.
		/// </summary>
		public static System.Data.DataTable ExecuteObject(string objName, out string errorText, params object[] parameterValues)
		{
			// Strips the name to the characters the pattern allows before it is used as a cache
			// key or lookup value. For example, "Sales;Report!" becomes "SalesReport".
			objName = Regex.Replace(objName, @"[^a-zA-Z0-9-_ ]", "");
			string commandText;
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				var theDataset = new System.Data.DataTable();
				thisDataAdapter = DB.NewDbDataAdapter();
				try
				{
					errorText = "";
					sqlConn.Open();
					if (((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).ContainsKey(objName.ToLowerInvariant()))
					{
						commandText = ((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"])[objName.ToLowerInvariant()].ToString();
					}
					else
					{
						System.Data.DataTable dt = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", objName));
						if (dt.Rows.Count > 0)
						{
							commandText = dt.Rows[0]["query"].ToString();
						}
						else
						{
							errorText = "Cannot find query : " + objName;
							commandText = "";
						}

						// An unknown name leaves commandText empty, and only non-empty text is
						// cached.
						if (commandText != "")
						{
							try
							{
								((Hashtable)System.Web.HttpContext.Current.Application["DBObjects"]).Add(objName.ToLowerInvariant(), commandText);
							}
							catch
							{
							}
						}

						dt.Dispose();
					}
					// Any query whose text mentions tsyscredentials or tsysconfig, in any letter
					// case, is refused with "Report not allowed." and is never executed.
					if (commandText.IndexOf("tsyscredentials", StringComparison.InvariantCultureIgnoreCase) >= 0 || (commandText.IndexOf("tsysconfig", StringComparison.InvariantCultureIgnoreCase) >= 0))
					{
						errorText = "Report not allowed.";
					}
					// The command runs only when neither the lookup nor the table check produced
					// an error.
					if (errorText == "")
					{
						thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)DB.NewDbCommand(commandText, sqlConn);
						if (parameterValues.Length > 0)
						{
							foreach (System.Data.Common.DbParameter param in parameterValues)
							{
								AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
							}
						}
						else
						{
							foreach (string s in System.Web.HttpContext.Current.Request.QueryString)
							{
								if (s != null && s.Length > 0 && s.Substring(0, 1) == "@")
								{
									AddParameterWithValue(thisDataAdapter.SelectCommand, s, System.Web.HttpContext.Current.Request.Params[s]);
								}
							}
						}

						try
						{
							thisDataAdapter.Fill(theDataset);
						}
						catch (Exception ex)
						{
							// Here the message carries only the provider text, without the object
							// name or SQL.
							errorText = ex.Message;
						}
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}

				}
				return theDataset;
			}
		}

		/// <summary>
		/// Fetches a report's SQL, applies the same tsyscredentials/tsysconfig refusal, and fills a
		/// table. Errors go to errorText. Unlike the named-query helpers, it never reads the cache
		/// and never falls back to query-string parameters.
		/// </summary>
		public static System.Data.DataTable ExecuteReport(string objName, out string errorText, params object[] parameterValues)
		{
			errorText = "";
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				string commandText;
				var theDataset = new System.Data.DataTable();
				thisDataAdapter = DB.NewDbDataAdapter();
				try
				{
					commandText = "";
					sqlConn.Open();
					if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
					{
						string title = "";
						// GetReportSQL opens its own connections rather than using sqlConn. If it
						// returns "", errorText stays empty, the empty command fails in Fill, and
						// the provider message lands in errorText.
						commandText = GetReportSQL(objName, out title);
					}
					else
					{
						System.Data.DataTable dt = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", objName));
						if (dt.Rows.Count == 0)
						{
							errorText = "Report cannot be found.";
						}
						else
						{
							commandText = dt.Rows[0]["query"].ToString();
						}
						dt.Dispose();
					}
					if (commandText.IndexOf("tsyscredentials", StringComparison.InvariantCultureIgnoreCase) >= 0 || (commandText.IndexOf("tsysconfig", StringComparison.InvariantCultureIgnoreCase) >= 0))
					{
						errorText = "Report not allowed.";
					}
					if (errorText == "")
					{
						thisDataAdapter.SelectCommand = (System.Data.Common.DbCommand)NewDbCommand(commandText, sqlConn);
						foreach (System.Data.Common.DbParameter param in parameterValues)
						{
							AddParameterWithValue(thisDataAdapter.SelectCommand, param.ParameterName, param.Value);
						}
						try
						{
							thisDataAdapter.Fill(theDataset);
						}
						catch (Exception ex)
						{
							errorText = ex.Message;
						}
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}

				}
				return theDataset;
			}
		}

		/// <summary>
		/// Stores the latest row count, with the server's current time as lastrun. getdate() is
		/// evaluated by the database, not by this process.
		/// </summary>
		public static void UpdateReportTotal(string reportquery, int total)
		{
			DB.ExecuteNonQuery("update tsysreports set total=@total, lastrun=getdate() where reportquery=@reportquery", DB.NewDBParameter("@total", total), DB.NewDBParameter("@reportquery", reportquery));
		}

		/// <summary>
		/// Returns the report's row count, or -1 when an error is reported through errorText. A
		/// stored total is reused while it is fresh enough; otherwise the count is recomputed and
		/// saved.
		/// </summary>
		public static int GetReportTotal(string reportquery, out string errorText)
		{
			// Requires a Session["Webuser"] of type WebUser. Its refreshreporttotal value is the
			// freshness window in minutes, and 0 or less always recounts.
			int refreshreporttotal = ((WebUser)System.Web.HttpContext.Current.Session["Webuser"]).refreshreporttotal;
			errorText = "";
			int total = -1;

			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				System.Data.Common.DbDataAdapter thisDataAdapter;
				string commandText;
				thisDataAdapter = DB.NewDbDataAdapter();
				try
				{
					commandText = "";
					sqlConn.Open();
					bool NeedCount;
					NeedCount = false;
					if (refreshreporttotal > 0)
					{
						// The window is concatenated into the SQL as an int. For example, with
						// refreshreporttotal 15 and lastrun 10 minutes ago, the stored total is
						// reused; at 20 minutes ago no row matches and a recount follows.
						System.Data.DataTable dt = ExecuteDataset(sqlConn, "select total, lastrun from tsysreports where reportquery=@reportquery and lastrun > DateAdd(mi, -" + refreshreporttotal.ToString() + ", GetDate())", DB.NewDBParameter("@reportquery", reportquery));
						if (dt.Rows.Count == 0)
						{
							NeedCount = true;
						}
						else
						{
							total = Convert.ToInt32(dt.Rows[0]["total"]);
						}
					}
					else
					{
						NeedCount = true;
					}
					if (NeedCount)
					{
						if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
						{
							// On SQL Server the report name is treated as a table or view name and
							// bracket-quoted, with "]" doubled. For example, "a]b" becomes
							// "[a]]b]".
							commandText = "select * from [" + (reportquery ?? "").Replace("]", "]]") + "]";
						}
						else
						{
							commandText = "select [query] from tsysDBObjects where DBobjName=@DBobjName";
							System.Data.DataTable dt = ExecuteDataset(sqlConn, commandText, DB.NewDBParameter("@DBobjName", reportquery));
							if (dt.Rows.Count == 0)
							{
								errorText = "Report cannot be found.";
							}
							else
							{
								commandText = dt.Rows[0]["query"].ToString();
							}
							dt.Dispose();
						}

						if (errorText == "")
						{
							// Wraps the report SQL as a derived table. For example, "select * from
							// [v]" becomes "select count(*) as total from (select * from [v])
							// tmptable".
							commandText = "select count(*) as total from (" + commandText + ") tmptable";
							try
							{
								// This overload converts the scalar with Convert.ToInt32. A
								// failure lands in errorText, and total keeps the -1 it was given
								// at the start.
								total = ExecuteScalar(sqlConn, commandText);
							}
							catch (Exception ex)
							{
								errorText = ex.Message;
							}
							// The stored total and lastrun are rewritten only after a successful count.
							if (errorText == "")
							{
								UpdateReportTotal(reportquery, total);
							}
						}
					}
				}
				finally
				{
					if (thisDataAdapter != null)
					{
						thisDataAdapter.Dispose();
					}

				}
			}

			return total;
		}

		/// <summary>
		/// Runs a non-query on a connection the caller owns and has already opened. The command is
		/// disposed, but the connection is left as it is.
		/// </summary>
		public static void ExecuteNonQuery(IDbConnection sqlConn, string commandText, params object[] parameterValues)
		{
			var thisCommand = (System.Data.Common.DbCommand)DB.NewDbCommand(commandText, sqlConn);
			foreach (System.Data.Common.DbParameter param in parameterValues)
			{
				AddParameterWithValue(thisCommand, param.ParameterName, param.Value);
			}
			try
			{
				thisCommand.ExecuteNonQuery();
			}
			finally
			{
				thisCommand.Dispose();
			}
			thisCommand = null;
		}

		/// <summary>
		/// Runs a scalar on an open caller connection. On a SqlException it stores ex.ErrorCode in
		/// errorcode and returns null. Errors from the Compact provider are not SqlException and
		/// propagate.
		/// </summary>
		public static object ExecuteScalar(IDbConnection sqlConn, string commandText, ref int errorcode, params object[] parameterValues)
		{
			var thisCommand = (System.Data.Common.DbCommand)DB.NewDbCommand(commandText, sqlConn);
			object objresult = null;
			foreach (System.Data.Common.DbParameter param in parameterValues)
			{
				AddParameterWithValue(thisCommand, param.ParameterName, param.Value);
			}
			try
			{
				objresult = thisCommand.ExecuteScalar();
			}
			catch (SqlException ex)
			{
				errorcode = ex.ErrorCode;
			}
			thisCommand.Dispose();
			thisCommand = null;
			return objresult;
		}

		/// <summary>
		/// Runs a scalar on a fresh connection. A SqlException is swallowed and null is returned,
		/// while other exception types propagate. A query with no rows also yields null.
		/// </summary>
		public static object ExecuteScalar(string commandText, params object[] parameterValues)
		{
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				sqlConn.Open();
				var thisCommand = (System.Data.Common.DbCommand)DB.NewDbCommand(commandText, sqlConn);
				object objresult = null;
				foreach (System.Data.Common.DbParameter param in parameterValues)
				{
					AddParameterWithValue(thisCommand, param.ParameterName, param.Value);
				}
				try
				{
					objresult = thisCommand.ExecuteScalar();
				}
				catch (SqlException)
				{
				}
				finally
				{
					thisCommand.Dispose();
					thisCommand = null;
				}
				return objresult;
			}
		}

		/// <summary>
		/// Returns the first cell as an int. Convert.ToInt32 turns a null result (no rows) into 0
		/// and throws InvalidCastException on DBNull. Exceptions propagate after the command is
		/// disposed.
		/// </summary>
		public static int ExecuteScalar(IDbConnection sqlConn, string commandText, params object[] parameterValues)
		{
			var thisCommand = (System.Data.Common.DbCommand)DB.NewDbCommand(commandText, sqlConn);
			int objint = -1;
			foreach (System.Data.Common.DbParameter param in parameterValues)
			{
				AddParameterWithValue(thisCommand, param.ParameterName, param.Value);
			}
			try
			{
				objint = Convert.ToInt32(thisCommand.ExecuteScalar());
			}
			finally
			{
				thisCommand.Dispose();
			}
			return objint;
		}

		#region ActiveQB Cache Datatable
		/// <summary>
		/// A cache slot that pairs a result table with the time it was loaded.
		/// </summary>
		private sealed class dv
		{
			public System.Data.DataTable dt;
			/// <summary>
			/// Starts one day in the past, so a new slot counts as stale on its first use unless
			/// waitSeconds is at least 86400.
			/// </summary>
			public DateTime dtime = DateTime.Now.AddDays(-1);
		}

		/// <summary>
		/// Returns a table cached in Application[uniqueName], reloading it once it is older than
		/// waitSeconds. The slot is keyed only by uniqueName, so callers with different parameters
		/// need different names.
		/// </summary>
		public static System.Data.DataTable GetDataFromCache(bool isObject, int waitSeconds, string uniqueName, string objName, params object[] parameterValues)
		{
			if (System.Web.HttpContext.Current.Application[uniqueName] == null)
			{
				System.Web.HttpContext.Current.Application[uniqueName] = new dv();
			}
			dv DataSet = (dv)System.Web.HttpContext.Current.Application[uniqueName];
			// Fresh means loaded within the last waitSeconds. For example, with waitSeconds 60, a
			// table loaded 30 s ago is returned and one loaded 90 s ago is reloaded.
			if (DataSet.dtime >= System.DateTime.Now.AddSeconds(-waitSeconds))
			{
				return DataSet.dt;
			}
			// isObject selects a named query (ExecuteObject); otherwise objName is run as SQL text
			// through ExecuteDataset.
			if (isObject)
			{
				DataSet.dt = ExecuteObject(objName, parameterValues);
				DataSet.dtime = System.DateTime.Now;
				System.Web.HttpContext.Current.Application[uniqueName] = DataSet;
			}
			else
			{
				DataSet.dt = ExecuteDataset(objName, parameterValues);
				DataSet.dtime = System.DateTime.Now;
				System.Web.HttpContext.Current.Application[uniqueName] = DataSet;
			}
			return DataSet.dt;
		}
		#endregion

		/// <summary>
		/// Reports whether the configured connection string can be opened. On failure it returns
		/// false with the provider's message in errormessage.
		/// </summary>
		public static bool Connectionsuccess(out string errormessage)
		{
			errormessage = "";
			using (IDbConnection sqlConn = DB.NewDbConnection(System.Web.HttpContext.Current.Application["connectionstring"].ToString()))
			{
				try
				{
					sqlConn.Open();
					sqlConn.Close();
					sqlConn.Dispose();
				}
				catch (Exception ex)
				{
					errormessage = ex.Message;
					sqlConn.Close();
					sqlConn.Dispose();
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads schemaversion from the first tsysconfig row and returns true when it is 20 or
		/// more. For example, 25 gives true and 19 gives false. An empty table gives false.
		/// </summary>
		public static bool IsVersion50()
		{
			System.Data.DataTable dt = ExecuteDataset("select schemaversion from tsysconfig");
			if (dt.Rows.Count > 0)
			{
				if (dt.Rows[0]["schemaversion"] != null)
				{
					if (Convert.ToInt32(dt.Rows[0]["schemaversion"]) >= 20)
						return true;
					else
						return false;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
	}
}
