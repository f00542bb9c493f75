/*
 * Wraps MySQL access for callers that pass in their own connection. CreateDbConnections opens a
 * connection from the "DataConnString" setting, the select and non-select helpers run SQL text on
 * it, and closeDBConnection closes it, so a caller opens once, runs its statements, then closes.
 * Every helper catches its own exceptions, passes them to clsLogWriter and signals failure through
 * its return value (null, -1 or 0) instead of throwing.
 */
using System;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data;


namespace sybevan
{
    public class DataTransaction
    {
        private MySqlConnection objConnection = null;
        /// <summary>
        /// These are reused by every statement, and each call overwrites them, so the instance
        /// holds only the command or adapter from its latest call.
        /// </summary>
        private MySqlCommand objCommand = null;
        private MySqlDataAdapter objDataAdapter = null;

        public MySqlConnection CreateDbConnections()
        {
            try
            {
                // Cleared first so that a missing setting returns null rather than a connection
                // left over from an earlier call.
                objConnection = null;
                System.Configuration.ConnectionStringSettings connString = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["DataConnString"];
                if (connString != null)
                {
                    objConnection = new MySqlConnection(connString.ConnectionString);
                    objConnection.Open();
                }
                return objConnection;

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return null;
            }
        }

        public DataTable SelectDataTable(string strSQLStmt, MySqlConnection objConn)
        {
            try
            {
                objDataAdapter = new MySqlDataAdapter(strSQLStmt, objConn);
                DataTable objDTable = new DataTable();
                DataSet objDSet = new DataSet();
                // With enforcement off on the owning DataSet, FillSchema can add the source's keys
                // and column rules after the rows are loaded without those rows being checked
                // against them.
                objDSet.EnforceConstraints = false;
                objDSet.Tables.Add(objDTable);
                objDataAdapter.Fill(objDTable);
                objDataAdapter.FillSchema(objDTable, SchemaType.Source);
                return objDTable; //returns datatable
            }
            catch (Exception ex)
            {
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                return null; //returns null
            }
        }

        public int executeNonSelectSQL(string strSQLStmt, MySqlConnection objConn)
        {
            // Stays -1 on any exception, so callers can tell an error apart from a statement that
            // touched zero rows; otherwise it is the count returned by ExecuteNonQuery.
            int intResult = -1;

            try
            {
                objCommand = new MySqlCommand(strSQLStmt, objConn);
                intResult = objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                intResult = -1;
            }

            return intResult;
        } //end of executeNonSelectSQL()


        public int executeNonSelectSQL(string strSQLStmt, MySqlConnection objConn, MySqlTransaction myTrans)
        {
            int intResult = -1;

            try
            {
                objCommand = new MySqlCommand(strSQLStmt, objConn);
                // Joining the caller's transaction lets this statement commit or roll back
                // together with the others run in it.
                objCommand.Transaction = myTrans;
                intResult = objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                intResult = -1;
            }

            return intResult;
        } //end of executeNonSelectSQL()

        public int executeTableProcedureSQL(string strSQLStmt, MySqlConnection objConn)
        {
            // Reports only success (1) or failure (0); the affected row count is discarded.
            int intResult = 1;

            try
            {
                objCommand = new MySqlCommand(strSQLStmt, objConn);
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                intResult = 0;
            }
            return intResult;
        } //end of executeTableProcedureSQL()

        public long IncreaseTblUnqId(string strTblNm, string strFldNm, MySqlConnection objConn)
        {
            long id = -1;

            try
            {
                //Check for max+1
                DataTable dtGenLdgContId = SelectDataTable("select max(" + strFldNm + ") from " + strTblNm, objConn);

                // MAX over an empty table is NULL, which reads back as an empty string, so
                // numbering starts at 1; otherwise a max of 41 yields 42. A null table from a
                // failed select, or a non-numeric max, falls into the catch and gives -1.
                if (dtGenLdgContId.Rows[0][0].ToString() == "")
                {
                    id = 1;
                }
                else
                {
                    id = (long.Parse(dtGenLdgContId.Rows[0][0].ToString()) + 1);
                }
            }
            catch (Exception)
            {
                id = -1;
            }
            return id;
        }


        public void closeDBConnection(MySqlConnection objConn)
        {
            try
            {
                // Compares the enum name, so only a connection in the Open state is closed; a null
                // connection throws here and is reported below.
                if (objConn.State.ToString().Equals("Open"))
                {
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

    }
}
