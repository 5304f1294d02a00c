/*
 * Shows a list of file paths in a TreeView as a folder tree under one root node, with folders
 * sorted ahead of files at each level. folderNodes maps each folder node's TreeNode.FullPath to
 * that node, so AddFile can find an existing folder directly or create the missing chain below the
 * deepest folder that already exists. This only works while FullPath values spell the same paths
 * as the input, that is, while the root text is rootFolder and the TreeView joins nodes with the
 * platform separator. The Tag marks folders versus files. RemoveNode keeps folderNodes in step and
 * prunes folders left empty, and Files rebuilds the path list from whatever the tree now holds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

internal class FileTree
{
	/// <summary>
	/// Folder nodes carry this Tag and file nodes carry "". Every node needs a non-null Tag, since
	/// Tag.ToString() is called on nodes throughout.
	/// </summary>
	const string FolderTag = "DorbevoFolderKey";
	const int FolderImageIndex = 0;
	const int FileImageIndex = 1;

	readonly string rootFolder;
	readonly TreeView treeView;
	TreeNode rootNode;
	/// <summary>
	/// Holds every folder node, the root included, keyed by FullPath.
	/// </summary>
	Dictionary<string, TreeNode> folderNodes = new Dictionary<string, TreeNode>();

	/// <summary>
	/// With an empty list no root node is made; AddFile creates it later when the first file
	/// arrives.
	/// </summary>
	public FileTree(TreeView treeView, string rootFolder, List<string> files)
	{
		this.rootFolder = rootFolder;
		this.treeView = treeView;
		if(files.Count > 0)
		{
			AddRootNode();
			AddFiles(files);
		}
	}

	void AddRootNode()
	{
		rootNode = treeView.Nodes.Add(rootFolder, rootFolder, FolderImageIndex, FolderImageIndex);
		rootNode.Tag = FolderTag;
		folderNodes.Add(rootFolder, rootNode);
	}

	void AddFile(string path)
	{
		// Rebuilds the root after RemoveNode has cleared the whole tree.
		if(treeView.Nodes.Count == 0)
			AddRootNode();
		var folderPath = FileHelper.GetFolderPath(path);
		var fileName = FileHelper.GetFileName(path);
		if(!folderNodes.ContainsKey(folderPath))
		{
			// For example, with root "C:\p" already holding "C:\p\a", adding "C:\p\a\b\c\f.cs"
			// finds "C:\p\a", leaving "b\c", so "b" and then "c" are created and the file goes
			// under "c".
			var deepestNode = FindDeepestFolderNode(folderPath, rootNode);
			var deepestPath = deepestNode.FullPath;
			var remainingPath = folderPath.Substring(deepestPath.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
			var parentNode = deepestNode;
			int separatorIndex;
			while((separatorIndex = remainingPath.IndexOf(Path.DirectorySeparatorChar)) > -1)
			{
				var folderName = remainingPath.Substring(0, separatorIndex);
				parentNode = AddFolderNode(parentNode, folderName);
				remainingPath = remainingPath.Substring(separatorIndex).TrimStart(Path.DirectorySeparatorChar);
			}
			AddFolderNode(parentNode, remainingPath);
		}
		// The dictionary indexer throws if the folder just created was stored under a FullPath
		// that differs from folderPath.
		AddFileNode(folderNodes[folderPath], fileName);
	}

	/// <summary>
	/// The file goes in before the first file whose text sorts after it, skipping folder nodes,
	/// which keeps files sorted and below the folders. CompareTo uses culture-sensitive comparison.
	/// A second file with the same name is added after the first.
	/// </summary>
	TreeNode AddFileNode(TreeNode parentNode, string fileName)
	{
		TreeNode node = null;
		if(parentNode.Nodes.Count == 0)
			node = parentNode.Nodes.Add(fileName, fileName, FileImageIndex, FileImageIndex);
		else
		{
			bool inserted = false;
			for(int i = 0; i < parentNode.Nodes.Count; i++)
			{
				if(parentNode.Nodes[i].Tag.ToString() == FolderTag) continue;
				int comparison = parentNode.Nodes[i].Text.CompareTo(fileName);
				if(comparison > 0)
				{
					node = parentNode.Nodes.Insert(i, fileName, fileName, FileImageIndex, FileImageIndex);
					inserted = true;
					break;
				}
			}
			if(!inserted) node = parentNode.Nodes.Add(fileName, fileName, FileImageIndex, FileImageIndex);
		}
		node.Tag = "";
		return node;
	}

	/// <summary>
	/// The folder goes in before the first file node or before the first folder that sorts after
	/// it, so folders stay sorted ahead of files. Its path is registered only if that FullPath is
	/// not already a key.
	/// </summary>
	TreeNode AddFolderNode(TreeNode parentNode, string folderName)
	{
		TreeNode node = null;
		if(parentNode.Nodes.Count > 0)
		{
			bool inserted = false;
			for(int i = 0; i < parentNode.Nodes.Count; i++)
			{
				if(parentNode.Nodes[i].Tag.ToString() != FolderTag)
				{
					node = parentNode.Nodes.Insert(i, folderName, folderName, FolderImageIndex, FolderImageIndex);
					inserted = true;
					break;
				}
				int comparison = parentNode.Nodes[i].Text.CompareTo(folderName);
				if(comparison > 0)
				{
					node = parentNode.Nodes.Insert(i, folderName, folderName, FolderImageIndex, FolderImageIndex);
					inserted = true;
					break;
				}
			}
			if(!inserted) node = parentNode.Nodes.Add(folderName, folderName, FolderImageIndex, FolderImageIndex);
		}
		else
			node = parentNode.Nodes.Add(folderName, folderName, FolderImageIndex, FolderImageIndex);
		node.Tag = FolderTag;
		if(!folderNodes.ContainsKey(node.FullPath)) folderNodes.Add(node.FullPath, node);
		return node;
	}

	/// <summary>
	/// Goes down one level at a time into the child whose path equals folderPath or is an ancestor
	/// of it. Adding the separator to the prefix test keeps "C:\p\a" from matching "C:\p\ab". If no
	/// child matches, startNode is returned.
	/// </summary>
	TreeNode FindDeepestFolderNode(string folderPath, TreeNode startNode)
	{
		var currentNode = startNode;
		bool done = false;
		do
		{
			bool found = false;
			foreach(TreeNode childNode in currentNode.Nodes)
			{
				if(folderPath == childNode.FullPath || TextUtility.StartsWith(folderPath, childNode.FullPath + Path.DirectorySeparatorChar))
				{
					currentNode = childNode;
					found = true;
					break;
				}
			}
			if(!found)
			{
				done = true;
				break;
			}
		} while(!done);
		return currentNode;
	}

	/// <summary>
	/// Searches only direct children. A node with no TreeView is skipped, because reading FullPath
	/// on a detached node throws.
	/// </summary>
	public TreeNode FindChildNode(string fullPath, TreeNode parentNode)
	{
		foreach(TreeNode childNode in parentNode.Nodes)
		{
			if(childNode.TreeView != null && childNode.FullPath == fullPath)
				return childNode;
		}
		return null;
	}

	/// <summary>
	/// A removed folder takes its own entry and every descendant entry out of folderNodes. The
	/// method then climbs while each parent has this single child, removing those parents too, so
	/// removing the last file of a folder chain removes the chain. When this reaches the root, the
	/// tree empties and rootNode becomes null.
	/// </summary>
	public void RemoveNode(TreeNode node)
	{
		if(node != null)
		{
			if(node.Tag.ToString() == FolderTag)
			{
				var nodePath = node.FullPath;
				if(folderNodes.ContainsKey(nodePath))
					folderNodes.Remove(nodePath);
				var keysToRemove = new HashSet<string>();
				foreach(string key in folderNodes.Keys)
				{
					if(key != nodePath && !TextUtility.StartsWith(key, nodePath + Path.DirectorySeparatorChar))
						continue;
					keysToRemove.Add(key);
				}
				foreach(string key in keysToRemove)
					folderNodes.Remove(key);
			}
			var currentNode = node;
			var nodeToRemove = currentNode;
			while(currentNode.Parent != null)
			{
				currentNode = currentNode.Parent;
				// A parent that still has other children stays, and it is where the removal stops.
				if(currentNode.Nodes.Count > 1) break;
				if(folderNodes.ContainsKey(currentNode.FullPath))
					folderNodes.Remove(currentNode.FullPath);
				nodeToRemove = currentNode;
			}
			nodeToRemove.Remove();
			if(treeView.Nodes.Count == 0)
				rootNode = null;
		}
	}

	public void AddFiles(List<string> files)
	{
		foreach(string file in files)
			AddFile(file);
		// Expands the tree after each batch so every added file is visible.
		treeView.ExpandAll();
	}

	/// <summary>
	/// Built from the tree on every read, so removals are reflected. Within each folder, files of
	/// subfolders come before the folder's own files, following the node order.
	/// </summary>
	public List<string> Files
	{
		get
		{
			var files = new List<string>();
			if(rootNode != null)
				CollectFiles(rootNode, files);
			return files;
		}
	}
	/// <summary>
	/// A file node adds its own FullPath, and a folder recurses into its children. Folders with no
	/// files add nothing.
	/// </summary>
	public void CollectFiles(TreeNode node, List<string> files)
	{
		if(node.Tag.ToString() == FolderTag)
		{
			if(node.Nodes != null)
			{
				foreach(TreeNode childNode in node.Nodes)
				{
					if(childNode.Tag.ToString() == FolderTag)
						CollectFiles(childNode, files);
					else
						files.Add(childNode.FullPath);
				}
			}
		}
		else
			files.Add(node.FullPath);
	}
}
