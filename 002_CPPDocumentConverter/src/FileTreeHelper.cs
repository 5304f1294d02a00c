using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The file selection's trees under the names that frmCPPFileSelection calls, over 003's FileTree,
/// which keys its folders by FullPath: so the tree's path separator is the platform's.
/// </summary>
internal sealed class FileTreeHelper : FileTree
{
    public FileTreeHelper(TreeView treeView, string rootFolder, IReadOnlyList<string> files)
        : base(UsePlatformSeparator(treeView), rootFolder, new List<string>(files))
    {
    }

    private static TreeView UsePlatformSeparator(TreeView treeView)
    {
        treeView.PathSeparator = Path.DirectorySeparatorChar.ToString();
        return treeView;
    }

    public List<string> ItemNames => Files;

    public void GetFiles(TreeNode node, List<string> files) => CollectFiles(node, files);

    public void RemoveSelectedFile(TreeNode node) => RemoveNode(node);

    public TreeNode FindFile(string file, TreeNode folderNode) => FindChildNode(file, folderNode);
}

internal static class CommonFormMethods
{
    public static void SuspendFormLayout(Form form) => form.SuspendLayout();

    public static void ResumeFormLayout(Form form) => form.ResumeLayout();
}

internal static partial class MsgBox
{
    public static void ShowError(Form owner, string message) => Show(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Error);
}
