/// <summary>
/// Static registry of method names, each with three flags, shared by the whole process until Clear
/// is called. Add appends without checking for duplicates, and every lookup scans in insertion
/// order, so the first matching entry wins. An entry matches when the names are equal or, if the
/// stored name contains a dot, when _g3154._g3255 accepts the pair. TryGetFlags gives the first two
/// flags and GetThirdFlag the third; both return false when nothing matches, so only Contains can
/// tell a missing entry from a false flag. Entries returns new ConstParameterMethod objects, never
/// the stored items. GetConstParametersLabel picks its text from the App mode flags and returns ""
/// when none is set.
/// </summary>
public static class ConstParameterMethods
{	
	public static void Clear()
	{
		methods.Clear();
	}

	public static System.Collections.Generic.List<ConstParameterMethod> Entries
	{
		get
		{
			System.Collections.Generic.List<ConstParameterMethod> retval = new System.Collections.Generic.List<ConstParameterMethod>();
			foreach (OverloadedMethod m in methods)
			{
				retval.Add(new ConstParameterMethod(m.MethodName, m.FirstFlag, m.SecondFlag, m.ThirdFlag));
			}
			return retval;
		}
	}

	public static void Add(string methodName, bool firstFlag, bool secondFlag, bool thirdFlag)
	{
		methods.Add(new OverloadedMethod(methodName, firstFlag, secondFlag, thirdFlag));
	}

	public static bool TryGetFlags(string methodName, out bool firstFlag, out bool secondFlag)
	{
		foreach (OverloadedMethod m in methods)
		{
			if (m.Matches(methodName, out firstFlag, out secondFlag))
			{
				return true;
			}
		}

		firstFlag = false;
		secondFlag = false;
		return false;
	}

	public static string  GetConstParametersLabel(bool capitalized)
	{
		if (App.Copyright_LorriVik_g16)
		{
			if(capitalized)
				return "Non-ref Parameters are 'const'";
			return"Non-ref parameters are 'const'";
		}
		else if (App._g19)
		{
			if(capitalized)
				return "ByVal Parameters are 'const'";
			return "ByVal parameters are 'const'";
		}
		else if(App._g14)
		{
			return "Parameters are 'const'";
		}
		return "";
	}

	public static bool Contains(string methodName)
	{
		foreach (OverloadedMethod m in methods)
		{
			if (m.Matches(methodName))
			{
				return true;
			}
		}

		return false;
	}

	public static bool GetThirdFlag(string methodName)
	{
		foreach (OverloadedMethod m in methods)
		{
			bool retVal;
			if (m.Matches(methodName, out retVal))
			{
				return retVal;
			}
		}

		return false;
	}

	private static readonly System.Collections.Generic.List<OverloadedMethod> methods = new System.Collections.Generic.List<OverloadedMethod>();


	private class OverloadedMethod
	{
		public readonly string MethodName;
		public readonly bool FirstFlag;
		public readonly bool SecondFlag;
		public readonly bool ThirdFlag;
		public OverloadedMethod(string methodName, bool firstFlag, bool secondFlag, bool thirdFlag)
		{
			this.MethodName = methodName;
			this.FirstFlag = firstFlag;
			this.SecondFlag = secondFlag;
			this.ThirdFlag = thirdFlag;
		}

		public bool Matches(string methodName)
		{
			if (this.MethodName == methodName || ((this.MethodName.IndexOf('.') > -1) && _g3154._g3255(methodName, this.MethodName)))
			{
				return true;
			}
			return false;
		}

		public bool Matches(string methodName, out bool firstFlag, out bool secondFlag)
		{
			if (Matches(methodName))
			{
				firstFlag = this.FirstFlag;
				secondFlag = this.SecondFlag;
				return true;
			}

			firstFlag = false;
			secondFlag = false;
			return false;
		}

		public bool Matches(string methodName, out bool thirdFlag)
		{
			if (Matches(methodName))
			{
				thirdFlag = this.ThirdFlag;
				return true;
			}

			thirdFlag = false;
			return false;
		}
	}

}
