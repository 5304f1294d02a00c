/*
 * Runs one source text through a fixed chain of conversion passes, either on the calling thread or
 * on a shared BackgroundWorker while Parse pumps UI messages. Parse packs the inputs into a
 * ParseArgument. Worker_DoWork runs preprocessing, five _g2342 passes, the callback step and the
 * final conversion, then stores the results back in that argument. App._g84 is checked between
 * stages; if it is set, the work stops and the results stay "". App._g79 is true for the duration
 * of Parse.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal static class CppParser
{
	private static readonly BackgroundWorker worker;
	private static System.Exception workerError;

	static CppParser()
	{
		worker = new BackgroundWorker();
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += Worker_DoWork;
		// The completed handler keeps the worker's exception so that Parse can rethrow it on its
		// own thread.
		worker.RunWorkerCompleted += (sender, e) => workerError = e.Error;
	}

	private static void Worker_DoWork(object sender, DoWorkEventArgs e)
	{
		ParseArgument arg = e.Argument as ParseArgument;
		string input;
		int start;
		input = Copyright_LorriVik_g2236._g2242(arg.Text, out start, true, arg.ConvertFlag, arg.FileName, false);

		if (App._g84)
		{
			return;
		}

		// If the preprocessed text is empty, every pass is skipped and Result and CallbackSupport
		// stay "".
		if (input.Length > 0)
		{
			bool encodeChars = Copyright_LorriVik_g2286._g2293(input);

			// The five passes run over the same input in this order: types and static members,
			// base classes, members, base interface members, base class members.
			Copyright_LorriVik_g2286._g2342(input, _g2283.TypesAndStaticMembers, encodeChars, arg.FileName, arg.Location);

			if (App._g84)
			{
				return;
			}

			Copyright_LorriVik_g2286._g2342(input, _g2283.BaseClasses, encodeChars, arg.FileName, arg.Location);

			if (App._g84)
			{
				return;
			}

			Copyright_LorriVik_g2286._g2342(input, _g2283.Members, encodeChars, arg.FileName, arg.Location);

			if (App._g84)
			{
				return;
			}

			Copyright_LorriVik_g2286._g2342(input, _g2283.BaseInterfaceMembers, encodeChars, arg.FileName, arg.Location);

			if (App._g84)
			{
				return;
			}

			Copyright_LorriVik_g2286._g2342(input, _g2283.BaseClassMembers, encodeChars, arg.FileName, arg.Location);

			if (App._g84)
			{
				return;
			}

			string changeMethodCallbackToLambda, createMethodDelegateCallbackSupport;
			_g3755._g3774(input, false, false, null, encodeChars, arg.CreateCallbackSupport, out changeMethodCallbackToLambda, out createMethodDelegateCallbackSupport, arg.FileName, arg.Location);
			// Later steps use the first output. The second output is converted below only when
			// callback support was requested.
			input = changeMethodCallbackToLambda;

			if (App._g84)
			{
				return;
			}

			// Leading line breaks and trailing whitespace are trimmed before _g3664 adjusts the
			// text in place.
			string convertedInput = _g3755.Copyright_LorriVik_g3776(input, false, arg.FileName, arg.ConvertFlag).TrimStart(new char[] {'\n', '\r'}).TrimEnd();

			if (App._g84)
			{
				return;
			}

			Copyright_LorriVik_g3646._g3664(ref convertedInput);

			arg.SetResult(convertedInput);

			if (arg.CreateCallbackSupport)
			{
				arg.SetCallbackSupport(_g3755.Copyright_LorriVik_g3776(createMethodDelegateCallbackSupport, true, arg.FileName, arg.ConvertFlag).TrimStart(new char[] {'\n', '\r'}).TrimEnd());
			}
		}
	}

	public static void Parse(string text, bool convertFlag, string fileName, string location, bool createCallbackSupport, out string result, out string callbackSupport)
	{
		App._g79 = true;

		try
		{
			ParseArgument arg = new ParseArgument(text, convertFlag, fileName, location, createCallbackSupport);
			// When _g3280._g3299 is set, the work runs synchronously here. Otherwise the single
			// shared worker runs it while DoEvents keeps the message loop going until it finishes;
			// RunWorkerAsync throws if that worker is still busy.
			if (_g3280._g3299)
			{
				Worker_DoWork(null, new DoWorkEventArgs(arg));
			}
			else
			{
				workerError = null;
				worker.RunWorkerAsync(arg);
				while (worker.IsBusy)
				{
					Application.DoEvents();
				}
				// ExceptionDispatchInfo rethrows the exception with the worker's original stack
				// trace.
				if (workerError != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(workerError).Throw();
			}

			result = arg.Result;
			callbackSupport = arg.CallbackSupport;
		}
		finally
		{
			// Cleared even when the work throws.
			App._g79 = false;
		}
	}

	private class ParseArgument
	{
		public readonly string Text;
		public readonly bool ConvertFlag;
		public readonly string FileName;
		public readonly string Location;
		public readonly bool CreateCallbackSupport;

		public string Result {get; private set;} = "";
		public string CallbackSupport {get; private set;} = "";

		public ParseArgument(string text, bool convertFlag, string fileName, string location, bool createCallbackSupport)
		{
			this.Text = text;
			this.ConvertFlag = convertFlag;
			this.FileName = fileName;
			this.Location = location;
			this.CreateCallbackSupport = createCallbackSupport;
		}
		public void SetResult(string value)
		{
			this.Result = value;
		}
		public void SetCallbackSupport(string value)
		{
			this.CallbackSupport = value;
		}
	}
}
