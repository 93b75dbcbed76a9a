// Stand-in for WMI (the System.Management assembly): Mono's own throws NotImplementedException.
// It has only what velletec's ShowProcesses calls, and answers a query on the local machine's
// root\cimv2 namespace for the class Win32_Process from the running processes, with the property
// Name (the process name, as the service stand-in reports it).
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex LocalCimv2 =
            new Regex(@"^(\\\\(\.|localhost)\\)?root\\cimv2$", RegexOptions.IgnoreCase);
        private static readonly Regex Select =
            new Regex(@"^\s*SELECT\s+(\*|\w+(\s*,\s*\w+)*)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);

        private readonly ManagementScope scope;
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.scope = scope;
            this.query = query;
        }

        /// <summary>
        /// Runs the query: one object per running process, holding its name.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            // Real WMI also takes remote machines, other namespaces and classes, and WQL with
            // WHERE clauses, but this stub accepts only a bare SELECT from Win32_Process on the
            // local root\cimv2 and throws ManagementException for anything else.
            if (!LocalCimv2.IsMatch(scope.Path))
                throw new ManagementException("Invalid namespace: " + scope.Path);
            Match select = Select.Match(query.QueryString);
            if (!select.Success)
                throw new ManagementException("Invalid query: " + query.QueryString);
            if (!select.Groups[3].Value.Equals("Win32_Process", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid class: " + select.Groups[3].Value);
            // Name is the one property this stand-in knows, so "*" selects just it.
            foreach (string property in select.Groups[1].Value.Split(','))
            {
                string name = property.Trim();
                if (name != "*" && !name.Equals("Name", StringComparison.OrdinalIgnoreCase))
                    throw new ManagementException("Invalid query: no property " + name);
            }

            List<ManagementObject> objects = new List<ManagementObject>();
            foreach (Process process in Process.GetProcesses())
            {
                using (process)
                {
                    try
                    {
                        // Process.ProcessName leaves off the file extension, so every name here
                        // lacks the ".exe" that the real Win32_Process Name property includes.
                        objects.Add(new ManagementObject(process.ProcessName));
                    }
                    catch (InvalidOperationException)
                    {
                        // It ended while being listed.
                    }
                }
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
            objects.Clear();
        }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string name;

        internal ManagementObject(string name)
        {
            this.name = name;
        }

        public object this[string propertyName]
        {
            get
            {
                if (!propertyName.Equals("Name", StringComparison.OrdinalIgnoreCase))
                    throw new ManagementException("Not found: " + propertyName);
                return name;
            }
        }

        public void Dispose()
        {
        }
    }
}
