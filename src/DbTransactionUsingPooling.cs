/*
 * Wraps one MySqlConnection, built from the DataConnString connection string, behind helpers that
 * each run a single statement. createDbConnections must be called first: it creates the
 * connection, opens it once and closes it again in its finally block. Every query method then
 * reopens that same object, runs its adapter or command and closes it in finally, so the
 * connection is open only during a call. Failures are logged through clsLogWriter and turned into
 * return values (null tables, -1 or 0) instead of exceptions, so callers must check results.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Data;


namespace sybevan
{
    public class DbTransactionUsingPooling
    {
        /// <summary>
        /// Created by createDbConnections and reused by every other method. It stays null if the
        /// connection string is missing.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlConnection objConnection;
        /// <summary>
        /// Replaced on each select call, so it holds only the adapter of the latest query.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlDataAdapter objDataAdapter;
        private MySql.Data.MySqlClient.MySqlCommand objCommand;

        public void createDbConnections()
        {
            try
            {
                // Reset first so a missing connection string leaves the field null rather than
                // keeping an earlier connection.
                objConnection = null;

                ConnectionStringSettings connstr = WebConfigurationManager.
                ConnectionStrings["DataConnString"];

                ///////////////////for MySQL///////////////////////////////////
                if (connstr != null)
                {
                    objConnection = new MySql.Data.MySqlClient.MySqlConnection(connstr.ConnectionString);
                    objConnection.Open();
                }
            }

            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // Only error numbers 0 (cannot connect) and 1045 (MySQL access denied) are written
                // to the log. Other MySqlException numbers are caught with nothing logged, and
                // non-MySQL exceptions propagate to the caller.
                switch (ex.Number)
                {
                    case 0:
                        System.Diagnostics.Debug.WriteLine("Cannot connect to server.  Contact administrator.");
                        clsLogWriter.writeEx(ex, this);
                        break;
                    case 1045:
                        System.Diagnostics.Debug.WriteLine("Invalid username/password, please try again.");
                        clsLogWriter.writeEx(ex, this);
                        break;
                }
            }
            finally
            {
                // Closing here means the open above only confirms that the server accepts the
                // connection; later queries open the connection themselves.
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }



        }
        public void closeDbConnections()
        {
            try
            {
                // The null check lets this run even when createDbConnections found no connection
                // string.
                if (objConnection != null)
                {
                    objConnection.Close();
                    objConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error to close database: " + ex.Message);
                clsLogWriter.writeEx(ex, this);
            }



        }


        /// <summary>
        /// Works like SelectDataTable but without FillSchema, so the table gets the result columns
        /// but no key or constraint information from the source.
        /// </summary>
        public System.Data.DataTable SelectDataTableRegistration(string strSQLStmt)
        {
            System.Data.DataTable dt = null;
            try
            {
                // Opening per call and closing in finally keeps the shared connection closed
                // between calls. Any exception logs the statement text and returns null.
                objConnection.Open();
                objDataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(strSQLStmt, objConnection);
                dt = new System.Data.DataTable();
                objDataAdapter.Fill(dt);

                return dt;


            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);

                return null;
            }


            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }



        }



        public System.Data.DataTable SelectDataTable(string strSQLStmt)
        {
            System.Data.DataTable dt = null;
            try
            {
                objConnection.Open();
                objDataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(strSQLStmt, objConnection);
                dt = new System.Data.DataTable();
                objDataAdapter.Fill(dt);
                // FillSchema after Fill adds primary keys and other source schema details to the
                // already filled table, so keyed lookups such as Rows.Find work when the source
                // table has a key.
                objDataAdapter.FillSchema(dt, SchemaType.Source);

                return dt;


            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);

                return null;
            }


            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }



        }


        public System.Data.DataTable SelectDataTable(string strSQLStmt, params MySql.Data.MySqlClient.MySqlParameter[] sqlParams)
        {
            System.Data.DataTable dt = null;
            try
            {
                objConnection.Open();
                objDataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(strSQLStmt, objConnection);
                objDataAdapter.SelectCommand.Parameters.AddRange(sqlParams);
                dt = new System.Data.DataTable();
                objDataAdapter.Fill(dt);
                objDataAdapter.FillSchema(dt, SchemaType.Source);

                return dt;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);

                return null;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }


        public System.Data.DataTable SelectDataTableLong(string strSQLStmt)
        {
            DataTable dt = null;
            try
            {
                objConnection.Open();
                objDataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(strSQLStmt, objConnection);
                // Sets 1800 seconds, that is 30 minutes, for queries expected to run long; the
                // other methods keep the connector's default timeout.
                objDataAdapter.SelectCommand.CommandTimeout = 1800;
                dt = new System.Data.DataTable();
                objDataAdapter.Fill(dt);
                objDataAdapter.FillSchema(dt, SchemaType.Source);

                return dt;


            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);

                return null;
            }


            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }



        }



        /// <summary>
        /// Returns ExecuteNonQuery's affected-row count, for example 3 after an UPDATE that changes
        /// three rows, or -1 when the statement throws.
        /// </summary>
        public int executeNonSelectSQL(string strSQLStmt)
        {
            int result = -1;
            try
            {
                objConnection.Open();
                objCommand = new MySql.Data.MySqlClient.MySqlCommand(strSQLStmt, objConnection);
                result = objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                result = -1;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }

            return result;



        }

        /// <summary>
        /// Unlike executeNonSelectSQL, this discards the row count: the result is 1 when the
        /// statement runs and 0 when it throws.
        /// </summary>
        public int executeTableProcedureSQL(string strSQLStmt)
        {
            int result = 1;
            try
            {
                objConnection.Open();
                objCommand = new MySql.Data.MySqlClient.MySqlCommand(strSQLStmt, objConnection);
                objCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {                
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                result = 0;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }

            return result;
        }
        /// <summary>
        /// Copies every row of dtSrcDataTable into strDestinationTableName with SqlBulkCopy,
        /// mapping each source column to a destination column of the same name. KeepIdentity writes
        /// the source identity values instead of letting the server assign new ones, and the
        /// 2000-second timeout allows large loads. Returns 1 on success and 0 after logging a
        /// failure.
        /// </summary>
        public int BulkCopy(string strDestinationTableName, DataTable dtSrcDataTable)
        {
            try
            {
                objConnection.Open();
                // SqlBulkCopy opens its own connection from the connection string text, separate
                // from objConnection opened above.
                using (SqlBulkCopy objSQLBulkCopy = new SqlBulkCopy(this.objConnection.ConnectionString, SqlBulkCopyOptions.KeepIdentity))
                {
                    foreach (System.Data.DataColumn c in dtSrcDataTable.Columns)
                    {
                        objSQLBulkCopy.ColumnMappings.Add(c.ColumnName, c.ColumnName);
                    }

                    objSQLBulkCopy.BulkCopyTimeout = 2000;
                    objSQLBulkCopy.DestinationTableName = strDestinationTableName;
                    objSQLBulkCopy.WriteToServer(dtSrcDataTable);
                }
                return 1;
            }

            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeEx(ex, this);
                return 0;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }

    }
}
