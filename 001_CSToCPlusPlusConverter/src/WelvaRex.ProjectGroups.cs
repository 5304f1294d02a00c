// The project groups of the options file: each group pairs source projects with the folders
// they are converted to.
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static partial class WelvaRex
{
    /// <summary>
    /// Groups are kept in the order they were added. GroupNames sorts them.
    /// </summary>
    private static readonly Dictionary<string, List<KeyValuePair<string, string>>> _projectGroups = new Dictionary<string, List<KeyValuePair<string, string>>>();

    /// <summary>
    /// Names, projects and folders are written as they are, with no escaping. They must hold no tag
    /// text to read back.
    /// </summary>
    private static string ProjectGroupsContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\r\n  <project_groups>");
            foreach (string groupName in _projectGroups.Keys)
            {
                sb.Append("\r\n    <group>");
                sb.Append("\r\n      <group_name>" + groupName + "</group_name>");
                sb.Append("\r\n      <project_folder_pairs>");
                foreach (KeyValuePair<string, string> pair in _projectGroups[groupName])
                {
                    sb.Append("\r\n        <project_folder_pair>");
                    sb.Append("\r\n          <source_project>" + pair.Key + "</source_project>");
                    sb.Append("\r\n          <target_folder>" + pair.Value + "</target_folder>");
                    sb.Append("\r\n        </project_folder_pair>");
                }
                sb.Append("\r\n      </project_folder_pairs>");
                sb.Append("\r\n    </group>");
            }
            sb.Append("\r\n  </project_groups>");
            return sb.ToString();
        }
    }

    private static void importProjectGroups(string options)
    {
        int startIndex = options.IndexOf("<project_groups>");
        int endIndex = startIndex > -1 ? options.IndexOf("</project_groups", startIndex) : -1;
        // With no complete block, the groups already held are kept, because the return comes
        // before Clear.
        if (endIndex == -1)
        {
            return;
        }
        _projectGroups.Clear();
        // The search for "<group>" does not match "<group_name>", because the '>' must follow at
        // once.
        for (int i = options.IndexOf("<group>", startIndex); i > -1 && i < endIndex; i = options.IndexOf("<group>", i + 1))
        {
            int groupEnd = options.IndexOf("</group>", i);
            if (groupEnd == -1)
            {
                // An unterminated group stops the import, and the groups read so far stay.
                break;
            }
            var pairs = new List<KeyValuePair<string, string>>();
            // A repeated group name replaces the earlier group.
            _projectGroups[options.SubstringByTags("group_name", i, groupEnd)] = pairs;
            // Pairs are looked for only before this group's end tag, so they never leak into the
            // next group.
            for (int j = options.IndexOf("<project_folder_pair>", i); j > -1 && j < groupEnd; j = options.IndexOf("<project_folder_pair>", j + 1))
            {
                int pairEnd = options.IndexOf("</project_folder_pair>", j);
                pairs.Add(new KeyValuePair<string, string>(options.SubstringByTags("source_project", j, pairEnd), options.SubstringByTags("target_folder", j, pairEnd)));
            }
            // The next search starts after this group's end tag.
            i = groupEnd;
        }
    }

    /// <summary>
    /// Projects are compared with ==, so the match is ordinal and case-sensitive.
    /// </summary>
    public static bool IsProjectInGroup(string groupName, string sourceProject) =>
        _projectGroups.TryGetValue(groupName, out var pairs) && pairs.Exists(pair => pair.Key == sourceProject);

    /// <summary>
    /// This returns a sorted copy, so callers may add or delete groups while they go through it.
    /// </summary>
    internal static IEnumerable<string> GroupNames => _projectGroups.Keys.OrderBy(name => name).ToList();

    internal static bool GroupExists(string groupName) => _projectGroups.ContainsKey(groupName);

    internal static bool HasProjects(string groupName) => _projectGroups.TryGetValue(groupName, out var pairs) && pairs.Count > 0;

    internal static void DeleteGroup(string groupName) => _projectGroups.Remove(groupName);

    internal static void AddGroup(string groupName)
    {
        if (!_projectGroups.ContainsKey(groupName))
        {
            _projectGroups.Add(groupName, new List<KeyValuePair<string, string>>());
        }
    }

    // A rename that would overwrite another group is skipped.
    internal static void RenameGroup(string oldName, string newName)
    {
        if (_projectGroups.TryGetValue(oldName, out var pairs) && !_projectGroups.ContainsKey(newName))
        {
            _projectGroups.Remove(oldName);
            _projectGroups.Add(newName, pairs);
        }
    }

    // A source project already in the group keeps its first target folder.
    internal static void AddProject(string groupName, string sourceProject, string targetFolder)
    {
        // The group is created if it is missing.
        AddGroup(groupName);
        if (!IsProjectInGroup(groupName, sourceProject))
        {
            _projectGroups[groupName].Add(new KeyValuePair<string, string>(sourceProject, targetFolder));
        }
    }

    internal static void RemoveProject(string groupName, string sourceProject)
    {
        if (_projectGroups.TryGetValue(groupName, out var pairs))
        {
            pairs.RemoveAll(pair => pair.Key == sourceProject);
        }
    }

    /// <summary>
    /// This returns null for an unknown group and an empty list for a group with no projects. The
    /// list is a copy.
    /// </summary>
    internal static IReadOnlyList<GroupProject> GetProjects(string groupName) =>
        _projectGroups.TryGetValue(groupName, out var pairs) ? pairs.Select(pair => new GroupProject(pair.Key, pair.Value)).ToList() : null;
}

// One source project of a project group and the folder it is converted to.
internal sealed class GroupProject
{
    public GroupProject(string sourceProject, string targetFolder)
    {
        SourceProject = sourceProject;
        TargetFolder = targetFolder;
    }

    public string SourceProject { get; }
    public string TargetFolder { get; }
}
