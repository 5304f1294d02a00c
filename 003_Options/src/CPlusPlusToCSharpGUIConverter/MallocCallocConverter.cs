/*
 * Rewrites a source line in which variableName is assigned the result of malloc or calloc, either
 * directly or through a (typeName) or (typeName*) cast, into an array allocation of typeName. It
 * returns true only when the line was changed. The malloc form is tried first, and calloc is tried
 * whenever the malloc path did not return.
 */
using System;

namespace CPlusPlusToCSharpGUIConverter
{
	static class MallocCallocConverter
	{
		/// <summary>
		/// line is replaced in place from startIndex through the call's closing parenthesis, so
		/// startIndex must be where the assignment starts; the search for the call name also begins
		/// there.
		/// </summary>
		public static bool ConvertAllocation(ref string line, string variableName, string typeName, int startIndex)
		{
			string compactLine = _g3044._g3045(line);
			// Each of the three spellings is searched without spaces in the result of
			// _g3044._g3045, so every pattern is written with no spaces.
			int mallocIndex = _g3044._g3053(compactLine, variableName + "=malloc");
			if (mallocIndex == -1)
			{
				mallocIndex = _g3044._g3053(compactLine, variableName + "=(" + typeName + ")malloc");
			}

			if (mallocIndex == -1)
			{
				mallocIndex = _g3044._g3053(compactLine, variableName + "=(" + typeName + "*)malloc");
			}

			if (mallocIndex > -1)
			{
				// The call is located in the original line, not the searched copy, because the
				// replacement below is made on the original line.
				int afterMalloc = _g3044._g3053(line, "malloc", startIndex) + "malloc".Length;

				if (afterMalloc < line.Length && Copyright_LorriVik_g3076._g3138(line, afterMalloc) == '(')
				{
					int openParen = line.IndexOf('(', afterMalloc);
					string arguments = Copyright_LorriVik_g181._g187(line, openParen);
					// Only a malloc call with a single argument qualifies.
					if (arguments.Length > 0 && Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false).Length == 1)
					{
						int sizeofIndex = Copyright_LorriVik_g3076._g3123(arguments, "sizeof", 0, true);
						if (sizeofIndex > -1)
						{
							int afterSizeof = sizeofIndex + "sizeof".Length;

							if (afterSizeof < arguments.Length && Copyright_LorriVik_g3076._g3138(arguments, afterSizeof) == '(')
							{
								int sizeofOpenParen = arguments.IndexOf('(', afterSizeof);

								int sizeofCloseParen = Copyright_LorriVik_g181._g189(arguments, sizeofOpenParen);
								if (sizeofCloseParen > -1)
								{
									string countExpression;
									// sizeof may lead, as in sizeof(int) * n, giving the count
									// from the text after it, or trail, as in n * sizeof(int),
									// giving the text before it. For " * n" the trims leave "n".
									// Any other placement returns false at once, without trying
									// calloc.
									if (sizeofIndex == 0)
									{
										countExpression = arguments.Substring(sizeofCloseParen + 1).TrimStart(new char[] { });
										countExpression = countExpression.TrimStart(new char[] { '*', ' ' });
									}
									else if (sizeofCloseParen == arguments.Length - 1)
									{
										countExpression = arguments.Substring(0, sizeofIndex).TrimEnd(new char[] { });
										countExpression = countExpression.TrimEnd(new char[] { '*', ' ' });
									}
									else
									{
										return false;
									}

									string count = countExpression;
									// A bare malloc(sizeof(T)) leaves no count, so it becomes a
									// one-element array.
									if (count.Length == 0)
									{
										count = "1";
									}

									int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
									if (closeParen > -1)
									{
										line = Copyright_LorriVik_g3076._g3117(line, startIndex, 1 + closeParen - startIndex,
											variableName + " = " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + "[" + count + "]");

										return true;
									}
								}
							}
						}
					}
				}
			}

			int callocIndex = _g3044._g3053(compactLine, variableName + "=calloc");
			if (callocIndex == -1)
			{
				callocIndex = _g3044._g3053(compactLine, variableName + "=(" + typeName + ")calloc");
			}

			if (callocIndex == -1)
			{
				callocIndex = _g3044._g3053(compactLine, variableName + "=(" + typeName + "*)calloc");
			}

			if (callocIndex > -1)
			{
				int afterCalloc = _g3044._g3053(line, "calloc", startIndex) + "calloc".Length;

				if (afterCalloc < line.Length && Copyright_LorriVik_g3076._g3138(line, afterCalloc) == '(')
				{
					int callocOpenParen = line.IndexOf('(', afterCalloc);

					string callocArguments = Copyright_LorriVik_g181._g187(line, callocOpenParen);
					if (callocArguments.Length > 0)
					{
						string[] callocArgumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(callocArguments, ',', false);

						// calloc needs exactly two arguments. Only the first, the element count,
						// is kept, so calloc(n, sizeof(int)) gives an array of length n.
						if (callocArgumentList.Length == 2)
						{
							int callocCloseParen = Copyright_LorriVik_g181._g189(line, callocOpenParen);
							if (callocCloseParen > -1)
							{
								string elementCount = callocArgumentList[0].Trim();

								line = Copyright_LorriVik_g3076._g3117(line, startIndex, 1 + callocCloseParen - startIndex,
									variableName + " = " + _g2549.Copyright_LorriVik_g2586 + " " + typeName + "[" + elementCount + "]");

								return true;
							}
						}
					}
				}
			}

			return false;
		}
	}
}
