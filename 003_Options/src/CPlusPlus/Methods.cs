/*
 * Records what the C++ converter knows about user types and declared variables, and rewrites each
 * variable's uses in a code string. UserTypeInfo gathers operator conversions one AddOperator call
 * at a time, and parses a function-pointer declaration into a const flag and a comma-separated
 * list of parameter names. VariableDeclaration wraps its type in a VariableType and scans the code
 * for the variable's name at a local, class or global extent. Each reference found is rewritten in
 * place through that VariableType. Rewrites change the string's length, so every scan shifts its
 * running index by how far the expression start moved before it searches again. The scans stop
 * early when App.IsCancelled is set.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Options = SolbeFen_to_Java_Converter;
using Microsoft.Win32;
using Source;
using Python;
using PHP;
using Ruby;
using CPlusPlus;
using CPlusPlusToCSharp;

namespace CPlusPlus
{
	// Type information including overloaded operators and function-pointer signatures.
	internal class UserTypeInfo : TypeInfoBase
	{
		/// <summary>
		/// Created on the first operator that yields a conversion, so it stays null for a type
		/// without one, and GetOperatorConversions then returns null.
		/// </summary>
		private List<OperatorConversion> _m_operatorConversions;
		private bool _m_bHasLessThanOperator;
		/// <summary>
		/// Only SetFunctionPointerSignature sets this, and only ever to true.
		/// </summary>
		private bool _m_bIsMethodPointer;
		private bool _m_bFunctionPointerIsConst;
		/// <summary>
		/// Parameter names joined with ", ", for example "p1, s"; empty when the parameter list is
		/// empty.
		/// </summary>
		private string _m_functionPointerParameters = "";

		public UserTypeInfo(string name, string fileName, TypeOrigin origin, TypeKind typeKind, List<BaseTypeInfo> baseTypes, List<string> templateParameters)
			: base(name, fileName, origin, templateParameters, typeKind, baseTypes)
		{
		}

		public void SetFunctionPointerSignature(string declaration, bool bIsMethodPointer)
		{
			// A later call with false leaves an earlier true in place.
			if (bIsMethodPointer)
				_m_bIsMethodPointer = true;
			// Any whole-word const anywhere in the declaration counts, not just a trailing method
			// const.
			_m_bFunctionPointerIsConst = StringParser.IndexOfIdentifier(declaration, Keywords.Const, 0, true) > -1;
			// The last ')' closes the parameter list, and its matching '(' opens it; nested
			// parentheses in the pointer part are skipped this way.
			int closeParenIndex = declaration.LastIndexOf(')');
			int openParenIndex = Brackets.FindOpeningParen(declaration, closeParenIndex);
			// With no matching '(', the names stored by an earlier call are kept.
			if (openParenIndex > -1)
			{
				string parameterText = Brackets.TextBetween(declaration, openParenIndex, closeParenIndex);
				string parameterNames = "";
				if (parameterText.Length > 0)
				{
					// Splits only on top-level commas, so a template argument such as "map<int,
					// int>" stays one parameter.
					string[] parameters = StringParser.SplitTopLevel(parameterText, ',', false);
					int unnamedCount = 0;
					for (int i = 0; i < parameters.Length; i++)
					{
						if (i > 0)
							parameterNames += ", ";
						// An array parameter such as "int a[4]" is cut at '[' so that its name is
						// the last word.
						if (StringParser.IsCharAtOffset(parameters[i], -1, ']', true))
						{
							int bracketIndex = parameters[i].IndexOf('[');
							if (bracketIndex > -1)
								parameters[i] = parameters[i].Substring(0, bracketIndex);
						}
						// Trailing pointer and reference marks are dropped, so "char*" and "char
						// *" both become "char" and count as unnamed.
						string trimmedParameter = parameters[i].TrimStart().TrimEnd('*', '&', ' ');
						// Parameters without a name get a generated one.
						if ((trimmedParameter.IndexOf(' ') == -1 || TextUtils.EndsWithChar(trimmedParameter, '>')) && trimmedParameter != "...")
						{
							unnamedCount++;
							// The counter only advances on unnamed parameters, so generated names
							// are p1, p2, … in order of appearance.
							parameterNames = parameterNames + "p" + unnamedCount.ToString();
							continue;
						}
						parameterNames += IdentifierUtils.GetDeclaredName(parameters[i].Trim(), -1);
					}
				}
				_m_functionPointerParameters = parameterNames;
			}
		}

		public void AddOperator(string operatorText)
		{
			// Operators that are not converted give no entry. An assignment operator is the only
			// one of them whose presence is recorded.
			OperatorKind kind = OperatorMap.GetOperatorKind(operatorText);
			if (kind == OperatorKind.OpNotConverted)
			{
				if (TextUtils.IndexOfWord(operatorText, "operator =") > -1)
					_m_bHasAssignmentOperator = true;
				return;
			}

			if (kind == OperatorKind.OpFunctorMethod)
				_m_bHasFunctorMethod = true;
			else if (kind == OperatorKind.OpLogicalNot)
				_m_bHasLogicalNotOperator = true;
			else if (kind == OperatorKind.OpIndirection)
			{
				_m_bHasIndirectionOperator = true;
				// The conversion context is told as well as the type, so indirection and
				// dereference support is known beyond this type.
				ConversionContext.Current.NoteIndirectionOperator();
			}
			else if (kind == OperatorKind.OpDereference)
			{
				_m_bHasDereferenceOperator = true;
				ConversionContext.Current.NoteIndirectionOperator();
			}

			string methodName = OperatorMap.GetMethodName(kind);
			OperatorConversion conversion;
			// A cast operator keeps its target type text rather than a method name. "operator
			// double" yields a conversion built from "double". Cast text that does not start with
			// the operator keyword after normalizing is dropped.
			if (kind == OperatorKind.OpExplicitCast)
			{
				string normalized = Declarations.NormalizeOperator(operatorText);
				if (TextUtils.StartsWithWord(normalized, Keywords.Operator))
					conversion = new OperatorConversion(normalized.Substring(Keywords.Operator.Length).TrimStart());
				else
					return;
			}
			else
				conversion = new OperatorConversion(kind, methodName);

			if (_m_operatorConversions == null)
				_m_operatorConversions = new List<OperatorConversion>();
			// No duplicate check is made: declaring the same operator twice adds two entries.
			_m_operatorConversions.Add(conversion);
			// Set only after the conversion is stored, so a dropped cast never affects this flag.
			if (kind == OperatorKind.OpLessThan)
				_m_bHasLessThanOperator = true;
		}

		public bool HasLessThanOperator
		{
			get
			{
				return _m_bHasLessThanOperator;
			}
		}

		/// <summary>
		/// The flags come back through out parameters, next to the list, so one call supplies
		/// everything needed to emit operator members.
		/// </summary>
		public List<OperatorConversion> GetOperatorConversions(out bool bHasLogicalNot, out bool bHasIndirection, out bool bHasDereference)
		{
			bHasLogicalNot = _m_bHasLogicalNotOperator;
			bHasIndirection = _m_bHasIndirectionOperator;
			bHasDereference = _m_bHasDereferenceOperator;
			return _m_operatorConversions;
		}

		public void GetFunctionPointerSignature(out bool bIsMethodPointer, out bool bIsConst, out string parameters)
		{
			// Parsed signature data is reported only for function-pointer types. Any other kind
			// gets false, false and "", whatever SetFunctionPointerSignature stored.
			if (_m_typeKind == TypeKind.FunctionPointerType)
			{
				bIsMethodPointer = _m_bIsMethodPointer;
				bIsConst = _m_bFunctionPointerIsConst;
				parameters = _m_functionPointerParameters;
				return;
			}
			bIsMethodPointer = false;
			bIsConst = false;
			parameters = "";
		}
	}

	// A declared variable whose references are converted in the code.
	internal class VariableDeclaration : VariableBase
	{
		public VariableType DeclaredType { get; private set; }
		public NamespaceInfo Namespace { get; private set; }
		public string QualifiedName { get; private set; }

		public VariableDeclaration(string name, bool bIsStatic, string className, string fileName, bool bIsPublic, bool bIsProtected, string typeName, bool bIsExtern,
			bool bIsConst, bool bIsUnsigned, TypeKind typeKind, int declarationPosition, bool bIsReference, string typePrefix, string typeSuffix,
			bool bIsClassMember, PointerInfo pointerInfo, bool bIsArray, NamespaceInfo namespaceInfo, string qualifiedName)
			: base(name, bIsStatic, bIsClassMember, bIsExtern, bIsPublic, bIsProtected, className, fileName, declarationPosition)
		{
			Namespace = namespaceInfo;
			QualifiedName = qualifiedName;
			// Type details passed to the constructor are kept in DeclaredType, which does all
			// reference rewriting.
			DeclaredType = new VariableType(typeName, bIsConst, bIsUnsigned, typeKind, bIsReference, typePrefix, typeSuffix, pointerInfo, bIsArray);
		}

		public new VariableDeclaration Parent
		{
			get
			{
				return (VariableDeclaration)base.Parent;
			}
		}

		public void ClearQualifiedName()
		{
			QualifiedName = "";
		}

		public void SetNamespace(NamespaceInfo namespaceInfo)
		{
			Namespace = namespaceInfo;
			// The qualified name is rebuilt from the plain name each time the namespace changes.
			QualifiedName = Options.ConverterSettings.QualifyName(Name, NameQualification.None);
		}

		public override bool TryGetConvertedType(string text, bool bForDeclaration, out string typeName, out string typePrefix, out string typeSuffix)
		{
			return DeclaredType.TryGetConvertedType(text, bForDeclaration, out typeName, out typePrefix, out typeSuffix);
		}

		public override bool TryGetDeclarationParts(string text, out string prefix, out string name, out string suffix)
		{
			return DeclaredType.TryGetDeclarationParts(text, out prefix, out name, out suffix, false);
		}

		/// <summary>
		/// Returns true when one reference at position was rewritten, and moves position with any
		/// shift. It tries a static-style reference first, then member access, then an instance
		/// reference.
		/// </summary>
		public bool ConvertGlobalReference(ref string code, ref int position, string currentClassName, List<string> requiredImports, ref int importPosition, bool bInHeader, bool bOperatorsOnly)
		{
			// Only variables with a class name are handled here; the rest return false.
			if (ClassName.Length > 0)
			{
				// Operators-only mode applies only to types that declare indirection or
				// dereference; others return false.
				if (bOperatorsOnly && !DeclaredType._m_bHasIndirectionOperator && !DeclaredType._m_bHasDereferenceOperator)
					return false;
				string qualifier;
				int expressionStart, nameEndIndex;
				if (ReferenceFinder.FindStaticReference(code, Name, position, ClassExtent.Global, IsStatic, OriginalClassName, DeclarationScope, SourceFileName, out qualifier, currentClassName, out expressionStart, out nameEndIndex, bInHeader, CodeOrigin.UserCode, false))
				{
					if (IsStatic)
						StaticReferences.AdjustQualifier(ref code, ref qualifier, Name, OriginalClassName, ref expressionStart, ref nameEndIndex, ref position);
					ConvertFoundReference(ref code, qualifier, bOperatorsOnly, requiredImports, ref importPosition, ref expressionStart, ref position, ref nameEndIndex);
					return true;
				}
				if (DeclaredType.ConvertMemberAccess(ref code, this, ClassExtent.Global, bInHeader, currentClassName))
					return true;
				if (DeclaredType.RequiresInstanceConversion && !bOperatorsOnly && ConvertInstanceReference(ref code, ClassExtent.Global, currentClassName, bInHeader, requiredImports, ref importPosition, ref position))
					return true;
			}
			return false;
		}

		private bool ConvertInstanceReference(ref string code, ClassExtent extent, string currentClassName, bool bInHeader, List<string> requiredImports, ref int importPosition, ref int position)
		{
			string qualifier, instanceName;
			int expressionStart, nameEndIndex;
			if (ReferenceFinder.FindInstanceReference(code, Name, position, extent, false, OriginalClassName, DeclarationScope, SourceFileName, out qualifier, out instanceName, currentClassName, out expressionStart, out nameEndIndex, new ReferenceSearchOptions(true, false, false, true, -1, -1, false, false), bInHeader, CodeOrigin.UserCode, null, false, false))
			{
				int originalStart = expressionStart;
				DeclaredType.ConvertReference(ref code, qualifier, false, true, requiredImports, ref importPosition, ref expressionStart, ref nameEndIndex, instanceName, false);
				// Keeps the caller's position on the same text after ConvertReference inserts or
				// removes characters before it.
				position = position + (expressionStart - originalStart);
				return true;
			}
			return false;
		}

		public void ConvertClassLevelReferences(ref string code, string currentClassName, List<string> requiredImports, ref int importPosition, bool bInHeader, bool bOperatorsOnly)
		{
			// A cheap presence check avoids the full scan when the name does not occur.
			if (StringParser.IndexOfName(code, Name, 0, false, true) > -1)
				ConvertReferences(ref code, ClassExtent.ClassLevel, currentClassName, requiredImports, ref importPosition, bInHeader, bOperatorsOnly);
		}

		public void ConvertStaticAndGlobalReferences(ref string code, string currentClassName, string globalClassName, List<string> requiredImports, ref int importPosition, bool bInHeader, bool bOperatorsOnly)
		{
			// A static variable is resolved at class level against currentClassName. A non-static
			// one only when it is extern or has a global definition, and then at global extent
			// against globalClassName.
			if (IsStatic)
			{
				if (StringParser.IndexOfName(code, Name, 0, false, true) > -1)
				{
					ConvertReferences(ref code, ClassExtent.ClassLevel, currentClassName, requiredImports, ref importPosition, bInHeader, bOperatorsOnly);
					return;
				}
			}
			else if (IsExtern || HasGlobalDefinition)
			{
				if (StringParser.IndexOfName(code, Name, 0, false, true) > -1)
					ConvertReferences(ref code, ClassExtent.Global, globalClassName, requiredImports, ref importPosition, bInHeader, bOperatorsOnly);
			}
		}

		public void ConvertLocalReferences(ref string code, List<string> requiredImports, ref int importPosition, bool bInHeader, bool bOperatorsOnly)
		{
			// Uses an identifier search here, where the class and global scans use a name search.
			if (StringParser.IndexOfIdentifier(code, Name, 0, true) > -1)
				ConvertReferences(ref code, ClassExtent.Local, "", requiredImports, ref importPosition, bInHeader, bOperatorsOnly);
		}

		private void ConvertReferences(ref string code, ClassExtent extent, string currentClassName, List<string> requiredImports, ref int importPosition, bool bInHeader, bool bOperatorsOnly)
		{
			// Same operators-only filter as ConvertGlobalReference, applied once before the scan.
			if (bOperatorsOnly && !DeclaredType._m_bHasIndirectionOperator && !DeclaredType._m_bHasDereferenceOperator)
				return;
			int nameIndex = -1;
			// Searching from nameIndex + 1 after ConvertFoundReference has shifted nameIndex
			// resumes just past the rewritten occurrence.
			while ((nameIndex = StringParser.IndexOfName(code, Name, nameIndex + 1, false, true)) > -1)
			{
				if (App.IsCancelled)
					return;
				string qualifier;
				int expressionStart, nameEndIndex;
				if (ReferenceFinder.FindStaticReference(code, Name, nameIndex, extent, IsStatic, OriginalClassName, DeclarationScope, SourceFileName, out qualifier, currentClassName, out expressionStart, out nameEndIndex, bInHeader, CodeOrigin.UserCode, false))
					ConvertFoundReference(ref code, qualifier, bOperatorsOnly, requiredImports, ref importPosition, ref expressionStart, ref nameIndex, ref nameEndIndex);
			}
			// Member access and instance references are handled once, after every static-style
			// reference in the text has been rewritten.
			DeclaredType.ConvertMemberAccess(ref code, this, extent, bInHeader, currentClassName);
			if (DeclaredType.RequiresInstanceConversion && !bOperatorsOnly)
				ConvertInstanceReferences(ref code, extent, currentClassName, bInHeader, requiredImports, ref importPosition);
		}

		private void ConvertInstanceReferences(ref string code, ClassExtent extent, string currentClassName, bool bInHeader, List<string> requiredImports, ref int importPosition)
		{
			int nameIndex = -1;
			while ((nameIndex = StringParser.IndexOfName(code, Name, nameIndex + 1, false, true)) > -1)
			{
				if (App.IsCancelled)
					return;
				string qualifier, instanceName;
				int expressionStart, nameEndIndex;
				if (ReferenceFinder.FindInstanceReference(code, Name, nameIndex, extent, false, OriginalClassName, DeclarationScope, SourceFileName, out qualifier, out instanceName, currentClassName, out expressionStart, out nameEndIndex, new ReferenceSearchOptions(true, false, false, true, -1, -1, false, false), bInHeader, CodeOrigin.UserCode, null, false, false))
				{
					int originalStart = expressionStart;
					DeclaredType.ConvertReference(ref code, qualifier, false, true, requiredImports, ref importPosition, ref expressionStart, ref nameEndIndex, instanceName, false);
					// Shifts the search index by how much the rewrite moved the expression start,
					// as in ConvertReferences.
					nameIndex += expressionStart - originalStart;
				}
			}
		}

		private void ConvertFoundReference(ref string code, string qualifier, bool bOperatorsOnly, List<string> requiredImports, ref int importPosition, ref int expressionStart, ref int nameIndex, ref int nameEndIndex)
		{
			int originalStart = expressionStart;
			DeclaredType.ConvertReference(ref code, qualifier, IsStatic, false, requiredImports, ref importPosition, ref expressionStart, ref nameEndIndex, "", bOperatorsOnly);
			// If ConvertReference moved the expression start from 10 to 16, the name is now 6
			// characters later, so nameIndex gains 6.
			nameIndex = nameIndex + (expressionStart - originalStart);
			if (bOperatorsOnly)
				return;
			// When the variable was rewritten to its type name for a static call, no further
			// renaming applies.
			if (ConvertStaticMethodCall(ref code, nameIndex, nameEndIndex))
				return;
			DeclaredType.ConvertFollowingOperators(ref code, Name, nameIndex, nameEndIndex);
			// Renaming happens only if the variable's name is still at nameIndex after the earlier
			// rewrites.
			if (nameIndex < code.Length && StringParser.IsAt(code, nameIndex, Name, false, true, true))
			{
				string prefix = "";
				if (QualifiedName.Length > 0)
				{
					if (IsClassMember && qualifier.Length == 0)
					{
						// A qualified class member used without a qualifier gets ClassName or this
						// in front when a local hides it, as in "this.count".
						if (ConversionContext.Current.IsLocallyShadowed(QualifiedName) || ConversionContext.Current.IsShadowedBy(Name, QualifiedName))
						{
							if (IsStatic)
								prefix = ClassName;
							else
								prefix = Keywords.This;
						}
					}
					// The replacement happens before any prefix is inserted, so the prefix goes in
					// front of the qualified name.
					code = StringParser.ReplaceAt(code, nameIndex, Name.Length, QualifiedName);
				}
				else if (IsClassMember && qualifier.Length == 0 && ConversionContext.Current.IsNameShadowed(Name))
				{
					if (IsStatic)
						prefix = ClassName;
					else
						prefix = Keywords.This;
				}
				if (prefix.Length > 0)
				{
					code = code.Insert(nameIndex, prefix + ".");
					// nameIndex moves past the inserted prefix and dot, for example by 5 for
					// "this.", so it points at the name again.
					nameIndex = nameIndex + (prefix + ".").Length;
				}
			}
		}

		// A static method called through an instance is called through the type instead.
		private bool ConvertStaticMethodCall(ref string code, int nameIndex, int nameEndIndex)
		{
			// Handles "obj.Make(1)" where obj is not static. If the type's Make is static, obj
			// becomes the type name, giving "Widget.Make(1)" for a Widget.
			if (!IsStatic && nameEndIndex < code.Length && StringParser.IsAt(code, nameEndIndex, '.', true))
			{
				string methodName = IdentifierUtils.GetIdentifierAt(code, nameEndIndex + 1);
				if (methodName.Length > 0)
				{
					int methodIndex = TextUtils.IndexOfWord(code, methodName, nameEndIndex + 1);
					if (StringParser.NextNonSpaceChar(code, methodIndex + methodName.Length) == '(')
					{
						int openParenIndex = code.IndexOf('(', methodIndex + methodName.Length);
						int closeParenIndex = Brackets.FindClosingParen(code, openParenIndex);
						if (closeParenIndex > -1)
						{
							string methodCall = code.Substring(methodIndex, 1 + closeParenIndex - methodIndex);
							// The lookup key is the type name, a dot and the full call text with
							// its arguments.
							MethodEntry method = ConversionContext.Current.FindMethod(DeclaredType.TypeName + "." + methodCall, true);
							if (method != null && method.IsStatic)
							{
								code = StringParser.ReplaceAt(code, nameIndex, Name.Length, DeclaredType.TypeName);
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Both lists must be non-null and the same length; they are matched by index.
		/// </summary>
		public void ApplyTypedefs(List<string> typedefNames, List<string> typedefTypes)
		{
			if (typedefNames != null && typedefTypes != null && typedefNames.Count == typedefTypes.Count)
			{
				for (int i = 0; i < typedefNames.Count; i++)
				{
					// The first typedef whose name equals the declared type name wins. Its target
					// is not resolved further, so a typedef of a typedef is resolved one level.
					if (DeclaredType.TypeName == typedefNames[i])
					{
						string baseType, typePrefix, typeSuffix;
						TypeParser.SplitType(typedefTypes[i], out baseType, out typePrefix, out typeSuffix);
						// The new type is built from the typedef's text alone. The variable's
						// const, unsigned, reference, pointer and array settings are replaced by
						// false or empty values, and the kind is looked up again for the base
						// type.
						DeclaredType = new VariableType(baseType, false, false, ConversionContext.Current.GetTypeKind(baseType), false, typePrefix, typeSuffix, new PointerInfo(), false);
						return;
					}
				}
			}
		}
	}
}
