/*
 * Defines the typed tables and their adapters for the activation database. Each adapter method
 * builds a command through TableAdapter, fills a new typed table, or reads one value, and returns
 * it. Table<TRow> gives each table its int columns and makes its rows as the matching row class.
 * The row properties read the named column and cast it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace RenroVel.DataSets
{
    /// <summary>
    /// Typed DataSet over the activation server's database, with just the tables, columns and adapter
    /// methods that frmActivate calls.
    /// </summary>
    public class dsPay : DataSet
    {
        /// <summary>
        /// Columns listed in intColumns are typed int; string columns are added by the subclass
        /// constructors. When Fill meets result columns that a table does not declare, the
        /// adapter's default schema action adds them.
        /// </summary>
        public abstract class Table<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            protected Table(string name, params string[] intColumns)
            {
                TableName = name;
                foreach (string c in intColumns)
                    Columns.Add(c, typeof(int));
            }
            /// <summary>
            /// Count and the indexer read Rows directly; an index outside 0 to Count - 1 throws
            /// IndexOutOfRangeException.
            /// </summary>
            public int Count
            {
                get { return Rows.Count; }
            }
            public TRow this[int index]
            {
                get { return (TRow)Rows[index]; }
            }
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Activator calls the TRow constructor that takes a DataRowBuilder, which every
                // row class here declares; a row class without one fails here at run time.
                return (DataRow)Activator.CreateInstance(typeof(TRow), builder);
            }
        }

        public class tSerialRow : DataRow
        {
            public tSerialRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// Each row property casts the stored value, so a NULL from the database, held as
            /// DBNull, throws InvalidCastException.
            /// </summary>
            public int xProduct_ { get { return (int)this["xProduct_"]; } }
        }
        public class tSerialDataTable : Table<tSerialRow>
        {
            public tSerialDataTable() : base("tSerial", "xProduct_") { }
        }

        public class tProductRow : DataRow
        {
            public tProductRow(DataRowBuilder rb) : base(rb) { }
            public int xProductKind_ { get { return (int)this["xProductKind_"]; } }
            public int xLevel { get { return (int)this["xLevel"]; } }
            public string xProductCode { get { return (string)this["xProductCode"]; } }
            public string xProductName { get { return (string)this["xProductName"]; } }
        }
        public class tProductDataTable : Table<tProductRow>
        {
            /// <summary>
            /// xProductKind_ and xLevel are int columns; the name and code columns are added as
            /// strings below.
            /// </summary>
            public tProductDataTable() : base("tProduct", "xProductKind_", "xLevel")
            {
                Columns.Add("xProductCode", typeof(string));
                Columns.Add("xProductName", typeof(string));
            }
        }

        public class spSerialCanActiveRow : DataRow
        {
            public spSerialCanActiveRow(DataRowBuilder rb) : base(rb) { }
        }
        /// <summary>
        /// No columns are declared, so every column comes from the procedure's result when Fill
        /// runs, and callers can use Count or untyped indexing only.
        /// </summary>
        public class spSerialCanActiveDataTable : Table<spSerialCanActiveRow>
        {
            public spSerialCanActiveDataTable() : base("spSerialCanActive") { }
        }

        public class spSerial_IsActiveRow : DataRow
        {
            public spSerial_IsActiveRow(DataRowBuilder rb) : base(rb) { }
            public int Id { get { return (int)this["Id"]; } }
            public int xStatus { get { return (int)this["xStatus"]; } }
            public int xProduct_ { get { return (int)this["xProduct_"]; } }
        }
        public class spSerial_IsActiveDataTable : Table<spSerial_IsActiveRow>
        {
            /// <summary>
            /// Three int columns: Id, xStatus and xProduct_.
            /// </summary>
            public spSerial_IsActiveDataTable() : base("spSerial_IsActive", "Id", "xStatus", "xProduct_") { }
        }

        public class spComputer_InsertRow : DataRow
        {
            public spComputer_InsertRow(DataRowBuilder rb) : base(rb) { }
            public int x_ { get { return (int)this["x_"]; } }
        }
        public class spComputer_InsertDataTable : Table<spComputer_InsertRow>
        {
            public spComputer_InsertDataTable() : base("spComputer_Insert", "x_") { }
        }

        public class spOrder_CheckPaymentRow : DataRow
        {
            public spOrder_CheckPaymentRow(DataRowBuilder rb) : base(rb) { }
            public int xLevel { get { return (int)this["xLevel"]; } }
            public string xProductName { get { return (string)this["xProductName"]; } }
            public string xActivationCode { get { return (string)this["xActivationCode"]; } }
        }
        public class spOrder_CheckPaymentDataTable : Table<spOrder_CheckPaymentRow>
        {
            /// <summary>
            /// xLevel is the only int column; the product name and activation code are strings.
            /// </summary>
            public spOrder_CheckPaymentDataTable() : base("spOrder_CheckPayment", "xLevel")
            {
                Columns.Add("xProductName", typeof(string));
                Columns.Add("xActivationCode", typeof(string));
            }
        }
    }
}

namespace RenroVel.DataSets.dsPayTableAdapters
{
    /// <summary>
    /// Runs a stored procedure (a name alone) or a query, with its values as parameters, on the connection
    /// string "PayConnectionString" of the program's config.
    /// </summary>
    public abstract class TableAdapter
    {
        protected static SqlCommand Command(string sql, params object[] nameValues)
        {
            SqlCommand cmd = new SqlCommand(sql, new SqlConnection(
                ConfigurationManager.ConnectionStrings["PayConnectionString"].ConnectionString));
            // Text without a space runs as a stored procedure: "spSerial_IsActive" is a procedure,
            // while "SELECT * FROM tSerial ..." runs as plain text.
            if (!sql.Contains(" "))
                cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < nameValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
            return cmd;
        }
        /// <summary>
        /// SqlDataAdapter opens the closed connection itself and closes it afterwards. The inner
        /// using disposes that connection, which disposing the command alone does not do. The same
        /// table is returned so callers can create it inline.
        /// </summary>
        protected static T Fill<T>(T table, string sql, params object[] nameValues) where T : DataTable
        {
            using (SqlCommand cmd = Command(sql, nameValues))
            using (cmd.Connection)
                new SqlDataAdapter(cmd).Fill(table);
            return table;
        }
        protected static object Scalar(string sql, params object[] nameValues)
        {
            using (SqlCommand cmd = Command(sql, nameValues))
            using (cmd.Connection)
            {
                // ExecuteScalar needs an open connection, unlike the adapter's Fill. It returns
                // the first column of the first row, or null when there is no row.
                cmd.Connection.Open();
                return cmd.ExecuteScalar();
            }
        }
    }

    public class QueriesTableAdapter : TableAdapter
    {
        public object spActivationLog_Insert(string xLog)
        {
            // Returns the first value that the procedure selects, or null when it selects no row.
            return Scalar("spActivationLog_Insert", "@xLog", xLog);
        }
    }

    public class tSerialTableAdapter : TableAdapter
    {
        public dsPay.tSerialDataTable GetDataBy(string xSerial)
        {
            // SELECT * brings every column of tSerial; Fill adds the columns other than xProduct_
            // to the table.
            return Fill(new dsPay.tSerialDataTable(), "SELECT * FROM tSerial WHERE xSerial = @xSerial", "@xSerial", xSerial);
        }
    }

    public class tProductTableAdapter : TableAdapter
    {
        public dsPay.tProductDataTable GetDataBy(int x_)
        {
            // The product is chosen by its id column x_; an unknown id gives an empty table.
            return Fill(new dsPay.tProductDataTable(), "SELECT * FROM tProduct WHERE x_ = @x_", "@x_", x_);
        }
    }

    public class spSerialCanActiveTableAdapter : TableAdapter
    {
        public dsPay.spSerialCanActiveDataTable GetData(string xSerial, string xComputerSerial)
        {
            return Fill(new dsPay.spSerialCanActiveDataTable(), "spSerialCanActive", "@xSerial", xSerial, "@xComputerSerial", xComputerSerial);
        }
    }

    public class spSerial_IsActiveTableAdapter : TableAdapter
    {
        public dsPay.spSerial_IsActiveDataTable GetData(string xSerial)
        {
            return Fill(new dsPay.spSerial_IsActiveDataTable(), "spSerial_IsActive", "@xSerial", xSerial);
        }
    }

    public class spComputer_InsertTableAdapter : TableAdapter
    {
        public dsPay.spComputer_InsertDataTable GetData(string xComputerSerial, string xName)
        {
            return Fill(new dsPay.spComputer_InsertDataTable(), "spComputer_Insert", "@xComputerSerial", xComputerSerial, "@xName", xName);
        }
    }

    public class spOrder_CheckPaymentTableAdapter : TableAdapter
    {
        public dsPay.spOrder_CheckPaymentDataTable GetData(string xComputerSerial, int xProductKind_)
        {
            return Fill(new dsPay.spOrder_CheckPaymentDataTable(), "spOrder_CheckPayment", "@xComputerSerial", xComputerSerial, "@xProductKind_", xProductKind_);
        }
    }

    public class tOrderComputerProductTableAdapter : TableAdapter
    {
        public int Insert(int? xOrder_, int xComputer_, int xProduct_, int xPrice, string xActivationCode, bool xIsActive,
            int xSerial_, string xBuyerName, string xDescription, DateTime xDate)
        {
            return Convert.ToInt32(Scalar("INSERT INTO tOrderComputerProduct (xOrder_, xComputer_, xProduct_, xPrice, xActivationCode, " +
                "xIsActive, xSerial_, xBuyerName, xDescription, xDate) VALUES (@xOrder_, @xComputer_, @xProduct_, @xPrice, " +
                "@xActivationCode, @xIsActive, @xSerial_, @xBuyerName, @xDescription, @xDate); SELECT @@ROWCOUNT",
                "@xOrder_", xOrder_, "@xComputer_", xComputer_, "@xProduct_", xProduct_, "@xPrice", xPrice,
                "@xActivationCode", xActivationCode, "@xIsActive", xIsActive, "@xSerial_", xSerial_,
                "@xBuyerName", xBuyerName, "@xDescription", xDescription, "@xDate", xDate));
        }
    }
}
