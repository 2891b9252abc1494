/*
 * Looks up the current task of a named batch workflow in an Oracle database and reports it on the
 * console and through the process exit code. Main checks the argument count and builds an instance
 * that captures the login, data source and workflow name. PerformRequest then reads the password
 * from a configuration file beside the executable and checks that the workflow exists in
 * batch_proctrack. It then joins that table to batch_tasktrack on the current task name. The task
 * id found becomes the exit code, while negative codes signal failure.
 */
namespace QuavoVel
{
    using System;
    using System.IO;
    using System.Reflection;
    using ElredorEPLibrary;
    using Oracle.ManagedDataAccess.Client;

    internal class BatchGetCurrentTask
    {
        private static int Main(string[] args)
        {
            // Starts as the failure code, so any path that never assigns a result reports failure.
            var returnCode = (int) ReturnCode.CANNOT_COMPLETE;
            if (args.Length < 3)
            {
                returnCode = (int) ReturnCode.ARGUMENT_MISSING;
            }
            else
            {
                try
                {
                    var request = new BatchGetCurrentTask(args);
                    returnCode = request.PerformRequest();
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                    returnCode = (int) ReturnCode.CANNOT_COMPLETE;
                }
            }

            // workflowName is static and set only in the constructor, so it stays empty when the
            // arguments were too few.
            var displayName = "[" + workflowName + "]";
            switch (returnCode)
            {
                case (int) ReturnCode.ARGUMENT_MISSING:
                    Console.WriteLine("Usage: [user] [data source] [workflow name]");
                    break;
                case (int) ReturnCode.CANNOT_COMPLETE:
                    Console.WriteLine("Cannot get current task for Workflow " + displayName);
                    break;
                // Covers 0 (no current task) and any task id; taskName stays empty when no row was
                // read.
                default:
                    Console.WriteLine("Current task is [" + workflowName + "/" + taskName + "]");
                    break;
            }

            return returnCode;
        }

        #region Instance computed properties
        private readonly string configurationPath = string.Empty;
        #endregion

        #region Instance readonly properties

        private readonly string dataSource = string.Empty;
        
        #endregion

        #region Instance variables

        private readonly string login = string.Empty;

        #endregion

        #region Constructors
        private BatchGetCurrentTask(string[] args)
        {
            login = args[0].Trim();
            dataSource = args[1].Trim();
            workflowName = args[2].Trim();

            // Builds the path from the entry assembly's directory, not the working directory, so
            // EPBatchFacility.xml must sit next to the executable.
            var location = new FileInfo(Assembly.GetEntryAssembly().Location).Directory.ToString();
            configurationPath = location + "\\" + "EPBatchFacility.xml";
        }
        #endregion
        #region Request
        private int PerformRequest()
        {
            var code = (int) ReturnCode.CANNOT_COMPLETE;
            var configurationManager = ConfigurationManager.Instance;
            // Initialize must run before PasswordForKey, which here receives the login as both
            // arguments.
            configurationManager.Initialize(configurationPath);
            var password = configurationManager.PasswordForKey(login, login);

            var connectionString =
                string.Format("Data Source={0};User ID={1};Password={2}", dataSource, login, password);
            var connection = new OracleConnection(connectionString);
            try
            {
                connection.Open();
                var command = connection.CreateCommand();


                // Check to see workflow name exists or the proper rows exist
                command.CommandText =
                    "SELECT COUNT(*) FROM   batch_proctrack WHERE  workflow_name = :workflowName";
                command.Parameters.Add(new OracleParameter("workflowName", workflowName));
                // A zero count throws; the catch below turns it into CANNOT_COMPLETE after
                // printing the message.
                int Numrows = Convert.ToInt32(command.ExecuteScalar());
                if (Numrows == 0)
                {
                    throw new ArgumentException("Unknown Workflow Name");
                }

                // Reuses the same command, so the :workflowName parameter bound above still
                // applies to this query.
                command.CommandText =
                    "SELECT B.task_id, " +
                        "B.task_name " +
                        "FROM   batch_proctrack A, " +
                        "       batch_tasktrack B " +
                        "WHERE  ( A.current_task_name = B.task_name ) " +
                    "       AND ( A.workflow_name = B.workflow_name ) " +
                    "       AND A.workflow_name = :workflowName";

                var reader = command.ExecuteReader();
                if (!reader.HasRows)
                {
                    // 0 separates "workflow known but no matching task row" from the negative
                    // failure codes.
                    code = 0;
                    Console.WriteLine("No Current Task for Workflow");
                }

                // If several rows match, the last one read sets both the code and taskName.
                while (reader.Read())
                {
                    code = Convert.ToInt32(reader["task_id"]);
                    taskName = reader["task_name"].ToString();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
                code = (int) ReturnCode.CANNOT_COMPLETE;
            }
            finally
            {
                // Runs on success and on every caught failure, including the unknown-workflow
                // exception, so the connection is always closed.
                connection.Close();
            }

            return code;
        }
        #endregion

        #region Static variables
        /// <summary>
        /// Static so that Main, which keeps no reference to the instance, can print both values
        /// after the request.
        /// </summary>
        private static string taskName = string.Empty;
        private static string workflowName = string.Empty;
        #endregion

        #region Type declarations
        /// <summary>
        /// Negative values mark failures; a successful request returns the task id itself as the
        /// exit code.
        /// </summary>
        private enum ReturnCode
        {
            ARGUMENT_MISSING = -9002,
            CANNOT_COMPLETE = -9001,
            REQUEST_COMPLETED = 9000
        }
        #endregion
    }
}
