/*
 * Collects what the converter learns about one source type so that later passes can decide how to
 * emit it, for example whether it can become a Java interface. Method signatures arrive through
 * AddMethodSignature and AddAbstractMethodSignature and are kept in two name-keyed maps of
 * overloads, which FindMethod, CanBeInterface and MergeMethodsFrom read or extend. Inheritance
 * facts come from flags set by callers or from walking BaseTypes through TypeRegistry.Instance, as
 * MarkRootBase and BaseIsSubclassed do.
 */
using System.Collections.Generic;

namespace CPlusPlusToJavaConverter
{
	internal abstract class TypeDefinition : TypeInfoBase
	{
		public readonly TypeKind Kind;

		public List<TypeReference> BaseTypes {get; private set;}

		public bool HasConstructor {get; private set;}
		public bool IsRootBase {get; private set;}
		public bool IsSubclassed {get; private set;}
		public bool IsSubclassedByMultiple {get; private set;}
		public bool HasCopyConstructor {get; private set;}
		public bool IsNotInterface {get; private set;}

		public bool NeedsEquals {get; protected set;}
		public bool NeedsHashCode {get; protected set;}
		public bool NeedsCompareTo {get; protected set;}
		public bool NeedsClone {get; protected set;}
		public bool NeedsToString {get; protected set;}

		/// <summary>
		/// Each method name maps to a list, so overloads that differ only in parameter types are
		/// all kept; constructors are never stored here.
		/// </summary>
		private readonly Dictionary<string, List<MethodOverload>> concreteMethods = new Dictionary<string, List<MethodOverload>>();
		private readonly Dictionary<string, List<MethodOverload>> abstractMethods = new Dictionary<string, List<MethodOverload>>();

		public List<DeclarationInfo> Declarations {get; private set;} = new List<DeclarationInfo>();

		protected TypeDefinition(string name, string fullName, AccessLevel access, List<string> typeParameters, TypeKind kind, List<TypeReference> baseTypes) : base(name, fullName, access, typeParameters)
		{
			BaseTypes = baseTypes;
			Kind = kind;
		}

		public void MarkNotInterface()
		{
			IsNotInterface = true;
		}

		public void MarkSubclassed(bool byMultiple)
		{
			IsSubclassed = true;
			if (byMultiple)
				IsSubclassedByMultiple = true;
		}

		public bool CanBeInterface
		{
			get
			{
				// A type with one abstract method and a recorded constructor fails here because
				// HasConstructor is true, as does any type with a concrete method.
				if (!IsNotInterface && abstractMethods.Count > 0 && !HasConstructor && concreteMethods.Count == 0)
				{
					// Bases must be absent or, according to the registry, all interfaces; a single
					// class base rules the type out.
					if (BaseTypes == null || BaseTypes.Count == 0 || TypeRegistry.Instance.AllAreInterfaces(BaseTypes))
						return true;
				}
				return false;
			}
		}

		public bool HasAbstractMethods => abstractMethods.Count > 0;

		/// <summary>
		/// This is the same test as CanBeInterface, without the IsNotInterface flag and the
		/// base-type check.
		/// </summary>
		public bool HasOnlyAbstractMethods => abstractMethods.Count > 0 && !HasConstructor && concreteMethods.Count == 0;

		/// <summary>
		/// Only a type whose BaseTypes is null marks itself, and otherwise the call is forwarded to
		/// each base the registry finds, so the flag lands on the topmost ancestors. A non-null but
		/// empty list sets nothing, and bases unknown to the registry are skipped.
		/// </summary>
		public void MarkRootBase()
		{
			if (BaseTypes == null)
			{
				IsRootBase = true;
				return;
			}

			foreach (TypeReference baseType in BaseTypes)
			{
				if (App.CancelRequested)
					return;

				ClassDefinition baseDefinition = TypeRegistry.Instance.FindType(baseType.Name, baseType.TypeArgumentCount);
				if (baseDefinition != null)
					baseDefinition.MarkRootBase();
			}
		}

		public void GetOperatorFlags(out bool needsEquals, out bool needsHashCode, out bool needsCompareTo)
		{
			needsEquals = NeedsEquals;
			needsHashCode = NeedsHashCode;
			needsCompareTo = NeedsCompareTo;
		}

		public bool IsEnum
		{
			get
			{
				if (Kind == TypeKind.EnumType)
					return true;
				if (App.CustomEnumsEnabled && TorbeLio.IsEnumType(FullName))
					return true;
				return false;
			}
		}

		/// <summary>
		/// Recurses through every ancestor the registry can resolve and returns true at the first
		/// one marked subclassed; a cancellation request makes it return false.
		/// </summary>
		public bool BaseIsSubclassed
		{
			get
			{
				if (BaseTypes != null)
				{
					foreach (TypeReference baseType in BaseTypes)
					{
						if (App.CancelRequested)
							return false;

						ClassDefinition baseDefinition = TypeRegistry.Instance.FindDefinition(baseType.Name, baseType.TypeArgumentCount);
						if (baseDefinition != null)
						{
							if (baseDefinition.IsSubclassed)
								return true;
							if (baseDefinition.BaseIsSubclassed)
								return true;
						}
					}
				}
				return false;
			}
		}

		public void SetBaseTypes(List<TypeReference> baseTypes)
		{
			BaseTypes = baseTypes;
		}

		/// <summary>
		/// Abstract overloads are searched first, so a signature present in both maps reports
		/// isAbstract true, and isPrivate can be true only for a concrete match. Parameters are
		/// split only when the map holds the name.
		/// </summary>
		public bool FindMethod(string name, string parameters, out bool isAbstract, out bool isPrivate)
		{
			isAbstract = false;
			isPrivate = false;

			if (abstractMethods.Count > 0 && abstractMethods.ContainsKey(name))
			{
				string[] parameterTypes;
				ParseHelper.SplitParameters(parameters, out parameterTypes);
				foreach (MethodOverload overload in abstractMethods[name])
				{
					if (ParseHelper.ParametersMatch(parameterTypes, overload.ParameterTypes))
					{
						isAbstract = true;
						isPrivate = false;
						return true;
					}
				}
			}

			if (concreteMethods.Count > 0 && concreteMethods.ContainsKey(name))
			{
				string[] parameterTypes;
				ParseHelper.SplitParameters(parameters, out parameterTypes);
				foreach (MethodOverload overload in concreteMethods[name])
				{
					if (ParseHelper.ParametersMatch(parameterTypes, overload.ParameterTypes))
					{
						isAbstract = false;
						isPrivate = overload.IsPrivate;
						return true;
					}
				}
			}

			return false;
		}

		public void AddDeclaration(string name, string text, int lineNumber)
		{
			Declarations.Add(new DeclarationInfo(name, text, lineNumber));
		}

		public void AddAbstractMethodSignature(string declaration)
		{
			string methodName = ParseHelper.GetMethodName(declaration);
			string[] parameterTypes;
			ParseHelper.SplitParameters(declaration, out parameterTypes);
			if (!abstractMethods.ContainsKey(methodName))
				abstractMethods.Add(methodName, new List<MethodOverload>());

			abstractMethods[methodName].Add(new MethodOverload(parameterTypes, false));
		}

		/// <summary>
		/// A name equal to the type's own Name is a constructor, which sets HasConstructor and is
		/// not stored in concreteMethods. For a type named Point, a lone parameter of type Point,
		/// or CppKeywords.Const followed by a space and Point, also sets HasCopyConstructor.
		/// </summary>
		public void AddMethodSignature(string name, string parameters, string access)
		{
			string[] parameterTypes;
			ParseHelper.SplitParameters(parameters, out parameterTypes);
			if (name == Name)
			{
				HasConstructor = true;
				if (parameterTypes.Length == 1 && (parameterTypes[0] == Name || parameterTypes[0] == CppKeywords.Const + " " + Name))
				{
					HasCopyConstructor = true;
					return;
				}
			}
			else
			{
				if (!concreteMethods.ContainsKey(name))
					concreteMethods.Add(name, new List<MethodOverload>());

				// Privacy is an exact string match, against "Private" for Visual Basic sources and
				// "private" otherwise, so any other spelling counts as not private.
				if (App.SourceIsVisualBasic)
				{
					concreteMethods[name].Add(new MethodOverload(parameterTypes, access == "Private"));
					return;
				}
				concreteMethods[name].Add(new MethodOverload(parameterTypes, access == "private"));
			}
		}

		/// <summary>
		/// If a name from other already has concrete overloads here, each of its abstract overloads
		/// is added as abstract only when no concrete overload has matching parameters. For a name
		/// with no concrete overloads here, all abstract overloads are appended, even ones the
		/// abstract list already holds. Concrete overloads follow the same rule within
		/// concreteMethods, and every merged overload is recorded as not private.
		/// </summary>
		public void MergeMethodsFrom(ClassDefinition other)
		{
			// If the other type has no methods at all nothing is merged.
			if (other.concreteMethods.Count == 0 && other.abstractMethods.Count == 0)
				return;

			foreach (string methodName in other.abstractMethods.Keys)
			{
				if (concreteMethods.ContainsKey(methodName))
				{
					foreach (MethodOverload otherOverload in other.abstractMethods[methodName])
					{
						bool found = false;
						foreach (MethodOverload overload in concreteMethods[methodName])
						{
							if (ParseHelper.ParametersMatch(otherOverload.ParameterTypes, overload.ParameterTypes))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							if (!abstractMethods.ContainsKey(methodName))
								abstractMethods.Add(methodName, new List<MethodOverload>());

							abstractMethods[methodName].Add(new MethodOverload(otherOverload.ParameterTypes, false));
						}
					}
					continue;
				}

				if (!abstractMethods.ContainsKey(methodName))
					abstractMethods.Add(methodName, new List<MethodOverload>());

				foreach (MethodOverload otherOverload in other.abstractMethods[methodName])
				{
					abstractMethods[methodName].Add(new MethodOverload(otherOverload.ParameterTypes, false));
				}
			}

			foreach (string methodName in other.concreteMethods.Keys)
			{
				if (concreteMethods.ContainsKey(methodName))
				{
					foreach (MethodOverload otherOverload in other.concreteMethods[methodName])
					{
						bool found = false;
						foreach (MethodOverload overload in concreteMethods[methodName])
						{
							if (ParseHelper.ParametersMatch(otherOverload.ParameterTypes, overload.ParameterTypes))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							if (!concreteMethods.ContainsKey(methodName))
								concreteMethods.Add(methodName, new List<MethodOverload>());

							concreteMethods[methodName].Add(new MethodOverload(otherOverload.ParameterTypes, false));
						}
					}
					continue;
				}

				if (!concreteMethods.ContainsKey(methodName))
					concreteMethods.Add(methodName, new List<MethodOverload>());

				foreach (MethodOverload otherOverload in other.concreteMethods[methodName])
				{
					concreteMethods[methodName].Add(new MethodOverload(otherOverload.ParameterTypes, false));
				}
			}
		}
	}
}
