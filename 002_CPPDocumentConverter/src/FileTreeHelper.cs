using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// A tree of files under one root folder node; each file node holds its full path in Tag and shows
/// its path relative to the root.
/// </summary>
internal sealed class FileTreeHelper
{
    private readonly TreeView treeView;
    private readonly string rootFolder;

    public FileTreeHelper(TreeView treeView, string rootFolder, IReadOnlyList<string> files)
    {
        this.treeView = treeView;
        this.rootFolder = rootFolder;
        AddFiles(files);
    }

    public List<string> ItemNames
    {
        get
        {
            var files = new List<string>();
            foreach (TreeNode node in treeView.Nodes)
            {
                GetFiles(node, files);
            }
            return files;
        }
    }

    public void AddFiles(IReadOnlyList<string> files)
    {
        if (files.Count > 0 && treeView.Nodes.Count == 0)
        {
            treeView.Nodes.Add(rootFolder, rootFolder);
        }
        foreach (string file in files)
        {
            string text = file.StartsWith(rootFolder) ? file.Substring(rootFolder.Length).TrimStart('\\', '/') : file;
            treeView.Nodes[0].Nodes.Add(new TreeNode(text) { Tag = file });
        }
        treeView.ExpandAll();
    }

    /// <summary>
    /// The files of the node: the node's own, or those of all the nodes below it.
    /// </summary>
    public void GetFiles(TreeNode node, List<string> files)
    {
        if (node.Tag is string file)
        {
            files.Add(file);
        }
        foreach (TreeNode child in node.Nodes)
        {
            GetFiles(child, files);
        }
    }

    public void RemoveSelectedFile(TreeNode node) => node.Remove();

    public TreeNode FindFile(string file, TreeNode folderNode)
    {
        foreach (TreeNode node in (folderNode ?? treeView.Nodes[0]).Nodes)
        {
            if (node.Tag is string path && StringUtils._g3030(path, file))
            {
                return node;
            }
        }
        return null;
    }
}

internal static class CommonFormMethods
{
    public static void SuspendFormLayout(Form form) => form.SuspendLayout();

    public static void ResumeFormLayout(Form form) => form.ResumeLayout();
}

internal partial class frmCPPFileSelection
{
    public bool Copyright_LorriVik_g1346 => ContinueWithConversion;

    public List<string> _g1347 => FilesIncluded;
}

internal static partial class MsgBox
{
    public static void ShowError(Form owner, string message) => Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Error);
}
