/*
 * Closes C# blocks during conversion by reading the block states kept in the conversion context.
 * GetStateInformation removes the top state, reports through out flags which kind of block ends,
 * and stores a BlockStateHelper in a static field. Append later uses that helper to write the
 * block's trailing text and newline, plus any pending if-false placeholder.
 * RemoveLastEndWhenAddingToSwitched locates a loop state for the statement tracker.
 */
using System.Collections.Generic;
using System.Text;
using static CsToCppHelper;
namespace CSharpToCPlusPlus;

internal static class CsLocalStateTracker {
	/// <summary>
	/// This field is shared across calls and replaced only when GetStateInformation reaches its
	/// switch; Append uses whichever helper was stored last.
	/// </summary>
	private static BlockStateHelper blockStateHelper;

	public static void RemoveLastEndWhenAddingToSwitched(CsToCppConverter.CsConversion csc)
	{
		var blockStates = csc.BlockStates.ToArray();

		// The search stops at the first loop state in the array and passes Count minus its index,
		// so Count 5 with a for block at index 1 gives 4; without a loop no call is made.
		for (int i = 0; i < blockStates.Length; i++)
			if (blockStates[i].BlockType is CsBlockType.DoWhileBlock or CsBlockType.ForBlock or CsBlockType.ForEachBlock or CsBlockType.WhileBlock) {
				int sizeOfArrayFromEnd = csc.BlockStates.Count - i;
				CsStatementConverter.CsStatementTracker.RemoveLastEndWhenAddingToSwitched(sizeOfArrayFromEnd, csc.ConvertedCode, false, "", true);
				return;
			}
	}
	/// <summary>
	/// name is used as the indentation written after the block's newline.
	/// </summary>
	public static void Append(string name, StringBuilder convertedCode, ref string placeholderIfFalse)
	{
		blockStateHelper.Append(convertedCode, name);
		// The placeholder is written once and then cleared through the ref parameter, so a later
		// call does not repeat it.
		if (placeholderIfFalse.Length > 0) {
			convertedCode.Append(" " + IfFalse + placeholderIfFalse);
			placeholderIfFalse = "";
		}
	}
	public static void GetStateInformation(CsToCppConverter.CsConversion csc, List<string> originalSourceLines, int l, bool doFinishBlock, out bool handlingClass, out bool handlingStruct, out bool handlingMethod, out bool handlingGetter, out bool handlingSetter, out bool handlingEnum, out bool handlingInterface, out bool handlingNamespace, out bool handlingFunctionBody)
	{
		handlingClass = false;
		handlingStruct = false;
		handlingMethod = false;
		handlingGetter = false;
		handlingSetter = false;
		handlingEnum = false;
		handlingInterface = false;
		handlingNamespace = false;
		handlingFunctionBody = false;

		// With no block states every flag stays false and nothing is removed.
		if (csc.BlockStates.Count == 0)
			return;

		// The state is removed even when the next check skips classification, so each call on a
		// non-empty collection drops one state.
		var state = csc.BlockStates.Pop();
		bool addStatement = true;

		// Classification runs unless a block is being finished whose closing brace is not yet
		// awaited.
		if (!doFinishBlock || state.WaitingForClosingBrace == CsWaitingForClosingBraceReason.WaitingForClosingBrace) {
			switch (state.BlockType) {
				// Checked, unchecked and fixed blocks register their end placeholder and suppress
				// the newline that Append would otherwise write.
				case CsBlockType.CheckedBlock:
					CalculatedCsStatementState.SetForLeavingSwitchOne(CsFlowControlPlaceholders.EndOfCheckedBlock);
					addStatement = false;
					break;
				case CsBlockType.UncheckedBlock:
					CalculatedCsStatementState.SetForLeavingSwitchOne(CsFlowControlPlaceholders.EndOfUnCheckedBlock);
					addStatement = false;
					break;
				case CsBlockType.FixedBlock:
					CalculatedCsStatementState.SetForLeavingSwitchOne(CsFlowControlPlaceholders.EndOfFixedBlock);
					addStatement = false;
					break;
				case CsBlockType.MethodBlock:
				case CsBlockType.OperatorBlock:
					handlingMethod = true;
					handlingFunctionBody = true;
					break;
				case CsBlockType.GetBlock:
					handlingGetter = true;
					handlingFunctionBody = true;
					break;
				case CsBlockType.SetBlock:
					handlingSetter = true;
					handlingFunctionBody = true;
					break;
				case CsBlockType.PropertyBlock:
					handlingMethod = true;
					// Leaving a property or an enum also clears the matching flag on the
					// conversion context.
					csc.handlingInterfaceProperty = false;
					break;
				case CsBlockType.EnumBlock:
					csc.handlingEnum = false;
					handlingEnum = true;
					break;
				case CsBlockType.InterfaceBlock:
					handlingInterface = true;
					break;
				case CsBlockType.ClassBlock:
					handlingClass = true;
					break;
				case CsBlockType.StructBlock:
					handlingStruct = true;
					break;
				case CsBlockType.NamespaceBlock:
					handlingNamespace = true;
					break;
				case CsBlockType.UnknownBlock:
				case CsBlockType.TryBlock:
				case CsBlockType.CatchBlock:
					//just proceed
					break;
			}
			// Captures what Append needs after the state has been removed.
			blockStateHelper = new BlockStateHelper(addStatement, state.StringToIndentAndAppend, state.BlockType);
		}
	}
	private sealed class BlockStateHelper(bool addStatement, string TextToIndentAndAppend, CsBlockType CsBlockType) {
		public void Append(StringBuilder convertedCode, string indentation)
		{
			// Text stored with the block comes first, then a newline and the indentation unless
			// the newline was suppressed.
			if (TextToIndentAndAppend.Length > 0)
				convertedCode.Append(TextToIndentAndAppend);
			if (addStatement)
				convertedCode.Append("\r\n" + indentation);
		}
	}
}
