/*
 * Holds the parsed parts of a subroutine signature, which subclasses fill through the protected
 * setters: parameter text, return type and generic constraints, with declared and converted forms
 * of the first two. TryGetConvertedSignature picks among these parts by App.KeepDeclaredSignature
 * and useDeclared. It hands them to GenericConverter.TryConvertSignature whenever the stored
 * TypeParser reports generic parameters or a qualifier.
 */
using System;

internal abstract class SubroutineDefinition
{
	protected int _startIndex;

	protected TypeParser _parser;

	protected bool _isDefinition;

	protected int _endIndex;

	public bool HasParameters { get; protected set; }

	public bool HasReturnType { get; protected set; }

	public bool HasOpenBrace { get; protected set; }

	private string _declaredParameters = "";

	public string DeclaredParameters
	{
		get
		{
			return _declaredParameters;
		}
		protected set
		{
			_declaredParameters = value;
		}
	}

	private string _declaredReturnType = "";

	public string DeclaredReturnType
	{
		get
		{
			return _declaredReturnType;
		}
		protected set
		{
			_declaredReturnType = value;
		}
	}

	/// <summary>
	/// Returns false with three empty strings when the parser has neither generic parameters nor a
	/// qualifier, or when the converter declines. The converter edits its ref arguments in place,
	/// and only a success copies them to the outputs.
	/// </summary>
	public bool TryGetConvertedSignature(string name, out string convertedParameters, out string convertedReturnType, out string convertedConstraints, bool useDeclared = false)
	{
		if (_parser.HasGenericParameters || _parser.HasQualifier)
		{
			string typeTextOne = "";
			string typeTextTwo = "";
			// A qualifier wins only if name actually contains a dot; otherwise a generic name
			// supplies typeTextOne, so at most one of the two texts is non-empty.
			if (_parser.HasQualifier && name.IndexOf('.') > -1)
			{
				typeTextTwo = Inheritance.GetQualifiedPart(name);
			}
			else if (_parser.HasGenericParameters)
			{
				typeTextOne = GenericConverter.GetTypeText(name);
			}
			string parameters;
			string returnType;
			string genericTypeParameterConstraints;
			if (App.KeepDeclaredSignature)
			{
				if (useDeclared)
				{
					parameters = this.DeclaredParameters;
					returnType = this.DeclaredReturnType;
					genericTypeParameterConstraints = GenericConstraints;
				}
				else
				{
					parameters = Parameters;
					returnType = ReturnType;
					genericTypeParameterConstraints = GenericConstraints;
				}
				if (GenericConverter.TryConvertSignature(typeTextOne, _parser, typeTextTwo, ref parameters, ref returnType, ref genericTypeParameterConstraints, useDeclared))
				{
					convertedParameters = parameters;
					convertedReturnType = returnType;
					convertedConstraints = genericTypeParameterConstraints;
					return true;
				}
			}
			else
			{
				parameters = Parameters;
				returnType = ReturnType;
				genericTypeParameterConstraints = GenericConstraints;
				if (GenericConverter.TryConvertSignature(typeTextOne, _parser, typeTextTwo, ref parameters, ref returnType, ref genericTypeParameterConstraints, false))
				{
					convertedParameters = parameters;
					convertedReturnType = returnType;
					convertedConstraints = genericTypeParameterConstraints;
					return true;
				}
			}
		}
		convertedParameters = "";
		convertedReturnType = "";
		convertedConstraints = "";
		return false;
	}

	public string Parameters { get; protected set; } = "";

	public string ReturnType { get; protected set; } = "";

	public string GenericConstraints { get; protected set; } = "";
}
