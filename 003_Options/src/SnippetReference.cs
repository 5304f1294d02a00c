/*
 * Holds one rewrite rule for a source member (static or instance method, field or constructor,
 * with a fixed parameter count) and applies it to code text. Matches and TryRenameDeclaration
 * decide whether the rule applies to a given member or declaration. ReplaceConstructorCalls
 * rewrites "new Class(...)" expressions. ReplaceUnqualifiedReferences locates bare uses through
 * ReferenceFinder and hands each found span to ReplaceUnqualifiedReference, while
 * ReplaceQualifiedReference handles "qualifier.Name" uses. All rewrites emit member access as "->"
 * and "::" when App.IsCppTarget is set and "." otherwise, and expand ArgumentTemplate through
 * BuildArgumentList.
 */
using System;
using System.Collections.Generic;
using System.Text;

	public class SnippetReference
	{
		/// <summary>
		/// Built in the constructor only for methods and constructors and null for fields; it is
		/// passed to the method-reference finders in ReplaceUnqualifiedReferences.
		/// </summary>
		private readonly MatchOptions matchOptions;

		public readonly string OriginalName;
		public readonly bool IsInstance;
		public readonly bool IsMethod;
		public readonly bool IsConstructor;
		public readonly int ParameterCount;
		public readonly string NewName;
		public readonly bool ReplacesWithInstanceMember;
		public readonly bool HasArgumentTemplate;
		public readonly bool ReplacesWithConstructor;
		public readonly string ReplacementClass;
		/// <summary>
		/// One-based position of the call argument that becomes the receiver when an unqualified
		/// static call is rewritten to an instance member; values below 1 disable that rewrite.
		/// </summary>
		public readonly int InstanceArgumentIndex;
		public readonly bool RequiresHelper;
		/// <summary>
		/// Comma-separated list in which "A&lt;n&gt;" (either case of A) stands for the n-th actual
		/// argument, "instance" for the qualifier, and any other item is copied literally.
		/// </summary>
		public readonly string ArgumentTemplate;

		public SnippetReference(string originalName, bool isInstance, bool isMethod, bool isConstructor, int parameterCount, string newName, bool replacesWithInstanceMember, bool hasArgumentTemplate, bool replacesWithConstructor, string replacementClass, int instanceArgumentIndex, bool requiresHelper, string argumentTemplate)
		{
			this.OriginalName = originalName;
			this.IsInstance = isInstance;
			this.IsMethod = isMethod;
			this.IsConstructor = isConstructor;
			this.ParameterCount = parameterCount;
			this.NewName = newName;
			this.ReplacesWithInstanceMember = replacesWithInstanceMember;
			this.HasArgumentTemplate = hasArgumentTemplate;
			this.ReplacesWithConstructor = replacesWithConstructor;
			this.ReplacementClass = replacementClass;
			this.InstanceArgumentIndex = instanceArgumentIndex;
			this.RequiresHelper = requiresHelper;
			this.ArgumentTemplate = argumentTemplate;

			// The parameter count is used as both bounds here, so the finder is given exactly
			// ParameterCount arguments to accept.
			if (this.IsMethod || this.IsConstructor)
			{
				this.matchOptions = new MatchOptions(true, this.IsConstructor, false, this.ParameterCount > 0, this.ParameterCount, this.ParameterCount, false, !this.IsInstance);
			}
			else
			{
				this.matchOptions = null;
			}
		}

		/// <summary>
		/// Goes through the constructor again, so the copy gets its own matchOptions derived from
		/// the same flags.
		/// </summary>
		public SnippetReference Clone
		{
			get
			{
				return new SnippetReference(this.OriginalName, this.IsInstance, this.IsMethod, this.IsConstructor, this.ParameterCount, this.NewName, this.ReplacesWithInstanceMember, this.HasArgumentTemplate, this.ReplacesWithConstructor, this.ReplacementClass, this.InstanceArgumentIndex, this.RequiresHelper, this.ArgumentTemplate);
			}
		}

		/// <summary>
		/// IsInstance is tested first, so an instance rule reports "Instance Method" or "Instance
		/// Field" whatever IsConstructor holds; IsConstructor wins over IsMethod only for
		/// non-instance rules.
		/// </summary>
		public string Kind
		{
			get
			{
				if (this.IsInstance)
				{
					if (this.IsMethod)
					{
						return "Instance Method";
					}
					else
					{
						return "Instance Field";
					}
				}
				else if (this.IsConstructor)
				{
					return "Constructor";
				}
				else if (this.IsMethod)
				{
					return "Static Method";
				}
				else
				{
					return "Static Field";
				}
			}
		}

		/// <summary>
		/// Renames a declaration only for ordinary member rules (not constructors or rules that
		/// become constructor calls) whose name and parameter count both match. Every whole-word
		/// occurrence of the name in code is replaced, and name is updated so the caller continues
		/// with the new name.
		/// </summary>
		public bool TryRenameDeclaration(ref string code, int parameterCount, ref string name)
		{
			if (!this.IsConstructor && !this.ReplacesWithConstructor && this.OriginalName == name && this.ParameterCount == parameterCount)
			{
				code = StringHelper.ReplaceWholeWord(code, name, this.NewName, false, true);

				name = this.NewName;

				return true;
			}
			return false;
		}

		/// <summary>
		/// For constructors only the parameter count is compared, and the name, instance and method
		/// flags are ignored; any other member must agree on all four.
		/// </summary>
		public bool Matches(string name, bool isConstructor, bool isInstance, bool isMethod, int parameterCount)
		{
			if (isConstructor)
			{
				if (this.IsConstructor && this.ParameterCount == parameterCount)
				{
					return true;
				}
			}
			else if (this.OriginalName == name && this.IsInstance == isInstance && this.IsMethod == isMethod && this.ParameterCount == parameterCount)
			{
				return true;
			}
			return false;
		}

		public void ReplaceConstructorCalls(ref string code, string className)
		{
			int position = -1;

			// Each search starts one past the last hit; since the replacement is written at that
			// same position, the scan moves on past the rewritten text.
			while ((position = StringHelper.IndexOfCode(code, Keywords.New + " " + className + "(", position + 1, true)) > -1)
			{
				// On cancellation the code is left with whatever calls were already rewritten.
				if (App.IsCancelled)
				{
					return;
				}

				int openIndex = code.IndexOf('(', position);

				int closeIndex = BracketHelper.FindClosingParenthesis(code, openIndex);

				if (closeIndex > -1)
				{
					string arguments = BracketHelper.GetParenthesizedText(code, openIndex, closeIndex);

					// Argument count: empty parentheses count as zero, otherwise commas are split
					// outside nested brackets, so "new Foo(a, f(b, c))" has 2 arguments.
					if ((arguments.Length == 0 && this.ParameterCount == 0) || (arguments.Length > 0 && StringHelper.SplitOutsideBrackets(arguments, ',', false).Length == this.ParameterCount))
					{
						// With ReplacementClass "Util", NewName "Make" and template "A2, A1", "new
						// Foo(a, b)" becomes "Util.Make(b, a)"; an empty template yields "()", so
						// the original arguments are not carried over.
						string argumentList = this.BuildArgumentList(code, openIndex, "");

						string replacement = this.ReplacementClass + "." + this.NewName + argumentList;

						code = StringHelper.ReplaceRange(code, position, 1 + closeIndex - position, replacement);

						if (this.RequiresHelper)
						{
							HelperClasses.MarkRequired();
						}
					}
				}
			}
		}

		/// <summary>
		/// Scans code for each whole-word occurrence of the original name, asks ReferenceFinder
		/// whether it is a real reference from within className, and rewrites the confirmed span.
		/// </summary>
		internal void ReplaceUnqualifiedReferences(ref string code, string className, List<string> lines, int lineIndex, ConversionContext context)
		{
			bool matchWholeWord = true;

			if (this.IsMethod)
			{
				int position = -1;

				while ((position = StringHelper.IndexOfWord(code, this.OriginalName, position + 1, false, matchWholeWord)) > -1)
				{
					if (App.IsCancelled)
					{
						return;
					}

					int start, end;

					string foundQualifier;

					string foundType;

					// App.UseExtendedMatching chooses between the extended and legacy finders;
					// both return the reference span in start and end.
					if ((App.UseExtendedMatching && ReferenceFinder.FindMethodReference(code, this.OriginalName, position, ScopeKind.Global, true, className, 0, null, out foundQualifier, out foundType, Settings.Current.Symbols, out start, out end, this.matchOptions, false, false, context, null, false, false)) || (!App.UseExtendedMatching && ReferenceFinder.FindMethodReferenceLegacy(code, this.OriginalName, position, ScopeKind.Global, true, className, 0, null, out foundQualifier, out foundType, Settings.Current.Symbols, out start, out end, this.matchOptions, false, context, null, false, false)))
					{
						string match = code.Substring(start, end - start);

						int originalStart = start;

						this.ReplaceUnqualifiedReference(ref code, match, ref start, ref end);

						// Shifts the scan position by however far the rewrite moved start, so the
						// next search begins relative to the rewritten text.
						position += start - originalStart;
					}
				}
			}
			else
			{
				int position = -1;

				while ((position = StringHelper.IndexOfWord(code, this.OriginalName, position + 1, false, matchWholeWord)) > -1)
				{
					if (App.IsCancelled)
					{
						return;
					}

					string foundType;

					int start, end;

					if (ReferenceFinder.FindFieldReference(code, this.OriginalName, position, ScopeKind.Global, true, className, 0, null, out foundType, Settings.Current.Symbols, out start, out end, false, context, false))
					{
						string match = code.Substring(start, end - start);

						int originalStart = start;

						this.ReplaceUnqualifiedReference(ref code, match, ref start, ref end);

						position += start - originalStart;
					}
				}
			}
		}

		/// <summary>
		/// Rewrites one unqualified reference occupying start to end. Instance rules are left alone
		/// here because a bare name has no receiver; they are handled by ReplaceQualifiedReference.
		/// </summary>
		public void ReplaceUnqualifiedReference(ref string code, string match, ref int start, ref int end)
		{
			if (this.IsInstance)
			{
				return;
			}

			// A method match must end with ")", meaning the span includes the call's argument
			// list, which the code below locates from end - 1.
			if (this.IsMethod && !TextHelper.EndsWith(match, ')'))
			{
				return;
			}

			// The helper is marked once the match passes the two checks above, even if a later
			// step returns without rewriting.
			if (this.RequiresHelper)
			{
				HelperClasses.MarkRequired();
			}

			string memberAccess, staticAccess;

			if (App.IsCppTarget)
			{
				memberAccess = "->";

				staticAccess = "::";
			}
			else
			{
				memberAccess = ".";

				staticAccess = ".";
			}

			if (this.ReplacesWithInstanceMember)
			{
				if (this.IsMethod)
				{
					// Example: "Len(s)" with InstanceArgumentIndex 1 and NewName "length" becomes
					// "s.length" plus the postfix ("s->length..." for a C++ target).
					if (this.InstanceArgumentIndex < 1)
					{
						return;
					}

					// end - 1 is the closing parenthesis of the match, so this finds the "(" that
					// pairs with it.
					int openIndex = BracketHelper.FindOpeningParenthesis(code, end - 1);

					if (openIndex == -1)
					{
						return;
					}

					string arguments = BracketHelper.GetParenthesizedText(code, openIndex);

					// A call with no arguments has no receiver to take, so nothing is replaced.
					if (arguments.Length > 0)
					{
						string[] argumentList = StringHelper.SplitOutsideBrackets(arguments, ',', false);

						if (argumentList.Length < this.InstanceArgumentIndex)
						{
							return;
						}
						string instance = argumentList[this.InstanceArgumentIndex - 1].Trim();

						string replacement;

						if (this.HasArgumentTemplate)
						{
							// With template "A2", "Sub(s, 2)" at index 1 becomes "s.Sub" plus the
							// postfix followed by "(2)".
							string argumentText = this.BuildArgumentList(code, openIndex, "");

							replacement = instance + memberAccess + this.NewName + "DorbevoNameManglePostfix" + argumentText;
						}
						else
						{
							replacement = instance + memberAccess + this.NewName + "DorbevoNameManglePostfix";
						}

						code = StringHelper.ReplaceRange(code, start, end - start, replacement);

						end = start + match.Length;

						return;
					}
				}
			}
			else
			{
				// Static rewrite: the whole matched span from start to end is replaced by the text
				// built below.
				string replacement;
				if (this.IsMethod)
				{
					// HasArgumentTemplate is tested before ReplacesWithConstructor, so a rule with
					// both produces the static call form.
					if (this.HasArgumentTemplate)
					{
						int openIndex = BracketHelper.FindOpeningParenthesis(code, end - 1);
						if (openIndex == -1)
						{
							return;
						}

						string argumentText = this.BuildArgumentList(code, openIndex, "");

						replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix" + argumentText;
					}
					else if (this.ReplacesWithConstructor)
					{
						int openIndex = BracketHelper.FindOpeningParenthesis(code, end - 1);
						if (openIndex == -1)
						{
							return;
						}

						string argumentText = this.BuildArgumentList(code, openIndex, "");

						replacement = Keywords.New + " " + this.ReplacementClass + argumentText;
					}
					else
					{
						// Without a template no argument list is appended, so the call's original
						// arguments are dropped along with the rest of the span.
						replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix";
					}
				}
				else
				{
					if (this.HasArgumentTemplate)
					{
						string templateArguments = "(" + this.ArgumentTemplate + ")";

						// With accessor generation on, a field read becomes a getter call and a
						// field assignment becomes a setter call.
						if (App.GenerateAccessorMethods || App.GenerateAccessorFunctions)
						{
							string assignedValue, assignmentOperator;

							// On an assignment the setter conversion edits code itself, so the
							// method returns without the range replacement below.
							if (AssignmentHelper.TryParseAssignment(code, match, start, out assignedValue, out assignmentOperator))
							{
								string setterName = this.ReplacementClass + staticAccess + AccessorPrefixes.Setter + this.NewName + "DorbevoNameManglePostfix";
								AssignmentHelper.ConvertAssignmentToSetter(ref code, match, start, assignmentOperator, assignedValue, setterName);

								if (this.ArgumentTemplate.Length > 0)
								{
									// The template is spliced in as the leading arguments of the
									// setter call produced just above, e.g. "setX(v)" becomes
									// "setX(T, v)".
									int setterIndex = code.IndexOf(setterName, start, StringComparison.Ordinal);
									if (setterIndex > -1)
									{
										int openIndex = code.IndexOf('(', setterIndex + setterName.Length);
										if (openIndex > -1)
										{
											code = code.Insert(openIndex + 1, this.ArgumentTemplate + ", ");
										}
									}
								}

								return;
							}
							else
							{
								replacement = this.ReplacementClass + staticAccess + AccessorPrefixes.Getter + this.NewName + "DorbevoNameManglePostfix" + templateArguments;
							}
						}
						else
						{
							// Without accessor generation the template is still appended as a
							// call, e.g. "Cls.Name" plus the postfix followed by "(A)".
							replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix" + templateArguments;
						}
					}
					else
					{
						replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix";
					}
				}

				code = StringHelper.ReplaceRange(code, start, end - start, replacement);

				// Moves end to the end of the new text so the caller continues after it.
				end = start + replacement.Length;
			}
		}

		/// <summary>
		/// firstOption and secondOption are forwarded to the core method; the shorter overloads
		/// pass false for both.
		/// </summary>
		public bool ReplaceQualifiedReference(ref string code, string qualifier, ref int start, ref int end, List<string> lines, ref int lineIndex, StringBuilder output, bool firstOption, bool secondOption)
		{
			return this.ReplaceQualifiedReferenceCore(ref code, qualifier, ref start, ref end, lines, ref lineIndex, output, firstOption, secondOption);
		}
		public bool ReplaceQualifiedReference(ref string code, string qualifier, ref int start, ref int end, List<string> lines, ref int lineIndex, StringBuilder output)
		{
			return this.ReplaceQualifiedReferenceCore(ref code, qualifier, ref start, ref end, lines, ref lineIndex, output, false, false);
		}
		/// <summary>
		/// Passes no lines or output, so the core method skips recording property references.
		/// </summary>
		public bool ReplaceQualifiedReference(ref string code, string qualifier, ref int start, ref int end)
		{
			int lineIndex = 0;

			return this.ReplaceQualifiedReferenceCore(ref code, qualifier, ref start, ref end, null, ref lineIndex, null, false, false);
		}

		/// <summary>
		/// Rewrites "qualifier.Name" for instance rules. start to end covers the qualifier and end
		/// is where ".Name" begins. Returns true when code was changed and false when the text
		/// there does not fit the rule.
		/// </summary>
		private bool ReplaceQualifiedReferenceCore(ref string code, string qualifier, ref int start, ref int end, List<string> lines, ref int lineIndex, StringBuilder output, bool firstOption, bool secondOption)
		{
			if (!this.IsInstance)
			{
				return false;
			}

			// Nothing follows the qualifier, so there can be no ".Name".
			if (end >= code.Length)
			{
				return false;
			}

			string memberAccess, staticAccess;

			if (App.IsCppTarget)
			{
				memberAccess = "->";

				staticAccess = "::";
			}
			else
			{
				memberAccess = ".";

				staticAccess = ".";
			}

			int openIndex = -1;

			if (this.IsMethod)
			{
				string arguments;

				// Generic call form "obj.Name<T>(...)": the closing ">" must be found and the next
				// non-whitespace character must be "(".
				if (StringHelper.MatchesAt(code, end, "." + this.OriginalName + "<", false, true, true))
				{
					int angleIndex = code.IndexOf('<', end);
					int closeAngleIndex = BracketHelper.FindClosingAngleBracket(code, angleIndex);

					if (closeAngleIndex == -1)
					{
						return false;
					}

					if (!(closeAngleIndex + 1 < code.Length && StringHelper.NextNonWhitespaceChar(code, closeAngleIndex + 1) == '('))
					{
						return false;
					}

					openIndex = code.IndexOf('(', closeAngleIndex + 1);
				}
				else if (!StringHelper.MatchesAt(code, end, "." + this.OriginalName + "(", false, true, true))
				{
					return false;
				}

				// openIndex points at the "(": for "name<...>(" it was set past the closing angle
				// bracket above, and for the plain form "name(" it follows the name.
				if (openIndex == -1)
				{
					// For "obj.Get(x)", end is 3 (the dot), so openIndex is 3 + 1 + 3 = 7, the
					// "(".
					openIndex = end + 1 + this.OriginalName.Length;
				}

				arguments = BracketHelper.GetParenthesizedText(code, openIndex);

				// The argument count must equal ParameterCount; empty parentheses count as zero
				// arguments.
				if (arguments.Length == 0)
				{
					if (this.ParameterCount > 0)
					{
						return false;
					}
				}
				else if (StringHelper.SplitOutsideBrackets(arguments, ',', false).Length != this.ParameterCount)
				{
					return false;
				}
			}
			else if (!StringHelper.MatchesAt(code, end, "." + this.OriginalName, false, false, true) || StringHelper.MatchesAt(code, end, "." + this.OriginalName + "(", false, true, true) || StringHelper.MatchesAt(code, end, "." + this.OriginalName + "<", false, true, true))
			{
				return false;
			}

			if (this.RequiresHelper)
			{
				HelperClasses.MarkRequired();
			}

			// Keeps the qualifier as receiver and renames the member in place.
			if (this.ReplacesWithInstanceMember)
			{
				string newMember = this.NewName + "DorbevoNameManglePostfix";

				// The argument list lies after the name, so rewriting it first leaves the name's
				// index (end + 1) valid for the rename below.
				if (this.IsMethod)
				{
					if (this.HasArgumentTemplate)
					{
						// With template "A1, instance", "obj.Get(x)" becomes "obj." NewName, the
						// postfix, then "(x, obj)"; without a template the arguments are removed
						// entirely.
						this.ReplaceArgumentList(ref code, openIndex, qualifier);
					}
					else
					{
						this.RemoveArgumentList(ref code, openIndex);
					}
				}
				else if (this.HasArgumentTemplate)
				{
					// The template call is inserted right after the name before the name is
					// replaced, so this index is still correct at insertion time.
					int insertIndex = end + ".".Length + this.OriginalName.Length;

					if (App.GenerateAccessorMethods || App.GenerateAccessorFunctions)
					{
						if (App.TrackPropertyReferences && lines != null && output != null)
						{
							TextHelper.RecordPropertyReference(code, this.OriginalName, end);
						}

						string fullName = qualifier + "." + this.OriginalName;

						string assignedValue, assignmentOperator;

						if (AssignmentHelper.TryParseAssignment(code, fullName, start, out assignedValue, out assignmentOperator))
						{
							string setterName = qualifier + memberAccess + AccessorPrefixes.Setter + this.NewName + "DorbevoNameManglePostfix";
							AssignmentHelper.ConvertAssignmentToSetter(ref code, fullName, start, assignmentOperator, assignedValue, setterName);

							if (this.ArgumentTemplate.Length > 0)
							{
								// Same rule as for unqualified fields: the template goes into
								// the setter call produced just above.
								int setterIndex = code.IndexOf(setterName, start, StringComparison.Ordinal);
								if (setterIndex > -1)
								{
									int argumentsStart = code.IndexOf('(', setterIndex + setterName.Length);
									if (argumentsStart > -1)
									{
										code = code.Insert(argumentsStart + 1, this.ArgumentTemplate + ", ");
									}
								}
							}

							return true;
						}
						else
						{
							// A read of the field becomes a getter call, so the getter prefix goes
							// in front of the new member name.
							newMember = AccessorPrefixes.Getter + newMember;
						}
					}

					if (insertIndex == code.Length)
					{
						code = code + "(" + this.ArgumentTemplate + ")";
					}
					else
					{
						code = code.Insert(insertIndex, "(" + this.ArgumentTemplate + ")");
					}
				}

				// Replaces only the original name after the dot, leaving the qualifier and
				// anything inserted after the name in place.
				code = StringHelper.ReplaceRange(code, end + 1, 1 * this.OriginalName.Length, newMember);
			}
			else
			{
				// Static replacement of an instance member: the qualifier is removed from the
				// front and is available to the template as "instance".
				if (this.IsMethod)
				{
					if (this.HasArgumentTemplate)
					{
						this.ReplaceArgumentList(ref code, openIndex, qualifier);
					}
					else
					{
						this.RemoveArgumentList(ref code, openIndex);
					}
					string replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix";

					// The span from start to openIndex (qualifier, dot and name, plus any type
					// arguments) becomes the static name. For example "obj.Len()" with template
					// "instance" ends as "Str." plus the new name, the postfix and "(obj)".
					code = StringHelper.ReplaceRange(code, start, openIndex - start, replacement);
				}
				else
				{
					string replacement;

					// The getter prefix is added only when accessor generation is on and the rule
					// has a template.
					if (App.GenerateAccessorMethods || App.GenerateAccessorFunctions)
					{
						if (this.HasArgumentTemplate)
						{
							replacement = this.ReplacementClass + staticAccess + AccessorPrefixes.Getter + this.NewName + "DorbevoNameManglePostfix";
						}
						else
						{
							replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix";
						}
					}
					else
					{
						replacement = this.ReplacementClass + staticAccess + this.NewName + "DorbevoNameManglePostfix";
					}

					// Index just past ".Name", computed before any insertion so it marks the end
					// of the text replaced below.
					int nameEnd = end + ".".Length + this.OriginalName.Length;

					if (this.HasArgumentTemplate)
					{
						if (App.GenerateAccessorMethods || App.GenerateAccessorFunctions)
						{
							string fullName = qualifier + "." + this.OriginalName;

							string assignedValue, assignmentOperator;

							if (AssignmentHelper.TryParseAssignment(code, fullName, start, out assignedValue, out assignmentOperator))
							{
								string setterName = this.ReplacementClass + staticAccess + AccessorPrefixes.Setter + this.NewName + "DorbevoNameManglePostfix";
								AssignmentHelper.ConvertAssignmentToSetter(ref code, fullName, start, assignmentOperator, assignedValue, setterName);

								if (this.ArgumentTemplate.Length > 0)
								{
									int setterIndex = code.IndexOf(setterName, start, StringComparison.Ordinal);
									if (setterIndex > -1)
									{
										int argumentsStart = code.IndexOf('(', setterIndex + setterName.Length);
										if (argumentsStart > -1)
										{
											code = code.Insert(argumentsStart + 1, this.ArgumentTemplate + ", ");
										}
									}
								}

								return true;
							}
						}

						// The template call goes after the name first, so replacing start to
						// nameEnd afterwards keeps it attached to the new name.
						if (nameEnd == code.Length)
						{
							code = code + "(" + this.ArgumentTemplate + ")";
						}
						else
						{
							code = code.Insert(nameEnd, "(" + this.ArgumentTemplate + ")");
						}
					}

					code = StringHelper.ReplaceRange(code, start, nameEnd - start, replacement);
				}

				// end is moved to start plus the length of ReplacementClass.
				end = start + this.ReplacementClass.Length;
			}

			return true;
		}

		/// <summary>
		/// Deletes the whole parenthesised list, both parentheses included; if no closing
		/// parenthesis is found the code is unchanged.
		/// </summary>
		private void RemoveArgumentList(ref string code, int openIndex)
		{
			int closeIndex = BracketHelper.FindClosingParenthesis(code, openIndex);

			if (closeIndex > -1)
			{
				code = code.Remove(openIndex, 1 + closeIndex - openIndex);
			}
		}

		/// <summary>
		/// Swaps "(...)" for the list built from the template, with instance standing for the
		/// "instance" token; unchanged when no closing parenthesis is found.
		/// </summary>
		private void ReplaceArgumentList(ref string code, int openIndex, string instance)
		{
			int closeIndex = BracketHelper.FindClosingParenthesis(code, openIndex);

			if (closeIndex > -1)
			{
				string argumentList = this.BuildArgumentList(code, openIndex, instance);

				code = StringHelper.ReplaceRange(code, openIndex, 1 + closeIndex - openIndex, argumentList);
			}
		}

		/// <summary>
		/// Expands ArgumentTemplate against the call whose "(" is at openIndex. Example: template
		/// "A2, 0, instance" with call "(x, y)" and instance "obj" gives "(y, 0, obj)".
		/// </summary>
		private string BuildArgumentList(string code, int openIndex, string instance)
		{
			// Without a call position the raw template is returned, without parentheses.
			if (openIndex == -1)
			{
				return this.ArgumentTemplate;
			}
			else
			{
				string result = "(";

				// An empty template gives "()".
				if (this.ArgumentTemplate.Length > 0)
				{
					string arguments = BracketHelper.GetParenthesizedText(code, openIndex);

					string[] actualArguments;

					if (arguments.Length > 0)
					{
						actualArguments = StringHelper.SplitOutsideBrackets(arguments, ',', false);
					}
					else
					{
						actualArguments = null;
					}

					string[] templateArguments = StringHelper.SplitOutsideBrackets(this.ArgumentTemplate, ',', false);

					for (int index = 0; index < templateArguments.Length; index++)
					{
						if (index > 0)
						{
							result += ", ";
						}

						templateArguments[index] = templateArguments[index].Trim();

						// "A2" and "a2" both select the second actual argument, since the index is
						// one-based and converted with - 1.
						if (TextHelper.StartsWith(templateArguments[index].ToUpper(), 'A') && NumberHelper.IsInteger(templateArguments[index].Substring(1)))
						{
							int argumentIndex = NumberHelper.ParseInteger(templateArguments[index].Substring(1)) - 1;

							// An index beyond the actual arguments adds nothing but keeps its
							// separator, so template "A1, A3" with "(x, y)" gives "(x, )".
							if (actualArguments != null && argumentIndex < actualArguments.Length)
							{
								result += actualArguments[argumentIndex].Trim();
							}
						}
						else if (templateArguments[index] == "instance")
						{
							result += instance;
						}
						else
						{
							result += templateArguments[index];
						}
					}
				}

				return result + ")";

			}
		}
	}
