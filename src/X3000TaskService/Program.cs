/*
 * Creates or deletes a Windows Task Scheduler task in the root folder, named by the second
 * argument. The first argument picks the action, case-insensitively. "create" also needs a
 * "-path=" argument naming an existing definition file, and replaces any same-named task by
 * deleting it before registering. Argument errors return Win32-style codes before the scheduler is
 * touched, and reaching the end returns 0.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.IO;
using System.Linq;

namespace X3000TaskService
{
    class Program
    {
        #region Constants and Fields
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_BAD_ARGUMENTS = 160;
        private const int ERROR_INVALID_PARAMETER = 87; 
        private static readonly string[] validCommands = { "create", "delete" };
        #endregion

        static int Main(string[] args)
        {
            // Abort if the minimum number of parameters is not available.
            if (args.Count() < 2)
            {
                return ERROR_BAD_ARGUMENTS;
            }

            var command = args[0];
            var taskName = args[1];

            #region Validate command
            // Lowercasing first means "Create" or "DELETE" are accepted too.
            if (!validCommands.Contains(command?.ToLower()))
            {
                return ERROR_INVALID_PARAMETER;
            }
            #endregion

            #region Validate path
            // Takes the first argument starting with "-path=" and strips the prefix, so
            // "-path=C:\t.xml" yields "C:\t.xml"; with no such argument, path stays null.
            var path = args.Where(arg => arg.StartsWith("-path="))?.FirstOrDefault()?.Replace("-path=", "");

            // Remove surrounding quotes from the path
            path = path?.Replace("\"", String.Empty);
            #endregion

            switch (command?.ToLower())
            {
                case "create":
                    
                    if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    {
                        return ERROR_FILE_NOT_FOUND;
                    }

                    // Deleting first makes "create" replace an existing task of the same name.
                    deleteTask(taskName);
                    createTask(taskName, path);
                    break;
                case "delete":
                    deleteTask(taskName);  
                    break;
            }
            

            return ERROR_SUCCESS;
        }

        private static void createTask(string taskName, string path)
        {
            using (var ts = new TaskService())
            {
                var taskDefinition = ts.NewTaskFromFile(path);

                // Register the task in the root folder of the local machine
                ts.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
            }
        }

        private static void deleteTask(string taskName)
        {
            using (var ts = new TaskService())
            {
                // The false argument lets a nonexistent task pass without an exception, which the
                // create path relies on.
                ts.RootFolder.DeleteTask(taskName, false);
            }
        }
    }
}
