using System;

namespace _g3464
{
    /// <summary>
    /// Holds one reference that could not be resolved. The assembly name takes precedence over the
    /// project name when reporting.
    /// </summary>
    internal class UnresolvedAssemblyInfo
    {
        public UnresolvedAssemblyInfo(string assemblyName, string projectName, bool flag)
        {
            this.assemblyName = assemblyName;
            this.projectName = projectName;
            this.flag = flag;
        }

        public void ReportUnresolved()
        {
            // Both names must be non-null. If both are empty, nothing is written.
            if (assemblyName.Length > 0)
            {
                Console.WriteLine("The " + assemblyName + " assembly could not be resolved.");
            }
            else if (projectName.Length > 0)
            {
                Console.WriteLine("The " + projectName + " project assembly could not be resolved.");
            }
        }

        public void GetDetails(out string assemblyName, out string projectName, out bool flag)
        {
            assemblyName = this.assemblyName;
            projectName = this.projectName;
            flag = this.flag;
        }

        private readonly string assemblyName;
        private readonly string projectName;
        private readonly bool flag;
    }
}
