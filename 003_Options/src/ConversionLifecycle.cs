/// <summary>
/// Sequences set-up and resets for a conversion run. Initialize loads the type maps and clears the
/// per-run registries, then calls Reset. Reset rebuilds headers, the code model, manipulator
/// registrations and the mapping tables. PrepareFile also resets per-file code-model state, pointer
/// tracking and the cin whitespace flag; the other Prepare methods only reset indentation. Finish
/// and ClearCache release the code model and the expression, cast and variable caches.
/// </summary>
internal static class ConversionLifecycle
{
	public static void Initialize()
	{
		App.Initialize();

		TypeMap.Load();

		CodeModel.Instance.Initialize();

		UserTypeMap.Load();

		IncludeResolver.Initialize();

		HelperClasses.Reset();
		Macros.Reset();
		Typedefs.Reset();
		Templates.Reset();
		UsingDirectives.Clear();
		MethodMappings.Initialize();
		// Reset runs before GlobalVariables.Initialize, so globals start from a freshly
		// initialised code model and mapping tables.
		Reset();
		GlobalVariables.Initialize();
	}

	public static void Reset()
	{
		Headers.Initialize();

		CodeModel.Instance.Initialize();
		// Manipulator registrations are per conversion; clearing here keeps classes from a
		// previous conversion from qualifying calls in the next one, and the output manipulators
		// are then loaded again.
		OutputManipulators.Clear();
		OutputManipulators.Load();
		ManipulatorClasses.Clear();
		FunctionMappings.Initialize();
		FunctionMappings.Prepare();
		MethodMappings.Prepare();
	}

	public static void Finish()
	{
		CodeModel.Instance.Finish();
		CodeModel.Instance.ReleaseMemory();
	}

	public static void ClearCache()
	{
		Expressions.ClearCache();
		Casts.ClearCache();
		Variables.ClearCache();
		CodeModel.Instance.ClearCache();
    }

	public static void PrepareSnippet(System.Text.StringBuilder code, int position = -1)
	{
		Indentation.Reset();
	}

	public static void PrepareFile()
	{
		Indentation.Reset();
		CodeModel.Instance.ResetForFile();
		Pointers.Reset();
		ConsoleInputConverter.ResetSkipWhitespace();
    }

	public static void PrepareProject()
	{
		Indentation.Reset();
	}

	public static void PrepareFolder()
	{
		Indentation.Reset();
	}

	public static void PrepareClass()
	{
		Indentation.Reset();
	}

	public static void PrepareMethod()
	{
		Indentation.Reset();
	}
}
