/*
 * Classifies a typed variable once, in its constructor, and then rewrites initializer text for it
 * through AdjustValue, which returns true whenever it changed the string. AdjustOperands splits a
 * value at an operator and calls AdjustValue on each side, so the two methods recurse into each
 * other for nested operands. AdjustCastOperand finds the value next to a cast, passes it through
 * AdjustValue, splices the result back, and shifts the caller's cast indices to match.
 */
using System;

namespace dorbevo
{
	sealed internal class TypedVariableElement:_g490
	{
		public readonly bool HasWrapperType;
		private readonly bool _isListType;
		private readonly bool _isDictionaryType;
		private readonly int _arrayRank;
		private readonly bool _isPrimitiveKind;
		private readonly _g3819 _mappedType;
		private readonly _g3819 _fallbackType;
		/// <summary>
		/// Only one classification path runs. With _g494 non-empty, only _arrayRank is set.
		/// Otherwise a list or dictionary match returns early, before any wrapper lookup, which
		/// leaves HasWrapperType false. The wrapper lookup tries _g4103._g3835 first and
		/// _g3834._g3835 only when that finds nothing, so at most one of _mappedType and
		/// _fallbackType is non-null.
		/// </summary>
		public TypedVariableElement(string name, string type, string initializer): base(name, type, initializer)
		{
			if (_g494.Length == 0)
			{
				if (ElvaLin_g496 == _g3931.None)
				{

					if (_g495.Length > 0 && ElvaLin_g351._g384(_g493))
					{
						_isListType = true;
						return;
					}
					if (_g495.Length > 0 && ElvaLin_g351._g385(_g493))
					{
						_isDictionaryType = true;
						return;
					}

					int tempDims = _g495.Length > 0 ? _g2607.ElvaLin_g2616(_g495) : 0;

					_mappedType = _g4103._g3835._g4134(_g493, tempDims);
					HasWrapperType = _mappedType != null;

					if (!HasWrapperType)
					{
 						_fallbackType = _g3834._g3835.ElvaLin_g241(_g493, tempDims);
					   HasWrapperType = _fallbackType != null;
					}
				}
				else if (_g3469._g3530(ElvaLin_g496))
				{
					_isPrimitiveKind = true;
					return;
				}
			}
			else
			{
				_arrayRank = _g3372._g3439(_g494, '[');
			}
		}
		/// <summary>
		/// Tries the rewrites in a fixed order and stops at the first that applies, so an operator
		/// expression is handled by AdjustOperands before any whole-value rule is tried.
		/// </summary>
		public bool AdjustValue(ref string value, string typeArguments, bool isNested, bool afterOperator)
		{
			if (AdjustOperands(ref value, typeArguments, isNested))
			{
				return true;
			}
			if (value == ElvaLin_g2716._g2752 + "()")
			{
				value = ElvaLin_g2716._g2752 + " " + _g493 + _g495 + _g494 + "()";
				return true;
			}

			if (ElvaLin_g1281._g1285(value, '[') && ElvaLin_g1281.ElvaLin_g1286(value, ']'))
			{
				if (_isDictionaryType)
				{
					if (value == "[]")
					{
						value = "{}";
						return true;
					}
				}
				else if (_g494.Length > 0 && _arrayRank > 1 && value == "[]")
				{
					value = _g3372._g3449(_arrayRank, "[") + _g3372._g3449(_arrayRank, "]");
					return true;
				}
			}

			// For a value like "{ 1, 2 }" on a variable with non-empty _g494, every brace becomes
			// a bracket, giving "[ 1, 2 ]". Values matched by the _g3412 check with "{{}}" are
			// left for the later rules.
			if (_g494.Length > 0 && !(_g3372._g3412(value, "{{}}")))
			{
				value = value.Replace('{', '[').Replace('}', ']');
				return true;
			}
			if (value == _g650._g660)
			{
				string typeLiteral;
				if (_g492)
				{
					typeLiteral = ElvaLin_g2716._g2758;
				}
				else
				{
					typeLiteral = _g3950._g3952(ElvaLin_g496);
				}
				if (typeLiteral.Length > 0)
				{
					value = typeLiteral;
					return true;
				}
			}
			if (HasWrapperType)
			{
				// With typeArguments "" and _g495 "<int>", a value "5" and a _mappedType._g297 of
				// "W" produce "new W<int>(5)". When the _g1287 test of _g297 against the tracker's
				// ElvaLin_g2981 plus a dot passes, _g493 takes the place of _g297.
				if (_g2635._g2640(value) && _g4103._g3835._g3077(value))
				{
					string newClassInitExpression;
					if (typeArguments.Length > 0)
					{
						newClassInitExpression = typeArguments;
					}
					else
					{
						newClassInitExpression = _g495;
					}

					if (_mappedType != null)
					{
						if (ElvaLin_g1281._g1287(_mappedType._g297, ClassScopeTracker.Instance.ElvaLin_g2981 + "."))
						{
							value = "new " + _g493 + newClassInitExpression + "(" + value + ")";
						}
						else
						{
							value = "new " + _mappedType._g297 + newClassInitExpression + "(" + value + ")";
						}
					}
					else if (_fallbackType != null)
					{
						if (_fallbackType._g297.Length > 0)
						{
							value = "new " + _fallbackType._g297 + newClassInitExpression + "(" + value + ")";
						}
						else
						{
							value = "new " + _g493 + newClassInitExpression + "(" + value + ")";
						}
					}
					else
					{
						value = "new " + _g493 + newClassInitExpression + "(" + value + ")";
					}

					return true;
				}
				return false;
			}
			return false;
		}
		private bool AdjustOperands(ref string value, string typeArguments, bool isNested)
		{
			int operatorKeywordStartIndex;
			string operand1;
			int operand1StartIndex;
			string operand2;

			// Each operand's length is saved before AdjustValue runs, because the ref call
			// overwrites the operand and the splice must remove the old text. operand1IsVarType
			// records a change to operand2, and operand2IsVarType records one to operand1; only
			// their OR decides the result.
			if (ElvaLin_g3091._g3124(value, out operatorKeywordStartIndex, out operand1, out operand1StartIndex, out operand2))
			{
				bool operand1IsVarType = false;
				if (!ElvaLin_g3091._g3139(operand2))
				{
					int operand2PreserveLength = operand2.Length;
					if (AdjustValue(ref operand2, typeArguments, isNested, false))
					{
						operand1IsVarType = true;
						value = ElvaLin_g1281._g1283(value, operand1StartIndex, operand2PreserveLength, operand2);
					}
				}

				bool operand2IsVarType = false;
				if (!ElvaLin_g3091._g3139(operand1))
				{
					int operand1PreserveLength = operand1.Length;
					if (AdjustValue(ref operand1, typeArguments, isNested, false))
					{
						operand2IsVarType = true;
						value = ElvaLin_g1281._g1283(value, operatorKeywordStartIndex, operand1PreserveLength, operand1);
					}
				}

				if (operand2IsVarType || operand1IsVarType)
				{
					return true;
				}
			}

			return false;
		}
		public void AdjustCastOperand(ref string value, string typeArguments, ref int castStart, ref int castEnd)
		{
			// The castStart > 0 test keeps the castStart - 1 lookup in range.
			if (castStart > 0 && _g3372._g3443(value, castStart - 1) == ')')
			{
				return;
			}

			if (castEnd < value.Length)
			{
				string valueNegationOperator;
				bool enclosingCastHadNegationOperator;

				// If the text after the cast yields an operator from ElvaLin_g3151, the value
				// after it is adjusted and spliced back. The method then returns whether or not
				// anything changed, so the check on the preceding side is skipped.
				valueNegationOperator = ElvaLin_g3091.ElvaLin_g3151(value, castEnd, out enclosingCastHadNegationOperator);

				if (valueNegationOperator.Length > 0)
				{
					int valueStart = ElvaLin_g1281._g1292(value, valueNegationOperator, castEnd) + valueNegationOperator.Length;
					string testValue = ElvaLin_g3091._g3154(value, valueStart - 1, _g3089.None).Trim();
					int testValueLength = testValue.Length;

					if (testValueLength == 0)
					{
						return;
					}
					int testValueStart = ElvaLin_g1281._g1292(value, testValue, valueStart);

					if (AdjustValue(ref testValue, typeArguments, false, enclosingCastHadNegationOperator))
					{
						value = ElvaLin_g1281._g1283(value, testValueStart, testValueLength, testValue);
					}
					return;
				}
			}

			if (castStart > 0)
			{
				if (castEnd < value.Length && _g3372.ElvaLin_g3441(value, castEnd) == '.')
				{
					return;
				}

				string valueNegationOperator = ElvaLin_g3091._g3150(value, castStart);

				if (valueNegationOperator.Length > 0)
				{
					int valueEnd = ElvaLin_g1281._g1294(value, valueNegationOperator, castStart - 1);
					string testValue = ElvaLin_g3091._g3153(value, valueEnd, _g3089.None).Trim();
					int testValueLength = testValue.Length;

					if (testValueLength == 0)
					{
						return;
					}
					int testValueStart = ElvaLin_g1281._g1294(value, testValue, valueEnd);

					if (AdjustValue(ref testValue, typeArguments, false, true))
					{
						value = ElvaLin_g1281._g1283(value, testValueStart, testValueLength, testValue);
						// Both cast indices move by the change in length because this branch reads
						// the value before castStart. A value growing from 1 to 9 characters
						// shifts castStart and castEnd by 8, so they still mark the cast.
						castStart = castStart + (testValue.Length - testValueLength);
						castEnd = castEnd + (testValue.Length - testValueLength);
					}
				}
			}
		}
	}
}
