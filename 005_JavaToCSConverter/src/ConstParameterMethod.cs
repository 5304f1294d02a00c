/// <summary>
/// Read-only record of a method name and its three flags, built fresh for each item of
/// ConstParameterMethods.Entries.
/// </summary>
public class ConstParameterMethod
{
    public readonly string MethodName;
    public readonly bool FirstFlag;
    public readonly bool SecondFlag;
    public readonly bool ThirdFlag;
    public ConstParameterMethod(string methodName, bool firstFlag, bool secondFlag, bool thirdFlag)
    {
        this.MethodName = methodName;
        this.FirstFlag = firstFlag;
        this.SecondFlag = secondFlag;
        this.ThirdFlag = thirdFlag;
    }
}
