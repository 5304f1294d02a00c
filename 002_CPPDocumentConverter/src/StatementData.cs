/// <summary>
/// Describes the context of one statement during conversion: flags and nesting levels that are
/// fixed by the constructor, plus three values that change afterwards. AlreadyImplemented and
/// IsNestedDeclaration start false and can only be set to true. InitializationsResult starts as an
/// empty string and can be replaced. Constructor parameters do not follow field order
/// (_IsEndOfExpression comes after _IsInTypeofOrSizeof), so callers must follow the parameter list.
/// </summary>
internal sealed class StatementData
{
	public readonly bool IsInSwitchCaseOutsideOfBraces;
	public readonly bool IsDeclaration;
	public readonly bool IsStatementLevel;
	public readonly bool IsEndOfExpression;
	public readonly bool IsLastInDoOrForLoop;
	public readonly int StatementLevel;
	public readonly int ParenthesesNestingLevel;
	public readonly bool IsInTypeofOrSizeof;
	public readonly bool IsInCoutStatement;
	public bool AlreadyImplemented
	{
		get;
		private set;
	}
	public bool IsNestedDeclaration
	{
		get;
		private set;
	}
	public string InitializationsResult
	{
		get;
		private set;
	} = "";
	public StatementData (bool _IsInSwitchCaseOutsideOfBraces,
		bool _IsDeclaration, bool _IsStatementLevel, bool _IsLastInDoOrForLoop,
		int _StatementLevel, int _ParenthesesNestingLevel, bool _IsInTypeofOrSizeof, bool _IsEndOfExpression, bool _IsInCoutStatement)
	{
		this.IsInSwitchCaseOutsideOfBraces = _IsInSwitchCaseOutsideOfBraces;
		this.IsDeclaration = _IsDeclaration;
		this.IsStatementLevel = _IsStatementLevel;
		this.IsEndOfExpression = _IsEndOfExpression;
		this.IsLastInDoOrForLoop = _IsLastInDoOrForLoop;
		this.StatementLevel = _StatementLevel;
		this.ParenthesesNestingLevel = _ParenthesesNestingLevel;
		this.IsInTypeofOrSizeof = _IsInTypeofOrSizeof;
		this.IsInCoutStatement = _IsInCoutStatement;
	}
	public void AlreadyImplemented_SetTrue()
	{
		this.AlreadyImplemented = true;
	}
	public void InitializationsResult_Set (string initializationsResult)
	{
		this.InitializationsResult = initializationsResult;
	}
	public void IsNestedDeclaration_SetTrue()
	{
		this.IsNestedDeclaration = true;
	}
}
