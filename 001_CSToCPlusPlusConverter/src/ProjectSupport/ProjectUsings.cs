/*
 * Collects a project-wide list of using directives from the XML text of a project file, with
 * duplicates removed, and writes them as statements at the top of converted source lines.
 * ReadProjectUsings scans each Using Include entry. When implicit usings are enabled, it also adds
 * the namespaces that SDK implies. Every entry passes through AddUsing, which drops exact repeats.
 * The list is static and shared by all callers until Reset clears it, so Reset belongs before
 * reading another project. InsertUsings then places the statements in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Scripting;

namespace ProjectSupport
{
    public static class ProjectUsings
    {
        internal static void Reset()
        {
            usings.Clear();
        }

        /// <summary>
        /// An entry is a duplicate only when namespace, static flag and alias all match. A plain
        /// "System" and a static "System" are both kept. The check is a linear scan over the shared
        /// list.
        /// </summary>
        internal static void AddUsing(string name, bool isStatic, string alias)
        {
            bool found = false;

            foreach (var projectUsing in usings)
            {
                if (projectUsing.Namespace == name && projectUsing.IsStatic == isStatic && projectUsing.Alias == alias)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                usings.Add(new ProjectUsing(name, isStatic, alias));
            }
        }

        internal static bool HasUsings => usings.Count > 0;
        /// <summary>
        /// Returns the shared list itself, so a caller that changes it changes the stored usings.
        /// </summary>
        internal static List<ProjectUsing> AllUsings => usings;

        internal static void InsertUsings(List<string> lines)
        {
            if (usings.Count > 0)
            {
                int count = 0;
                foreach (var projectUsing in usings)
                {
                    lines.Insert(count, projectUsing.Statement);
                    count++;
                }

                // A blank separator follows the block unless the next original line already starts
                // with "using ". No separator is added when nothing follows the block.
                if (count < lines.Count && !StringHelper.StartsWith(lines[count], "using "))
                {
                    lines.Insert(count, "");
                }
            }
        }

        public static void ReadProjectUsings(string projectText)
        {
            int index = -1;

            // Each search starts one past the previous match, so the loop always moves forward and
            // ends when IndexOf returns -1.
            while ((index = StringHelper.IndexOf(projectText, "<Using Include=", index + 1)) > -1)
            {
                string name = ProjectFileParser.Instance.GetAttributeValue(projectText, "<Using Include", index);

                // endIndex keeps the Static and Alias checks on the same line as the Include. If
                // no newline follows, endIndex is -1, both range checks fail, and the entry is
                // taken as non-static with no alias.
                int endIndex = projectText.IndexOf('\n', index);

                int staticIndex = StringHelper.IndexOf(projectText, "Static=\"True\"", index);
                bool isStatic;
                if (staticIndex > -1 && staticIndex < endIndex)
                {
                    isStatic = true;
                }
                else
                {
                    isStatic = false;
                }

                string alias;
                int aliasIndex = StringHelper.IndexOf(projectText, "Alias=", index);
                if (aliasIndex > -1 && aliasIndex < endIndex)
                {
                    alias = ProjectFileParser.Instance.GetAttributeValue(projectText, "Alias", aliasIndex);
                }
                else
                {
                    alias = "";
                }

                AddUsing(name, isStatic, alias);
            }

            // Implicit usings count as on when the element text is either "enable" or "true". The
            // Worker SDK is tested before Web, so a project text mentioning both gets only the
            // Worker set.
            if (StringHelper.IndexOf(projectText, "<ImplicitUsings>enable</ImplicitUsings>") > -1 || StringHelper.IndexOf(projectText, "<ImplicitUsings>true</ImplicitUsings>") > -1)
            {
                // https://github.com/dotnet/sdk/blob/main/src/Microsoft.NET.Build.Tasks/targets/Microsoft.NET.SDK.ImplicitNamespaceImports.targets

                if (StringHelper.IndexOf(projectText, "Microsoft.NET.Sdk.Worker") > -1)
                {
                    AddUsing("Microsoft.Extensions.Configuration", false, "");
                    AddUsing("Microsoft.Extensions.DependencyInjection", false, "");
                    AddUsing("Microsoft.Extensions.Hosting", false, "");
                    AddUsing("Microsoft.Extensions.Logging", false, "");
                }
                else if (StringHelper.IndexOf(projectText, "Microsoft.NET.Sdk.Web") > -1)
                {
                    AddUsing("System.Net.Http.Json", false, "");
                    AddUsing("Microsoft.AspNetCore.Builder", false, "");
                    AddUsing("Microsoft.AspNetCore.Hosting", false, "");
                    AddUsing("Microsoft.AspNetCore.Http", false, "");
                    AddUsing("Microsoft.AspNetCore.Routing", false, "");
                    AddUsing("Microsoft.Extensions.Configuration", false, "");
                    AddUsing("Microsoft.Extensions.DependencyInjection", false, "");
                    AddUsing("Microsoft.Extensions.Hosting", false, "");
                    AddUsing("Microsoft.Extensions.Logging", false, "");
                }

                AddUsing("System", false, "");
                AddUsing("System.Collections.Generic", false, "");
                AddUsing("System.IO", false, "");
                AddUsing("System.Linq", false, "");
                AddUsing("System.Net.Http", false, "");
                AddUsing("System.Threading", false, "");
                AddUsing("System.Threading.Tasks", false, "");

                // The Windows Forms namespaces are added only inside the implicit-usings branch,
                // and only when either the UseWindowsForms or UseWinForms flag is true.
                if (StringHelper.IndexOf(projectText, "<UseWindowsForms>true</UseWindowsForms>") > -1 || StringHelper.IndexOf(projectText, "<UseWinForms>true</UseWinForms>") > -1)
                {
                    AddUsing("System.Drawing", false, "");
                    AddUsing("System.Windows.Forms", false, "");
                }
            }
        }

        private static readonly List<ProjectUsing> usings = new List<ProjectUsing>();
    }

    /// <summary>
    /// Contains details of the static usings & namespace aliases for converted C# csproj/vbproj files.
    /// </summary>
    internal sealed class ProjectUsing
    {
        public readonly string Namespace;
        public readonly bool IsStatic;
        public readonly string Alias;

        public ProjectUsing(string name, bool isStatic, string alias)
        {
            Namespace = name;
            IsStatic = isStatic;
            Alias = alias;
        }

        /// <summary>
        /// Example: static, no alias, "System.Math" gives "using static System.Math;". Non-static,
        /// alias "IO", "System.IO" gives "using IO = System.IO;". Alias.Length is read here, so
        /// Alias must be non-null; ReadProjectUsings passes "" when there is none.
        /// </summary>
        public string Statement => "using " + (IsStatic ? "static " : "") + (Alias.Length > 0 ? Alias + " = " : "") + Namespace + ";";
    }
}
