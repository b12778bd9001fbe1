/*
 * Runs a SQL query through a SqlDataAdapter into a DataTable; the methods differ only in where the
 * command timeout comes from.
 */
using System.Data;
using System.Data.SqlClient;

namespace DataAccess
{
	internal class SqlDataHelper
	{
		public static DataTable QueryTable(string query, string connectionString)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(query, connectionString);
			// Timeout is in seconds, so a query may run for about eight minutes.
			adapter.SelectCommand.CommandTimeout = 500;
			DataTable table = new DataTable();
			adapter.Fill(table);
			return table;
		}

		public static DataTable QueryTableWithConnectionTimeout(string query, string connectionString)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(query, connectionString);
			DataTable table = new DataTable();
			// Built only to read the string's Connect Timeout (15 seconds unless set); it is never
			// opened.
			SqlConnection connection = new SqlConnection(connectionString);
			adapter.SelectCommand.CommandTimeout = connection.ConnectionTimeout;
			adapter.Fill(table);
			return table;
		}

		public static void FillTable(string query, string connectionString, int commandTimeout, DataTable table)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(query, connectionString);
			adapter.SelectCommand.CommandTimeout = commandTimeout;
			// Fill adds rows to the caller's existing table.
			adapter.Fill(table);
		}
	}
}
