/*
 * Scans the lines of a project file for a <RootNamespace> element and stores its trimmed text in
 * ElvaLin_g1076. An exception on any line is swallowed and the scan moves on. When no complete
 * element is found and _g1077 or _g1079 is set, defaultNamespace is stored instead.
 */
namespace dorbevo
{
	public sealed class RootNamespaceReader:_g1074
	{
		private RootNamespaceReader()
		{
		}
		public void ReadRootNamespace(string defaultNamespace, string projectFilePath)
		{
			bool iSProjectDefinesNamespace = false;
			if (_g1077)
			{
				_g590.ElvaLin_g596(projectFilePath);
			}

			string[] fileContentsArray = _g3372._g3398(projectFilePath);

			string currentLine = null;
			int tagStart = -1;
			int tagEnd = -1;
			int lineStart = -1;

			for (int i = 0; i < fileContentsArray.Length; i++)
			{
				currentLine = fileContentsArray[i].TrimEnd();

				try
				{
					if (_g3372._g3402(currentLine, 0, "</RootNamespace>", true, true, false))
					{
						continue;
					}

					tagStart = ElvaLin_g1281.ElvaLin_g1291(currentLine, "<RootNamespace>");

					if (tagStart > -1)
					{
						tagEnd = ElvaLin_g1281.ElvaLin_g1291(currentLine, "</RootNamespace>", tagStart);

						if (tagEnd == -1)
						{
							// An element split over lines is joined by appending the next one or
							// two trimmed lines, which are then blanked so the loop does not read
							// them again. For "<RootNamespace>", "Lib" and "</RootNamespace>" on
							// three lines, the joined text is
							// "<RootNamespace>Lib</RootNamespace>". A closing tag further down
							// leaves tagEnd at -1, and the element is ignored.
							if (i + 1 < fileContentsArray.Length && ElvaLin_g1281.ElvaLin_g1291(fileContentsArray[i + 1], "</RootNamespace>") > -1)
							{
								currentLine += fileContentsArray[i + 1].Trim();
								fileContentsArray[i + 1] = "";
								tagEnd = ElvaLin_g1281.ElvaLin_g1291(currentLine, "</RootNamespace>", tagStart);
							}
							else if (i + 2 < fileContentsArray.Length && ElvaLin_g1281.ElvaLin_g1291(fileContentsArray[i + 2], "</RootNamespace>") > -1)
							{
								currentLine += fileContentsArray[i + 1].Trim();
								currentLine += fileContentsArray[i + 2].Trim();
								fileContentsArray[i + 1] = "";
								fileContentsArray[i + 2] = "";
								tagEnd = ElvaLin_g1281.ElvaLin_g1291(currentLine, "</RootNamespace>", tagStart);
							}
						}

						if (tagEnd > -1)
						{
							// This is set even when the text between the tags is empty, which
							// keeps the earlier value and stops the default from being applied.
							iSProjectDefinesNamespace = true;
							lineStart = tagStart + "<RootNamespace>".Length;

							string namespaceString = currentLine.Substring(lineStart, tagEnd - lineStart).Trim();
							if (namespaceString.Length > 0)
							{
								ElvaLin_g1076 = namespaceString;
							}
						}
					}
				}
				catch
				{
				}
			}

			if ((_g1077 || _g1079) && !iSProjectDefinesNamespace)
			{
				ElvaLin_g1076 = defaultNamespace;
			}
		}
		public static readonly RootNamespaceReader Instance = new RootNamespaceReader();
	}
}
