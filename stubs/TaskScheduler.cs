// Stand-in for the Windows Task Scheduler (NuGet package TaskScheduler), compiled off Windows.
// It keeps each task's XML in a file named after the task, in the folder Tasks under the
// local application data folder ($XDG_DATA_HOME, else ~/.local/share, on Linux).
using System;
using System.IO;
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskDefinition
    {
        internal string Xml;
    }

    public class TaskService : IDisposable
    {
        public TaskFolder RootFolder { get; } = new TaskFolder();

        public TaskDefinition NewTaskFromFile(string path)
        {
            var xml = File.ReadAllText(path);
            new XmlDocument().LoadXml(xml);
            return new TaskDefinition { Xml = xml };
        }

        /// <summary>
        /// Releases nothing in this stub, unlike the library's TaskService, which disconnects from
        /// the Task Scheduler service.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class TaskFolder
    {
        private static readonly string folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Tasks");

        public void RegisterTaskDefinition(string name, TaskDefinition definition)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), definition.Xml);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists)
        {
            var file = Path.Combine(folder, name);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            else if (exceptionOnNotExists)
            {
                throw new FileNotFoundException("The task does not exist.", name);
            }
        }
    }
}
